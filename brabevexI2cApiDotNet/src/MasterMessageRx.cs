using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Master-Modus Empfangs Nachrichten Klasse-Objekt
	/// </summary>
	public partial class MasterMessageRx : MasterMessage
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="i2c_address">Zu verwendende I<sup>2</sup>C-Adresse</param>
		/// <param name="number_of_bytes">Zu empfangende I<sup>2</sup>C-Bytes</param>
		public MasterMessageRx(I2cAddress i2c_address, UInt32 number_of_bytes) : base(i2c_address)
		{
			this.m_number_bytes = number_of_bytes;
		}

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public override object Clone()
		{	int index;
			// The received bytes are copied one by one into the fresh list that the constructor
			// creates.
			MasterMessageRx message_rx = new MasterMessageRx(this.Address, this.NumberOfBytes);
			for (index = 0; index < this.Data.Count; index++)
			{
				message_rx.Data.Add(this.Data[index]);
			}
			return message_rx;
		}

		/// <summary>
		/// I<sup>2</sup>C empfangene Daten in Bytes
		/// </summary>
		public UInt32 BytesTransferred
		{
			// Derived from the data list, so it has no setter and always equals Data.Count.
			get { return (UInt32)Data.Count;}
		}

		/// <summary>
		/// Zu übertragene I<sup>2</sup>C-Bytes
		/// </summary>
		public UInt32 NumberOfBytes
		{
			get { return this.m_number_bytes;}
			set { this.m_number_bytes = value;}
		}

		private UInt32 m_number_bytes;
	}
}
