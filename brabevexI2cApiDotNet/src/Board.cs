using System;
using System.Threading;

using Module = brabevex.I2cApi.Cpp.Module;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Board
	/// </summary>
	public class Board: IDisposable
	{
		/// <summary>
		/// The state values start at zero for unknown, and each combination of a held-low line has
		/// its own value.
		/// </summary>
		public enum I2cBusStates
		{
			I2C_BUS_STATE_UNKNOWN			= 0x0,
			I2C_BUS_STATE_NORMAL			= 0x1,
			I2C_BUS_STATE_SCL_LOW			= 0x2,
			I2C_BUS_STATE_SDA_LOW			= 0x3,
			I2C_BUS_STATE_SCL_SDA_LOW		= 0x4
		}

		/// <summary>
		/// Konstruktor: only the creating thread may use the board.
		/// </summary>
		public unsafe Board()
		{
			this.m_thread_hash_code = Thread.CurrentThread.GetHashCode ();
			this.m_board = (brabevex.I2cApi.Cpp.CBoard*)Module.@new((ulong)sizeof(brabevex.I2cApi.Cpp.CBoard));
			this.m_board->ctor();
			this.m_tracer_managed = new Tracer();
			this.m_adc_managed = new Adc(this.m_board->adc());
			this.m_master_managed = new Master(this.m_board->master());
			this.m_slave_managed = new Slave(this.m_board->slave());
		}

		/// <summary>
		/// Öffnet die Karte mit Typ und Seriennummer
		/// </summary>
		/// <param name="hardware_info">Typ und Seriennummer der Karte</param>
		public unsafe void Open(HardwareInfo hardware_info)
		{
			if (this.m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
				throw (new ExceptionThreading ());
			this.m_board->connect((int)hardware_info.board_type, hardware_info.serial_number);
		}

		/// <summary>
		/// Schließt die Karte
		/// </summary>
		public unsafe void Close()
		{
			if (this.m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
				throw (new ExceptionThreading ());
			this.m_board->disconnect();
		}

		/// <summary>
		/// Freigeben aller vom Objekt verwendeten Ressourcen 
		/// </summary>
		public virtual unsafe void Dispose()
		{
			// check thread
			if (m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
				throw (new ExceptionThreading ());

			// free board
			GC.SuppressFinalize(this);
			if (this.m_board != null)
			{
			  // The board is disconnected before its native object is deleted.
			  this.m_board->disconnect();
			  Module.delete(this.m_board);
			}
			// The field is cleared, so a second Dispose finds null and does not disconnect or
			// delete again.
			this.m_board = null;
		}

		#region Properties

		public unsafe bool IsOpen
		{
			get
			{
				if (this.m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
					throw (new ExceptionThreading ());
				return this.m_board->is_connected();
			}
		}

		/// <summary>
		/// Typ, Seriennummer und Softwarelizenzen, wie die geöffnete Karte sie meldet
		/// </summary>
		public unsafe HardwareInfo HardwareInfoOfOpenBoard
		{
			get
			{
				if (this.m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
					throw (new ExceptionThreading ());
				HardwareInfo hardware_info = new HardwareInfo();
				hardware_info.board_type = (BoardType)this.m_board->board_type();
				hardware_info.serial_number = this.m_board->serial_number();
				hardware_info.software_licenses.labview = this.m_board->labview_license();
				hardware_info.software_licenses.flasher = this.m_board->flasher_license();
				return hardware_info;
			}
		}

		/// <summary>
		/// Verwaltet den Tracer für diese Karte
		/// </summary>
		public Tracer Tracer
		{
			get	
			{
				// This thread check is repeated in each accessor, so none of the managed helpers
				// can be reached from a foreign thread.
				if (this.m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
  					throw (new ExceptionThreading ());
				return this.m_tracer_managed;
			}
		}

		/// <summary>
		/// Verwaltet den ADC für diese Karte
		/// </summary>
		public Adc Adc
		{
			get
			{
				if (this.m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
					throw (new ExceptionThreading ());
				return this.m_adc_managed;
			}
		}
			
		/// <summary>
		/// Verwaltet den Master-Modus für diese Karte
		/// </summary>
		public Master Master
		{
			get
			{
				if (this.m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
					throw (new ExceptionThreading ());
				return this.m_master_managed;
			}
		}
			
		/// <summary>
		/// Verwaltet den Slave-Modus für diese Karte
		/// </summary>
		public Slave Slave
		{
			get
			{
				if (this.m_thread_hash_code != Thread.CurrentThread.GetHashCode ())
					throw (new ExceptionThreading ());
				return this.m_slave_managed;
			}
		}
		
		#endregion

		private unsafe brabevex.I2cApi.Cpp.CBoard* m_board;
		private Tracer m_tracer_managed;
		private Adc m_adc_managed;
		private Master m_master_managed;
		private Slave m_slave_managed;
		/// <summary>
		/// Hash code of the owning thread, compared against the current thread on every public
		/// access.
		/// </summary>
		private int m_thread_hash_code;
	}
}
