using System;

namespace brabevex.I2cApi.DotNet
{
	public partial class Master
	{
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
		/// Native master and the native status converter that feeds OnTransferDataStatus.
		/// </summary>
		private unsafe brabevex.I2cApi.Cpp.CMaster* m_master;
		private unsafe ConvertTransferDataStatus* m_convert_transfer_data_status;
	}
}
