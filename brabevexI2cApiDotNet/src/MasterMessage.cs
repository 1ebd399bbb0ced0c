using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Abstrakte Basis-Klasse für die Master-Modus Nachrichten
	/// </summary>
	public abstract class MasterMessage: ICloneable
	{
		/// <summary>
		/// I<sup>2</sup>C-Adresse
		/// </summary>
		public I2cAddress Address
		{
			get { return this.m_i2c_address; }
			// The setter stores a clone, so the caller's address object cannot later change this
			// message. A null value throws.
			set { this.m_i2c_address = (I2cAddress)value.Clone(); }
		}

		/// <summary>
		/// I<sup>2</sup>C Datenarray
		/// </summary>
		public ArrayListByte Data
		{
			get { return this.m_data; }
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="i2c_address">Zu verwendende I<sup>2</sup>C-Adresse</param>
		/// <param name="data">Zu übertragene I<sup>2</sup>C Daten</param>
		protected MasterMessage(I2cAddress i2c_address, ArrayListByte data)
		{
			// Both the address and the data are cloned, so this message owns its own copies.
			this.m_i2c_address = (I2cAddress)i2c_address.Clone();
			this.m_data = (ArrayListByte)data.Clone();
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="i2c_address">Zu verwendende I<sup>2</sup>C-Adresse</param>
		protected MasterMessage(I2cAddress i2c_address)
		{
			this.m_i2c_address = (I2cAddress)i2c_address.Clone();
			this.m_data = new ArrayListByte();
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		protected MasterMessage()
		{
			// With no arguments, a message uses the default address 0x50 in 7-bit mode and an
			// empty data list.
			this.m_i2c_address = new I2cAddress();
			this.m_data = new ArrayListByte();
		}
		
		private I2cAddress m_i2c_address;
		private ArrayListByte m_data;

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public abstract object Clone();

		public virtual void __dtor()
		{
			// Suppresses finalization only. It releases nothing.
			GC.SuppressFinalize (this);
		}
	}
}
