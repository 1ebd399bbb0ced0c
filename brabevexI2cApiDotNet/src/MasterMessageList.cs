/*
 * A typed list of master messages built on CollectionBase, whose Add, Insert, IndexOf, Contains
 * and Remove take only MasterMessage. Master.TransferData walks it in index order.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace brabevex.I2cApi.DotNet
{
	public class MasterMessageList : CollectionBase
	{
		/// <summary>
		/// The indexer returns object, so callers must cast, as TransferData does with each entry.
		/// </summary>
		public object this[int index]
		{
			get { return List[index]; }
		}

		public int Add(MasterMessage value)
		{
			return List.Add(value);
		}
		
		public void Insert(int index, MasterMessage value)
		{
			List.Insert(index, value);
		}
		
		public int IndexOf(MasterMessage value)
		{
			return List.IndexOf(value);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Contains(MasterMessage value)
		{
			return List.Contains(value);
		}
		
		public void Remove(MasterMessage value)
		{
			List.Remove(value);
		}

		public void CopyTo(Array array, int index)
		{
			base.List.CopyTo (array, index);
		}
	}
}
