// Stand-in for the C++ runtime containers that the native driver library hands out; the real
// ones cannot be had here. One ring-buffer deque in unmanaged memory serves the byte vector and
// both deques. Only the members that the project calls.
using System;
using System.Runtime.InteropServices;

namespace std
{
	/// <summary>
	/// Ring buffer of T; the element count is the Int32 at byte offset 16.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct deque<T> where T : unmanaged
	{
		private T* m_items;
		private int m_capacity;
		private int m_head;
		private int m_size;

		public int size()
		{
			return m_size;
		}

		public T* at(uint index)
		{
			if (index >= (uint)m_size)
				throw new IndexOutOfRangeException();
			return m_items + (m_head + index) % m_capacity;
		}

		public void push_back(T value)
		{
			grow();
			m_items[(m_head + m_size++) % m_capacity] = value;
		}

		public void push_front(T value)
		{
			grow();
			m_head = (m_head + m_capacity - 1) % m_capacity;
			m_items[m_head] = value;
			++m_size;
		}

		public void pop_front()
		{
			if (m_size == 0)
				return;
			m_head = (m_head + 1) % m_capacity;
			--m_size;
		}

		public void clear()
		{
			m_head = 0;
			m_size = 0;
		}

		/// <summary>
		/// Frees the element buffer; the deque is empty afterwards.
		/// </summary>
		public void free()
		{
			Marshal.FreeHGlobal((IntPtr)m_items);
			this = default;
		}

		private void grow()
		{
			if (m_size < m_capacity)
				return;
			int capacity = m_capacity == 0 ? 16 : 2 * m_capacity;
			T* items = (T*)Marshal.AllocHGlobal(capacity * sizeof(T));
			for (uint index = 0; index < m_size; ++index)
				items[index] = *at(index);
			Marshal.FreeHGlobal((IntPtr)m_items);
			m_items = items;
			m_capacity = capacity;
			m_head = 0;
		}
	}

	/// <summary>
	/// std::vector of bytes.
	/// </summary>
	public unsafe struct vector
	{
		internal deque<byte> m_deque;

		public int size()
		{
			return m_deque.size();
		}

		public byte at(int index)
		{
			return *m_deque.at((uint)index);
		}

		public void push_back(byte value)
		{
			m_deque.push_back(value);
		}

		public void clear()
		{
			m_deque.clear();
		}
	}

	/// <summary>
	/// Deque of Int32 (the tracer's start references).
	/// </summary>
	public unsafe struct bu
	{
		internal deque<int> m_deque;

		public void push_back(int value)
		{
			m_deque.push_back(value);
		}

		public void push_front(int value)
		{
			m_deque.push_front(value);
		}

		public void pop_front()
		{
			m_deque.pop_front();
		}
	}

	/// <summary>
	/// Deque of tracer messages (the tracer message list's store).
	/// </summary>
	public unsafe struct bz
	{
		internal deque<brabevex.I2cApi.Cpp.SI2cMessage> m_deque;

		public void push_back(brabevex.I2cApi.Cpp.SI2cMessage value)
		{
			m_deque.push_back(value);
		}

		public void pop_front()
		{
			m_deque.pop_front();
		}

		public brabevex.I2cApi.Cpp.SI2cMessage* at(uint index)
		{
			return m_deque.at(index);
		}
	}

	/// <summary>
	/// List of temp file names of the on-disk cache, which the project leaves unused.
	/// </summary>
	public struct bx
	{
	}
}

/// <summary>
/// C runtime FILE of the on-disk cache, which the project leaves unused.
/// </summary>
public struct _iobuf
{
}
