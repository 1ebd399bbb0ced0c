// Stand-in for the native driver library's global functions (allocation, delete and the deque
// helpers); the real library cannot be had here. Only the members that the project calls.
using System;
using System.Runtime.InteropServices;

namespace brabevex.I2cApi.Cpp
{
	public static unsafe class Module
	{
		/// <summary>
		/// Allocates size bytes of zeroed unmanaged memory; zero is an empty container.
		/// </summary>
		public static void* @new(ulong size)
		{
			void* memory = (void*)Marshal.AllocHGlobal((IntPtr)(long)size);
			new Span<byte>(memory, (int)size).Clear();
			return memory;
		}

		public static void delete(void* memory)
		{
			Marshal.FreeHGlobal((IntPtr)memory);
		}

		public static void delete(std.vector* vector)
		{
			delete(&vector->m_deque);
		}

		public static void delete(std.bu* deque)
		{
			delete(&deque->m_deque);
		}

		public static void delete(std.bz* deque)
		{
			delete(&deque->m_deque);
		}

		/// <summary>
		/// Frees the element buffer, then the deque (each container holds its deque first).
		/// </summary>
		private static void delete<T>(std.deque<T>* deque) where T : unmanaged
		{
			if (deque != null)
				deque->free();
			delete((void*)deque);
		}

		public static void delete(CBoard* board)
		{
			if (board != null)
				board->dtor();
			delete((void*)board);
		}

		/// <summary>
		/// Clears the deque.
		/// </summary>
		public static void adg(std.bu* deque)
		{
			deque->m_deque.clear();
		}

		/// <summary>
		/// Element index of the deque.
		/// </summary>
		public static int* abf(std.bu* deque, uint index)
		{
			return deque->m_deque.at(index);
		}
	}
}
