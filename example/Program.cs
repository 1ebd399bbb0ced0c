/*
 * Tries Labview.Open first and prints the LabviewException message if it throws. It then opens a
 * Board directly, writes two bytes to 0x50 and reads three back in one message list. Finally it
 * samples that transfer's SCL and SDA with the ADC and prints them as 0/1 strings.
 */
using System;

using brabevex.I2cApi.DotNet;

/// <summary>
/// Does LabVIEW's part on the stand-in board, then uses the library as a caller would.
/// </summary>
class Program
{
	static void Main()
	{
		Labview labview = new Labview();
		try
		{
			labview.Open(BoardType.CONNII, 1);
		}
		catch (LabviewException e)
		{
			Console.WriteLine("Labview.Open refused: " + e.Message);
		}
		// Close runs whether or not Open threw.
		labview.Close();

		Board board = new Board();
		HardwareInfo hardware_info = new HardwareInfo();
		hardware_info.board_type = BoardType.CONNII;
		hardware_info.serial_number = 1;
		board.Open(hardware_info);
		Console.WriteLine("Opened " + board.HardwareInfoOfOpenBoard.board_type + " #" + board.HardwareInfoOfOpenBoard.serial_number);

		I2cAddress address = new I2cAddress(0x50, false);
		ArrayListByte tx_data = new ArrayListByte();
		tx_data.ByteArray = new byte[] { 0x12, 0x34 };
		// The expected read-back is 12-34-FF: the bus returns the bytes last written to the
		// address, then 0xFF.
		MasterMessageRx message_rx = new MasterMessageRx(address, 3);
		MasterMessageList list_messages = new MasterMessageList();
		list_messages.Add(new MasterMessageTx(address, tx_data));
		list_messages.Add(message_rx);
		board.Master.Bitrate = 100000;
		board.Master.TransferData(list_messages);
		Console.WriteLine("Read back from 0x50: " + BitConverter.ToString(message_rx.Data.ByteArray));

		AdcData adc_data = new AdcData();
		// At a 100 kHz bitrate, half_bit = 200000 / (2 × 100000) = 1, so each bit gives two
		// samples. PreTrigger 2 puts two idle-high samples first.
		board.Adc.SamplingRate = 200000;
		board.Adc.PreTrigger = 2;
		board.Adc.Start();
		while (!board.Adc.SamplingCompleted) {};
		board.Adc.TransferData(adc_data);
		while (!board.Adc.TransmissionCompleted) {};
		Console.WriteLine("ADC SCL: " + Levels(adc_data.data_scl.ByteArray));
		Console.WriteLine("ADC SDA: " + Levels(adc_data.data_sda.ByteArray));

		board.Close();
		board.Dispose();
	}

	/// <summary>
	/// 255 becomes "1" and any other sample "0", so {255, 0, 255} gives "101".
	/// </summary>
	static string Levels(byte[] samples)
	{
		return string.Concat(Array.ConvertAll(samples, sample => sample == 255 ? "1" : "0"));
	}
}
