using System;
using System.Runtime.InteropServices;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Stellt ein I2C Adressobjekt für den 7- oder 10-bit Adressraum bereit.
	/// </summary>
	public partial class I2cAddress : ICloneable
	{

		/// <summary>
		/// Initialisiert eine neue Instanz des Address-Klasse.
		/// </summary>
		/// <param name="address">I<sup>2</sup>C Adresse im 7-bit Adressraum</param> 
		/// <param name="ten_bit_address">10-bit Adressmodus</param>
		public I2cAddress(System.UInt16 address, [MarshalAs(UnmanagedType.U1)] bool ten_bit_address)
		{
			// The value checks and storage live in SetAddress.
			this.SetAddress(address,ten_bit_address);
		}

		/// <summary>
		/// Initialisiert eine neue Instanz des Address-Klasse mit der
		/// Standardadresse <b>0x50</b> ohne 10-bit Adressmodus.
		/// </summary>
		public I2cAddress()
		{
			// I2C address 0x50
			this.SetAddress(0x50, false);
		}

		/// <summary>
		/// Setzt die Adresse: over 0x7F (7-bit) or 0x3FF (10-bit) throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		/// <param name="address">I<sup>2</sup>C Adresse</param> 
		/// <param name="ten_bit_address">10-bit Adressmodus</param>
		public void SetAddress(System.UInt16 address, [MarshalAs(UnmanagedType.U1)] bool ten_bit_address)
		{
			if (address > (ten_bit_address ? 0x3FF : 0x7F))
				throw new ArgumentOutOfRangeException("address");
			this.m_address = address;
			this.m_ten_bit_address = ten_bit_address;
		}

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public virtual object Clone()
		{ 
			// Clone builds the copy through the public constructor, so it passes through
			// SetAddress again.
			return (new I2cAddress (m_address, m_ten_bit_address));
		}

		/// <summary>
		/// I<sup>2</sup>C Adresse (nur 7- bzw. 10-bit)
		/// </summary>
		public UInt16 Address
		{
			get { return this.m_address; }
		}
		
		/// <summary>
		/// 10-bit Adressmodus
		/// </summary>
		public bool IsTenBitAddress
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return this.m_ten_bit_address;}
		}

		#region Operators

		/// <summary>
		/// Ordering puts every 7-bit address before every 10-bit one, and compares the numeric
		/// value only when both use the same mode. For example, 7-bit 0x7F is less than 10-bit
		/// 0x001.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator > (I2cAddress addr1, I2cAddress addr2) 
		{
			if (!addr1.m_ten_bit_address && addr2.m_ten_bit_address)
				return false;
			else 
				if (addr1.m_ten_bit_address && !addr2.m_ten_bit_address)
					return true;
				else	// beide gleich lang
					return addr1.m_address > addr2.m_address;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator >= (I2cAddress addr1, I2cAddress addr2) 
		{
			if (!addr1.m_ten_bit_address && addr2.m_ten_bit_address)
				return false;
			else 
				if (addr1.m_ten_bit_address && !addr2.m_ten_bit_address)
					return true;
				else	// beide gleich lang
					return addr1.m_address>=addr2.m_address;
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator < (I2cAddress addr1, I2cAddress addr2) 
		{
			if (!addr1.m_ten_bit_address && addr2.m_ten_bit_address)
				return true;
			else 
				if (addr1.m_ten_bit_address && !addr2.m_ten_bit_address)
					return false;
				else	// beide gleich lang
					return addr1.m_address<addr2.m_address;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator <= (I2cAddress addr1, I2cAddress addr2) 
		{
			if (!addr1.m_ten_bit_address && addr2.m_ten_bit_address)
				return true;
			else 
				if (addr1.m_ten_bit_address && !addr2.m_ten_bit_address)
					return false;
				else	// beide gleich lang
					return addr1.m_address<=addr2.m_address;
		}
		
		/// <summary>
		/// Equality needs both the number and the mode to match. Any null argument throws
		/// NullReferenceException, because the fields are read with no null check.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (I2cAddress addr1, I2cAddress addr2) 
		{
			return (addr1.m_address==addr2.m_address && addr1.m_ten_bit_address == addr2.m_ten_bit_address);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != (I2cAddress addr1, I2cAddress addr2) 
		{
			// This gives the exact negation of ==: a mode mismatch means unequal, otherwise the
			// numbers decide.
			if (!addr1.m_ten_bit_address && addr2.m_ten_bit_address)
				return true;
			else 
				if (addr1.m_ten_bit_address && !addr2.m_ten_bit_address)
					return true;
				else	// beide gleich lang
					return addr1.m_address!=addr2.m_address;
		}
		#endregion

		/// <summary>
		/// Equals and GetHashCode are not overridden here, so collections that use Equals still
		/// compare by reference.
		/// </summary>
		private UInt16 m_address;
		private bool m_ten_bit_address;
	}
}
