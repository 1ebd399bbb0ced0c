using System;
using System.Runtime.Serialization;

namespace brabevex.I2cApi.DotNet
{
	[Serializable]
	public partial class ArrayListByte: ICloneable, ISerializable
	{
		/// <summary>
		/// Pointer to the native byte vector behind this list. StlContainer hands it out as a raw
		/// pointer.
		/// </summary>
		private unsafe std.vector* m_data;

		public unsafe void * StlContainer
		{
			get
			{
				return (void*)this.m_data;
			}
		}

		public byte[] ByteArray 
		{ 
		  get
		  {
			int i;
			// Builds a new array on every read, so a caller that changes the result does not
			// change the list.
			byte[] localArray = new byte[this.Count];
			localArray.Initialize();
			for(i=0;i<this.Count;++i)
			  localArray[i]=this[i];
			return localArray;
		  }
		}

	}
}
