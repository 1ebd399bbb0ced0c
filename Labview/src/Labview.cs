/*
 * Exposes one I2C board to a LabVIEW-style caller through flat methods with plain parameters. Open
 * creates or reuses the shared Board, opens it and checks its licence, and Close releases it.
 * Master builds a list holding an optional write message followed by an optional read message and
 * transfers it. Adc sets up triggers, blocks until a capture is sampled and copied into a shared
 * buffer, and AdcScl and AdcSda then read that buffer. Open must come before Master or Adc, which
 * otherwise do nothing.
 */
using System;
using System.Runtime.InteropServices;

using brabevex.I2cApi.DotNet;


public class Labview
{
	private Board m_board;
	/// <summary>
	/// Created once and refilled by every Adc call, so AdcScl and AdcSda always show the most
	/// recent capture.
	/// </summary>
	private AdcData m_adc_data;
	
	public Labview()
	{
		m_board = null;
		m_adc_data = new AdcData();
	}

	/// <summary>
	/// Opens the board with the given type and serial number.
	/// </summary>
	/// <param name="board_type"></param>
	/// <param name="serial_number"></param>
	public void Open(BoardType board_type, UInt16 serial_number)
	{
    	HardwareInfo hardware_info = new HardwareInfo();
		// A second Open without Close reuses the existing Board object instead of creating
		// another.
		if ( m_board == null )
		{
			m_board = new Board();
		}
		hardware_info.board_type = board_type;
		hardware_info.serial_number = serial_number;
		m_board.Open(hardware_info);
		// The licence is checked only after m_board.Open, so the board is already open when this
		// exception is thrown.
		if ( !m_board.HardwareInfoOfOpenBoard.software_licenses.labview ) 
		{
			throw new LabviewException("This I2C board does not have a Labview license.");
		}
	}

	public void Close()
	{
		if ( m_board == null )
		{
			return;
		}
		// Setting the field to null afterwards makes IsOpen return false and lets the next Open
		// build a fresh Board.
		m_board.Close();
		m_board.Dispose();
		m_board = null;
	}

	public bool IsOpen
	{
		// U1 passes the bool across the interop boundary as a single byte.
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return m_board != null && m_board.IsOpen;
		}
	}

	/// <summary>
	/// Transfers a write and/or read message as I2C master.
	/// </summary>
	/// <param name="i2c_address"></param>
	/// <param name="i2c_address_10bit"></param>
	/// <param name="tx"></param>
	/// <param name="tx_data"></param>
	/// <param name="rx"></param>
	/// <param name="rx_number_bytes"></param>
	/// <param name="bitrate"></param>
	/// <returns></returns>
	public byte[] Master(UInt16 i2c_address, [MarshalAs(UnmanagedType.U1)] bool i2c_address_10bit, [MarshalAs(UnmanagedType.U1)] bool tx, byte[] tx_data, [MarshalAs(UnmanagedType.U1)] bool rx, uint rx_number_bytes, uint bitrate, uint bitrate_hs)
	{
		MasterMessageList list_messages = new MasterMessageList();
		MasterMessageRx message_rx = null;
		I2cAddress i2c_address_class = new I2cAddress(i2c_address, i2c_address_10bit);
		ArrayListByte arraylist_tx = new ArrayListByte();

		// Without an opened board, no transfer happens and an empty array comes back.
		if (m_board == null)
		{
			return new byte[0];
		}

		m_board.Master.Bitrate = bitrate;

		// Zero leaves the high-speed bitrate at whatever was set before.
		if ( bitrate_hs != 0 )
		{
			m_board.Master.BitrateHs = bitrate_hs;
		}

		// The write is added before the read, so with both flags set the transfer is a write
		// followed by a read at the same address.
		if (tx)
		{
			arraylist_tx.ByteArray = tx_data;
			MasterMessageTx message_tx = new MasterMessageTx(i2c_address_class, arraylist_tx);
			list_messages.Add(message_tx);
		}
		if (rx)
		{
			message_rx = new MasterMessageRx(i2c_address_class, rx_number_bytes);
			list_messages.Add(message_rx);
		}

		m_board.Master.TransferData(list_messages);

		if (rx)
		{
			// Only the read message's data is returned; a write-only call gives an empty array.
			return message_rx.Data.ByteArray;
		}
		else
		{
			return new byte[0];
		}
	}

	/// <summary>
	/// Runs an ADC capture and waits until its data is transferred.
	/// </summary>
	/// <param name="sampling_rate"></param>
	/// <param name="pretrigger"></param>
	/// <param name="use_start_as_trigger"></param>
	/// <param name="use_stop_as_trigger"></param>
	/// <param name="use_ack_as_trigger"></param>
	/// <param name="use_nack_as_trigger"></param>
	/// <param name="use_error_as_trigger"></param>
	/// <param name="use_testpin1_as_trigger"></param>
	/// <param name="use_testpin2_as_trigger"></param>
	public void Adc(int sampling_rate, int pretrigger, [MarshalAs(UnmanagedType.U1)] bool use_start_as_trigger, [MarshalAs(UnmanagedType.U1)] bool use_stop_as_trigger, [MarshalAs(UnmanagedType.U1)] bool use_ack_as_trigger, [MarshalAs(UnmanagedType.U1)] bool use_nack_as_trigger, [MarshalAs(UnmanagedType.U1)] bool use_error_as_trigger, [MarshalAs(UnmanagedType.U1)] bool use_testpin1_as_trigger, [MarshalAs(UnmanagedType.U1)] bool use_testpin2_as_trigger)
	{
		// With no board, nothing is configured and m_adc_data keeps the previous capture.
		if ( m_board != null )
		{
			m_board.Adc.SamplingRate = sampling_rate;
			m_board.Adc.PreTrigger = pretrigger;
			m_board.Adc.UseStartAsTrigger = use_start_as_trigger;
			m_board.Adc.UseStopAsTrigger = use_stop_as_trigger;
			m_board.Adc.UseAckAsTrigger = use_ack_as_trigger;
			m_board.Adc.UseNackAsTrigger = use_nack_as_trigger;
			m_board.Adc.UseErrorAsTrigger = use_error_as_trigger;
			m_board.Adc.UseTestpin1AsTrigger = use_testpin1_as_trigger;
			m_board.Adc.UseTestpin2AsTrigger = use_testpin2_as_trigger;
			// Both loops spin with no timeout, so the caller blocks until the board reports that
			// sampling and then the transfer have completed.
			m_board.Adc.Start();
			while ( !m_board.Adc.SamplingCompleted ) {};
			m_board.Adc.TransferData(m_adc_data);
			while ( !m_board.Adc.TransmissionCompleted ) {};
		}
	}

	public byte[] AdcScl
	{
		get
		{
			return m_adc_data.data_scl.ByteArray;
		}
	}

    public byte[] AdcSda
	{
		get
		{
			return m_adc_data.data_sda.ByteArray;
		}
	}

}
