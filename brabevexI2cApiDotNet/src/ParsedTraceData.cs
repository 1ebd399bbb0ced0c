using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Enthält die geparsten Trace-Daten
	/// </summary>
  public class ParsedTraceData : ICloneable
	{
		/// <summary>
		/// I<sup>2</sup>C-Adresse
		/// </summary>
		public I2cAddress i2c_address;

		/// <summary>
		/// Datenbus-Richtung
		/// </summary>
		public enum DataDirection
		{
			/// <summary>
			/// The numeric values are fixed at zero and one.
			/// </summary>
			TX							= 0x00000000,
			RX							= 0x00000001
		};

		/// <summary>
		/// I<sup>2c</sup>Datenbus-Richtung
		/// </summary>
		public DataDirection data_direction;
		
		/// <summary>
		/// Zeitmarke des Startbits<BR/>
		/// 80 MHz auflösung, kann mit Timebase::GetTimebase_Tracing() geholt werden
		/// </summary>
		public UInt32 start_timestamp;
			
		/// <summary>
		/// Zeitmarke des /STOP-Bit<BR/>
		/// 80 MHz auflösung, kann mit Timebase::GetTimebase_Tracing() geholt werden
		/// </summary>
		public UInt32 stop_timestamp;
		
		/// <summary>
		/// Startbit<BR/>
		/// true wenn Startbit enthalten ist 
		/// </summary>
		public bool start_cond;
		
		/// <summary>
		/// Stopbit<BR/>
		/// true wenn Stopbit enthalten ist 
		/// </summary>
		public bool stop_cond;
		
		/// <summary>
		/// Enthält alle geparsten Datenbytes
		/// </summary>
		public ArrayListByte data;

		/// <summary>
		/// Busgeschwindigkeit
		/// </summary>
		public enum BusSpeed
		{
			/// <summary>
			/// Speed is given as one of two classes, not as a measured value.
			/// </summary>
			FullSpeed					= 0x00000000,
			HighSpeed					= 0x00000001
		};
		
		/// <summary>
		/// Liefert die gemessene Busgeschwindigkeit<BR/>
		/// nur für Slave-Modus, kann ein Burst enthalten
		/// </summary>
		public BusSpeed speed;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public ParsedTraceData()
		{
			i2c_address = new I2cAddress();
			data = new ArrayListByte();
		}

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public virtual object Clone()
		{
			ParsedTraceData parsed_trace_data = new ParsedTraceData();
			// The address and data are cloned, so the copy shares no list or address object with
			// the original.
			parsed_trace_data.i2c_address = (I2cAddress)this.i2c_address.Clone();
			parsed_trace_data.data_direction = this.data_direction;
			parsed_trace_data.start_timestamp = this.start_timestamp;
			parsed_trace_data.stop_timestamp = this.stop_timestamp;
			parsed_trace_data.start_cond = this.start_cond;
			parsed_trace_data.stop_cond = this.stop_cond;
			parsed_trace_data.data = (ArrayListByte)this.data.Clone();
			parsed_trace_data.speed = this.speed;
			return parsed_trace_data;
		}
	}
}
