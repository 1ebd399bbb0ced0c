using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Relays addressed events from the native slave to the managed handlers.
	/// </summary>
	public class Slave
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="slave">Zeiger auf CSlave-Objekt</param>
		public unsafe Slave(brabevex.I2cApi.Cpp.CSlave* slave)
		{
			this.m_slave = slave;
		}

		/// <summary>
		/// Slave-Modus eventhandler interface während TransferData
		/// </summary>
		/// <param name="slave">Zeiger auf CSlave-Objekt</param>
		/// <param name="address">Empfangene I<sup>2</sup>C Adresse</param>
		/// <param name="cnt">Empfangene Datenbytes</param>
		public delegate void EventHandlerTransmitter(Slave slave, I2cAddress address, UInt32 cnt);
		
		/// <summary>
		/// Slave-Modus eventhandler interface während TransferData
		/// </summary>
		/// <param name="slave">Zeiger auf CSlave-Objekt</param>
		/// <param name="address">Empfangene I<sup>2</sup>C Adresse</param>
		/// <param name="data">Empfangene Datenarray</param>
		public delegate void EventHandlerReceiver (Slave slave, I2cAddress address, ArrayList data);

		/// <summary>
		/// Public entry points that raise the events. A call that has no subscriber does nothing.
		/// </summary>
		public void TriggerTransmitterAddressed(I2cAddress address, UInt32 cnt)
		{
			this.raise_OnTransmitterAddressed(this, address, cnt);
		}

		public void TriggerReceiverAddressed(I2cAddress address, ArrayList data)
		{
			this.raise_OnReceiverAddressed(this, address, data);
		}

		/// <summary>
		/// Slave-Modus eventhandler interface während TransferData
		/// </summary>
		public event EventHandlerTransmitter OnTransmitterAddressed;

		/// <summary>
		/// Synchronized locks this instance, so raising either event is serialized per Slave, and a
		/// handler runs while that lock is held.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_OnTransmitterAddressed(Slave slave, I2cAddress address, UInt32 cnt)
		{
			// The field is read once, so a handler removed by another thread that does not take
			// the lock cannot race with the null check.
			EventHandlerTransmitter handler = this.OnTransmitterAddressed;
			if (handler != null)
				handler(slave, address, cnt);
		}
		
		/// <summary>
		/// Slave-Modus eventhandler interface während TransferData
		/// </summary>
		public event EventHandlerReceiver OnReceiverAddressed;

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected void raise_OnReceiverAddressed(Slave slave, I2cAddress address, ArrayList data)
		{
			EventHandlerReceiver handler = this.OnReceiverAddressed;
			if (handler != null)
				handler(slave, address, data);
		}

		private unsafe brabevex.I2cApi.Cpp.CSlave* m_slave;
		private unsafe ConvertTransmitterAddressed* m_convert_transmitter_addressed;
		/// <summary>
		/// Native converters that forward transmitter and receiver callbacks.
		/// </summary>
		private unsafe ConvertReceiverAddressed* m_convert_receiver_addressed;
	}

	/// <summary>
	/// Native converters of the addressed callbacks; only their pointer types are used here.
	/// </summary>
	struct ConvertTransmitterAddressed
	{
	}

	struct ConvertReceiverAddressed
	{
	}
}
