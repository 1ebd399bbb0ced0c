// Stand-in for the native driver library's board and its parts (master, ADC, slave, input
// testpins); no board can be had here. It connects to any type and serial number, reports no
// software licence, and plays a bus on which every write is acknowledged and a read gives the
// bytes last written to the same address, then 0xFF. Only the members that the project calls.
using System;

namespace brabevex.I2cApi.Cpp
{
	public unsafe struct CBoard
	{
		private CMaster* m_master;
		private CAdc* m_adc;
		private CSlave* m_slave;
		private int m_board_type;
		private UInt16 m_serial_number;
		private bool m_connected;

		/// <summary>
		/// Constructs the board in memory from Module.@new: creates its master, ADC and slave.
		/// </summary>
		public void ctor()
		{
			m_master = (CMaster*)Module.@new((ulong)sizeof(CMaster));
			m_master->ctor();
			m_adc = (CAdc*)Module.@new((ulong)sizeof(CAdc));
			m_adc->m_master = m_master;
			m_slave = (CSlave*)Module.@new((ulong)sizeof(CSlave));
		}

		internal void dtor()
		{
			m_master->dtor();
			Module.delete(m_master);
			Module.delete(m_adc);
			Module.delete(m_slave);
		}

		public void connect(int board_type, UInt16 serial_number)
		{
			m_board_type = board_type;
			m_serial_number = serial_number;
			m_connected = true;
		}

		public void disconnect()
		{
			m_connected = false;
		}

		public bool is_connected()
		{
			return m_connected;
		}

		public int board_type()
		{
			return m_board_type;
		}

		public UInt16 serial_number()
		{
			return m_serial_number;
		}

		/// <summary>
		/// The stand-in board has no LabVIEW licence, and nothing can give it one.
		/// </summary>
		public bool labview_license()
		{
			return false;
		}

		public bool flasher_license()
		{
			return false;
		}

		public CMaster* master()
		{
			return m_master;
		}

		public CAdc* adc()
		{
			return m_adc;
		}

		public CSlave* slave()
		{
			return m_slave;
		}
	}

	public unsafe struct CMaster
	{
		public UInt32 bitrate;
		public UInt32 bitrate_hs;
		/// <summary>
		/// Bytes last written to each address: the 1024 7-bit slots first, then the 10-bit ones.
		/// </summary>
		private std.vector* m_memory;
		/// <summary>
		/// SDA level (0 or 1) of each bit that the last transfer clocked; the ADC samples them.
		/// </summary>
		internal std.vector* m_bits;

		internal void ctor()
		{
			m_memory = (std.vector*)Module.@new(2048 * (ulong)sizeof(std.vector));
			m_bits = (std.vector*)Module.@new((ulong)sizeof(std.vector));
		}

		internal void dtor()
		{
			for (int index = 0; index < 2048; ++index)
				m_memory[index].m_deque.free();
			Module.delete((void*)m_memory);
			Module.delete(m_bits);
		}

		/// <summary>
		/// Writes the bytes to the address and returns how many were written.
		/// </summary>
		public UInt32 write(UInt16 address, bool ten_bit_address, std.vector* data)
		{
			std.vector* memory = clock_address(address, ten_bit_address, 0);
			memory->clear();
			for (int index = 0; index < data->size(); ++index)
			{
				memory->push_back(data->at(index));
				clock(data->at(index));
			}
			return (UInt32)data->size();
		}

		/// <summary>
		/// Reads count bytes from the address into data: the bytes last written there, then 0xFF.
		/// </summary>
		public void read(UInt16 address, bool ten_bit_address, UInt32 count, std.vector* data)
		{
			std.vector* memory = clock_address(address, ten_bit_address, 1);
			data->clear();
			for (int index = 0; index < count; ++index)
			{
				data->push_back(index < memory->size() ? memory->at(index) : (byte)0xFF);
				clock(data->at(index));
			}
		}

		/// <summary>
		/// Starts a new transfer: clocks the address byte (two bytes for a 10-bit address) with
		/// the read/write bit and returns the address's memory.
		/// </summary>
		private std.vector* clock_address(UInt16 address, bool ten_bit_address, int read_write)
		{
			m_bits->clear();
			if (ten_bit_address)
			{
				clock((byte)(0xF0 | ((address >> 7) & 0x06) | read_write));
				clock((byte)address);
				return m_memory + 1024 + address;
			}
			clock((byte)((address << 1) | read_write));
			return m_memory + address;
		}

		/// <summary>
		/// Records the byte's bits, MSB first, and a low ACK bit.
		/// </summary>
		private void clock(byte value)
		{
			for (int bit = 7; bit >= 0; --bit)
				m_bits->push_back((byte)((value >> bit) & 1));
			m_bits->push_back(0);
		}
	}

	/// <summary>
	/// The board's ADC: it samples SCL and SDA of the master's last transfer. Sampling and
	/// transmission complete at once; the trigger flags are kept only.
	/// </summary>
	public unsafe struct CAdc
	{
		public int sampling_rate;
		public int pretrigger;
		public bool use_start_as_trigger;
		public bool use_stop_as_trigger;
		public bool use_ack_as_trigger;
		public bool use_nack_as_trigger;
		public bool use_error_as_trigger;
		public bool use_testpin1_as_trigger;
		public bool use_testpin2_as_trigger;
		internal CMaster* m_master;
		private bool m_sampling_completed;
		private bool m_transmission_completed;

		public void start()
		{
			m_sampling_completed = true;
		}

		public bool sampling_completed()
		{
			return m_sampling_completed;
		}

		/// <summary>
		/// Fills scl and sda: pretrigger idle samples, then for each bit SCL low then high, each
		/// half lasting sampling rate / (2 x bitrate) samples (at least one). High is 255.
		/// </summary>
		public void transfer(std.vector* scl, std.vector* sda, UInt64* timestamp_start, UInt64* timestamp_stop, byte* data_max)
		{
			std.vector* bits = m_master->m_bits;
			UInt64 half_bit = m_master->bitrate == 0 ? 1 : (UInt64)sampling_rate / (2UL * m_master->bitrate);
			if (half_bit == 0)
				half_bit = 1;
			scl->clear();
			sda->clear();
			for (int index = 0; index < pretrigger; ++index)
			{
				scl->push_back(255);
				sda->push_back(255);
			}
			for (int index = 0; index < bits->size(); ++index)
			{
				for (UInt64 sample = 0; sample < 2 * half_bit; ++sample)
				{
					scl->push_back(sample < half_bit ? (byte)0 : (byte)255);
					sda->push_back((byte)(bits->at(index) * 255));
				}
			}
			*timestamp_start = 0;
			*timestamp_stop = (UInt64)scl->size();
			*data_max = 255;
			m_transmission_completed = true;
		}

		public bool transmission_completed()
		{
			return m_transmission_completed;
		}
	}

	public struct CSlave
	{
	}

	public struct CInputTestpins
	{
	}
}
