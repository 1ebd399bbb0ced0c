/*
 * Wraps a native byte vector owned through a raw pointer: it is allocated in the constructor and
 * deleted in the finalizer. ByteArray copies the contents to and from a managed byte[].
 * Serialization and Clone both go through ByteArray, so each copy gets its own buffer.
 * StlContainer hands the raw pointer to native calls such as the master read and write.
 */
using System;
using System.Runtime.Serialization;

using Module = brabevex.I2cApi.Cpp.Module;

namespace brabevex.I2cApi.DotNet
{
	[Serializable]
	public partial class ArrayListByte: ICloneable, ISerializable
	{
		private unsafe std.vector* m_data;

		public unsafe ArrayListByte()
		{
			this.m_data = (std.vector*)Module.@new((ulong)sizeof(std.vector));
		}

		/// <summary>
		/// Deserialisierungskonstruktor: reads the bytes that GetObjectData wrote.
		/// </summary>
		protected ArrayListByte(SerializationInfo info, StreamingContext context) : this()
		{
			// The key must match the one GetObjectData writes, or deserialization fails to find
			// the bytes.
			this.ByteArray = (byte[])info.GetValue("ByteArray", typeof(byte[]));
		}

		unsafe ~ArrayListByte()
		{
			Module.delete(this.m_data);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ByteArray", this.ByteArray);
		}

		/// <summary>
		/// Implements support for this method to provide a copy with its own bytes.
		/// </summary>
		public virtual object Clone()
		{
			ArrayListByte array_list_byte = new ArrayListByte();
			array_list_byte.ByteArray = this.ByteArray;
			return array_list_byte;
		}

		public unsafe int Count
		{
			get { return this.m_data->size(); }
		}

		public unsafe byte this[int index]
		{
			get { return this.m_data->at(index); }
		}

		public unsafe void Add(byte value)
		{
			this.m_data->push_back(value);
		}

		/// <summary>
		/// The pointer belongs to this object and is deleted by its finalizer, so callers may use
		/// it only while this instance is alive.
		/// </summary>
		public unsafe void * StlContainer
		{
			get
			{
				return this.m_data;
			}
		}

		public byte[] ByteArray 
		{ 
		  get
		  {
			int i;
			// A zero Count yields an empty array.
			byte[] localArray = new byte[this.Count];
			localArray.Initialize();
			for(i=0;i<this.Count;++i)
			  localArray[i]=this[i];
			return localArray;
		  }
		  set
		  {
			unsafe
			{
			  // The buffer is cleared first, so assigning replaces the contents rather than
			  // appending to them.
			  this.m_data->clear();
			}
			foreach (byte value_byte in value)
			  this.Add(value_byte);
		  }
		}

	}
}
