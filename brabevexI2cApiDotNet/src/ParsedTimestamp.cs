using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Stellt ein geparste Timestamp zur Verfügung
	/// </summary>
	public class ParsedTimestamp : ICloneable
	{
		/// <summary>
		/// Angabe, mit der der Timestamp aufgelöst werden soll.
		/// </summary>
		public enum time_resolution
		{
			/// <summary>
			/// The values run from coarse to fine, starting at zero for days.
			/// </summary>
			DAYS				= 0x00000000,
			HOURS				= 0x00000001,
			MINUTES				= 0x00000002,
			SECONDS				= 0x00000003,
			MILLISECONDS		= 0x00000004,
			MICROSECONDS		= 0x00000005,
			NANOSECONDS			= 0x00000006
		};
		
		/// <summary>
		/// Setzt den aktuellen Timestamp und teilt diesen auf
		/// </summary>
		/// <param name="timestamp">Empfangender Timestamp in Takten der Zeitbasis</param>
		/// <param name="timebase">Zeitbasis in Hz</param>
		public void SetTimestamp(UInt64 timestamp, UInt32 timebase)
		{	UInt64 milliseconds_resolution;
			UInt64 microseconds_resolution;
			UInt64 nanoseconds_resolution;
			// The arithmetic is widened to 64 bits so the per-day tick count cannot overflow. At
			// 80 MHz a day is 6,912,000,000,000 ticks.
			UInt64 ticks_per_second = timebase;
			UInt64 ticks_per_minute = ticks_per_second * 60;
			UInt64 ticks_per_hour = ticks_per_minute * 60;
			UInt64 ticks_per_day = ticks_per_hour * 24;
			// Works in units of timebase*1000. At 80 MHz this is 80,000,000,000 per
			// millisecond step, which gives 80,000,000 for microseconds and 80,000 for
			// nanoseconds.
			milliseconds_resolution = 1000*ticks_per_second;
			microseconds_resolution = milliseconds_resolution/1000;
			nanoseconds_resolution = microseconds_resolution/1000;
			
			// divide timestamp into single values
			m_days = (UInt32)(timestamp/ticks_per_day);
			timestamp = timestamp%ticks_per_day;
			m_hours = (UInt32)(timestamp/ticks_per_hour);
			timestamp = timestamp%ticks_per_hour;
			m_minutes = (UInt32)(timestamp/ticks_per_minute);
			timestamp = timestamp%ticks_per_minute;
			m_seconds = (UInt32)(timestamp/ticks_per_second);
			// The remainder within the second is scaled by 10^6 before the finer divisions. For
			// example, at 80 MHz a remainder of 40,000,000 becomes 4e13, and 4e13 / 8e10 = 500 ms.
			timestamp = timestamp%ticks_per_second*1000000;

			
			m_milliseconds = 0;
			m_microseconds = 0;
			m_nanoseconds = 0;

			// These guards protect the divisions. They can only fail for very small timebases.
			if (milliseconds_resolution != 0)
			{
				// Milleseconds
				m_milliseconds = (UInt32)(timestamp/milliseconds_resolution);
				timestamp = timestamp%milliseconds_resolution;
				
				if (microseconds_resolution != 0)
				{
					// Microseconds
					m_microseconds = (UInt32)(timestamp/microseconds_resolution);

					// The nanosecond step divides the remainder within the microsecond. At 80 MHz,
					// 40 ticks gives 4e7 / 8e4 = 500 ns.
					if (nanoseconds_resolution != 0)
					{
						// Nanoseconds
						m_nanoseconds = (UInt32)((timestamp%microseconds_resolution)/nanoseconds_resolution);
					}
				}
			}
		}

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public virtual object Clone()
		{ 
			// Builds the new object with timestamp 1 and timebase 1 only to get an instance. Every
			// field is overwritten right after.
			ParsedTimestamp parsed_timestamp = new ParsedTimestamp(1, 1);
			parsed_timestamp.m_days = this.m_days;
			parsed_timestamp.m_hours = this.m_hours;
			parsed_timestamp.m_minutes = this.m_minutes;
			parsed_timestamp.m_seconds = this.m_seconds;
			parsed_timestamp.m_milliseconds = this.m_milliseconds;
			parsed_timestamp.m_microseconds = this.m_microseconds;
			parsed_timestamp.m_nanoseconds = this.m_nanoseconds;
			return parsed_timestamp;
		}

		/// <summary>
		/// Parameterkonstruktor der Klasse
		/// </summary>
		/// <param name="timestamp">Zu parsender Timestamp in Takten der Zeitbasis</param>/// 
		/// <param name="timebase">Hz Basis des Timestamps</param>/// 
		public ParsedTimestamp(UInt64 timestamp, UInt32 timebase)
		{
			SetTimestamp(timestamp, timebase);
		}
		
		/// <summary>
		/// Timestamp-Anzeigenfunktion für Tage
		/// </summary>
		public UInt32 Days
		{
			get { return this.m_days; }
			// The setters store the value without checking it against the unit's normal range.
			set { this.m_days = value; }
		}
		
		/// <summary>
		/// Timestamp-Anzeigenfunktion für Stunden
		/// </summary>
		public UInt32 Hours
		{
			get { return this.m_hours; }
			set { this.m_hours = value; }
		}
		
		/// <summary>
		/// Timestamp-Anzeigenfunktion für Minuten
		/// </summary>
		public UInt32 Minutes
		{
			get { return this.m_minutes; }
			set { this.m_minutes = value; }
		}
		
		/// <summary>
		/// Timestamp-Anzeigenfunktion für Sekunden
		/// </summary>
		public UInt32 Seconds
		{
			get { return this.m_seconds; }
			set { this.m_seconds = value; }
		}
		
		/// <summary>
		/// Timestamp-Anzeigenfunktion für Millisekunden
		/// </summary>
		public UInt32 MilliSeconds
		{
			get { return this.m_milliseconds; }
			set { this.m_milliseconds = value; }
		}
		
		/// <summary>
		/// Timestamp-Anzeigenfunktion für Mikrosekunden
		/// </summary>
		public UInt32 MicroSeconds
		{
			get { return this.m_microseconds; }
			set { this.m_microseconds = value; }
		}
		
		/// <summary>
		/// Timestamp-Anzeigenfunktion für Nanosekunden
		/// </summary>
		public UInt32 NanoSeconds
		{
			get { return this.m_nanoseconds; }
			set { this.m_nanoseconds = value; }
		}

		
		private UInt32 m_days;
		private UInt32 m_hours;
		private UInt32 m_minutes;
		private UInt32 m_seconds;
		private UInt32 m_milliseconds;
		private UInt32 m_microseconds;
		private UInt32 m_nanoseconds;
	}
}
