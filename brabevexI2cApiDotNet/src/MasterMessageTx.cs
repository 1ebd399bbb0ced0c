using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Master-Modus Transmit Nachricht Klasse-Objekt
	/// </summary>
	public partial class MasterMessageTx : MasterMessage
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="i2c_address">Zu verwendende I<sup>2</sup>C-Adresse</param>
		/// <param name="data">Zu übertragene I<sup>2</sup>C Daten</param>
		public MasterMessageTx(I2cAddress i2c_address, ArrayListByte data) : base(i2c_address, data)
		{
		}

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public override object Clone()
		{ 
			// The constructor clones address and data again, so the copy shares neither with this
			// message.
			MasterMessageTx message_tx = new MasterMessageTx(this.Address, this.Data);
			// The transfer count is copied by hand because the constructor does not take it.
			message_tx.BytesTransferred = BytesTransferred;
			return message_tx;
		}

		/// <summary>
		/// zu übertragende I<sup>2</sup>C-Bytes
		/// </summary>
		public UInt32 BytesTransferred
		{
			get { return this.m_bytes_transferred;}
			set { this.m_bytes_transferred = value;}
		}

		private UInt32 m_bytes_transferred;
	}
}
