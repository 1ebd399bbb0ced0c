using System;

namespace brabevex.I2cApi.DotNet
{
	public partial class Master
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="master">Zeiger auf CMaster-Objekt</param>
		public unsafe Master(brabevex.I2cApi.Cpp.CMaster* master)
		{
			this.m_master = master;
		}

		/// <summary>
		/// I<sup>2</sup>C Bitrate in Hz
		/// </summary>
		public unsafe UInt32 Bitrate
		{
			get { return this.m_master->bitrate; }
			set { this.m_master->bitrate = value; }
		}

		/// <summary>
		/// I<sup>2</sup>C High-Speed Bitrate in Hz
		/// </summary>
		public unsafe UInt32 BitrateHs
		{
			get { return this.m_master->bitrate_hs; }
			set { this.m_master->bitrate_hs = value; }
		}

		/// <summary>
		/// Master-Modus-Schnittstelle
		/// während TransferData()
		/// </summary>
		/// <param name="current_pos">aktuelle i2c position</param>
		/// <param name="max_pos">maximale i2c position</param>
		/// <param name="continue_master">true - Master-Modus weiterführen/false - abbrechen</param>	
		public delegate void EventHandler(UInt32 current_pos, UInt32 max_pos, ref bool continue_master);

		/// <summary>
		/// Master-Modus-Schnittstelle
		/// während TransferData()
		/// </summary>
		public event EventHandler OnTransferDataStatus;

		/// <summary>
		/// Master-To-Slave Datenübertragung für eine Nachricht
		/// zu einer Zeit.
		/// </summary>
		/// <param name="msg">Master-Nachricht</param>
		public void TransferData(MasterMessage msg)
		{
			// A single message is wrapped in a one-element list, so both overloads share the same
			// list-based transfer path.
			MasterMessageList msg_list = new MasterMessageList();
			msg_list.Add(msg);
			TransferData(msg_list);
		}

		/// <summary>
		/// Master-To-Slave Datenübertragung für eine Liste von Nachrichten, in
		/// Listenreihenfolge. OnTransferDataStatus folgt jeder Nachricht; false bricht den Rest ab.
		/// </summary>
		/// <param name="msg_list">Liste der Master-Nachrichten</param>
		public unsafe void TransferData(MasterMessageList msg_list)
		{
			bool continue_master = true;
			for (int index = 0; index < msg_list.Count && continue_master; ++index)
			{
				MasterMessage msg = (MasterMessage)msg_list[index];
				std.vector* data = (std.vector*)msg.Data.StlContainer;
				if (msg is MasterMessageTx)
				{
					((MasterMessageTx)msg).BytesTransferred = this.m_master->write(msg.Address.Address, msg.Address.IsTenBitAddress, data);
				}
				else
				{
					this.m_master->read(msg.Address.Address, msg.Address.IsTenBitAddress, ((MasterMessageRx)msg).NumberOfBytes, data);
				}
				if (this.OnTransferDataStatus != null)
					this.OnTransferDataStatus((UInt32)(index + 1), (UInt32)msg_list.Count, ref continue_master);
			}
		}
		
		/// <summary>
		/// Native master and the native status converter that feeds OnTransferDataStatus.
		/// </summary>
		private unsafe brabevex.I2cApi.Cpp.CMaster* m_master;
		private unsafe ConvertTransferDataStatus* m_convert_transfer_data_status;
	}

	/// <summary>
	/// Native converter of the transfer status; only its pointer type is used here.
	/// </summary>
	struct ConvertTransferDataStatus
	{
	}
}
