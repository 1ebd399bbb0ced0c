using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Liefert die Information über die Status von Input Testpins und Zeitstempel in 12,5 ns Auflösung
	/// </summary>
  public class InputTestpinsMessage : ICloneable
	{
		/// <summary>
		/// Bit-Zuweisung:
		/// 7 &#160 unbenutzt
		/// 6 &#160 unbenutzt
		/// 5 &#160 unbenutzt
		/// 4 &#160 unbenutzt
		/// 3 &#160 nicht definiert<BR/>benutzt für Nachrichtentyp 'HW_INFO_DAISY_EXTERNAL_TRIGGER'
		/// 2 &#160 Status <b>LED 1</b> [Wert verändern, negierter Wert lesen !!!]<BR/>benutzt für Nachrichtentyp 'HW_INFO_HARDWARE_TRIGGER'
		/// 1 &#160 Status <b>LED 0</b> [Wert verändern, negierter Wert lesen !!!]<BR/>benutzt für Nachrichtentyp 'HW_INFO_HARDWARE_TRIGGER'
		/// 0 &#160 Status <b>Hardware Trigger Pin</b> [Wert verändern, negierter Wert lesen !!!]<BR/>benutzt für Nachrichtentyp 'HW_INFO_HARDWARE_TRIGGER'
		/// </summary>
		public byte status;
		/// <summary>
		/// Hardware interner Zeitstempel in 10ns resolution.
		/// </summary>
		public UInt64 timestamp;
		
		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public virtual object Clone()
		{ 
			// Clone copies both value fields, so the copy stands alone.
			InputTestpinsMessage input_testpins_message = new InputTestpinsMessage();
			input_testpins_message.status = this.status;
			input_testpins_message.timestamp = this.timestamp;
			return input_testpins_message;
		}
	}

	/// <summary>
	/// Zugriff auf die Input Testpins
	/// </summary>
	public class InputTestpins
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="testpins">Zeiger auf CInputTestpins-Objekt</param>
		public unsafe InputTestpins(brabevex.I2cApi.Cpp.CInputTestpins* testpins)
		{
			// Stores the native pointer as given. Its lifetime belongs to the caller.
			this.m_testpins = testpins;
		}

		private unsafe brabevex.I2cApi.Cpp.CInputTestpins* m_testpins;
	}
}
