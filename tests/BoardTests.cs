/*
 * Each test builds its own Board, mostly through OpenBoard, and disposes it at the end, so no
 * state carries from one test to the next. The master tests rely on a bus where every write is
 * acknowledged and a read returns the bytes last written to that address, then 0xFF. The ADC test
 * relies on the ADC replaying the bits clocked by the master's last transfer. The slave test never
 * opens its board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Xunit;

using brabevex.I2cApi.DotNet;

/// <summary>
/// Jobs that run through a Board. The stand-in board has no LabVIEW licence, so the master and
/// ADC tests make the calls that Labview.Master and Labview.Adc make, on a Board directly.
/// </summary>
public class BoardTests
{
	/// <summary>
	/// The type and serial set here are what OpenReadsTypeAndSerialBackAndCloses expects back from
	/// HardwareInfoOfOpenBoard.
	/// </summary>
	static Board OpenBoard()
	{
		Board board = new Board();
		HardwareInfo hardware_info = new HardwareInfo();
		hardware_info.board_type = BoardType.TRACII_400;
		hardware_info.serial_number = 1234;
		board.Open(hardware_info);
		return board;
	}

	/// <summary>
	/// Always uses a 7-bit address; params lets callers list the data bytes inline.
	/// </summary>
	static MasterMessageTx WriteMessage(UInt16 address, params byte[] bytes)
	{
		ArrayListByte data = new ArrayListByte();
		data.ByteArray = bytes;
		return new MasterMessageTx(new I2cAddress(address, false), data);
	}

	[Fact]
	public void OpenReadsTypeAndSerialBackAndCloses()
	{
		Board board = OpenBoard();
		Assert.True(board.IsOpen);
		Assert.Equal(BoardType.TRACII_400, board.HardwareInfoOfOpenBoard.board_type);
		Assert.Equal(1234, board.HardwareInfoOfOpenBoard.serial_number);
		board.Close();
		Assert.False(board.IsOpen);
		board.Dispose();
	}

	[Fact]
	public void BoardUsedFromAnotherThreadThrows()
	{
		Board board = new Board();
		Exception thrown = null;
		// Open runs on a second thread while the Board was created on this one, so
		// ExceptionThreading is expected. It is caught inside the thread because an unhandled
		// exception there would end the test process instead of failing the assertion.
		Thread thread = new Thread(() =>
		{
			try { board.Open(new HardwareInfo()); }
			catch (Exception e) { thrown = e; }
		});
		thread.Start();
		thread.Join();
		Assert.IsType<ExceptionThreading>(thrown);
		Assert.False(board.IsOpen);
		board.Dispose();
	}

	[Fact]
	public void LabviewOpenIsRefusedWithoutLicence()
	{
		Labview labview = new Labview();
		// Master called before any Open is expected to return an empty array.
		Assert.Empty(labview.Master(0x50, false, true, new byte[] { 1 }, true, 1, 100000, 0));
		Assert.Throws<LabviewException>(() => labview.Open(BoardType.CONNII, 1));
		labview.Close();
		Assert.False(labview.IsOpen);
	}

	[Fact]
	public void MasterWritesThenReadsBackWithStatus()
	{
		Board board = OpenBoard();
		board.Master.Bitrate = 100000;
		MasterMessageTx message_tx = WriteMessage(0x50, 0x12, 0x34);
		MasterMessageRx message_rx = new MasterMessageRx(new I2cAddress(0x50, false), 3);
		MasterMessageList list_messages = new MasterMessageList();
		list_messages.Add(message_tx);
		list_messages.Add(message_rx);
		List<string> status = new List<string>();
		// One status call is expected per message, as current/total: 1/2 after the write, then 2/2
		// after the read.
		board.Master.OnTransferDataStatus += (UInt32 current_pos, UInt32 max_pos, ref bool continue_master) => status.Add(current_pos + "/" + max_pos);
		board.Master.TransferData(list_messages);
		// Reading 3 bytes after writing 2 gives 0x12 and 0x34, then 0xFF for the byte never
		// written; BytesTransferred counts the 2 written.
		Assert.Equal(new byte[] { 0x12, 0x34, 0xFF }, message_rx.Data.ByteArray);
		Assert.Equal(2u, message_tx.BytesTransferred);
		Assert.Equal(new[] { "1/2", "2/2" }, status);

		// The same number as a 10-bit address is another address.
		MasterMessageRx other_rx = new MasterMessageRx(new I2cAddress(0x50, true), 2);
		// The 10-bit 0x50 uses a memory slot that nothing has written, so both bytes read 0xFF.
		board.Master.TransferData(other_rx);
		Assert.Equal(new byte[] { 0xFF, 0xFF }, other_rx.Data.ByteArray);
		board.Dispose();
	}

	[Fact]
	public void MasterStatusHandlerStopsTheRest()
	{
		Board board = OpenBoard();
		MasterMessageRx message_rx = new MasterMessageRx(new I2cAddress(0x50, false), 1);
		MasterMessageList list_messages = new MasterMessageList();
		list_messages.Add(WriteMessage(0x50, 0x12));
		list_messages.Add(message_rx);
		// Clearing continue_master after the write stops the list, so the read never runs and its
		// Data stays empty.
		board.Master.OnTransferDataStatus += (UInt32 current_pos, UInt32 max_pos, ref bool continue_master) => continue_master = false;
		board.Master.TransferData(list_messages);
		Assert.Equal(0, message_rx.Data.Count);
		board.Dispose();
	}

	[Fact]
	public void AdcCapturesTheBitsOfTheLastTransfer()
	{
		Board board = OpenBoard();
		board.Master.Bitrate = 100000;
		board.Master.TransferData(WriteMessage(0x50, 0x0F));
		// 400 kHz sampling at 100 kHz gives half_bit = 400000 / (2 × 100000) = 2.
		board.Adc.SamplingRate = 400000;
		board.Adc.PreTrigger = 3;
		// The flag is false until Start sets it.
		Assert.False(board.Adc.SamplingCompleted);
		board.Adc.Start();
		Assert.True(board.Adc.SamplingCompleted);
		AdcData adc_data = new AdcData();
		board.Adc.TransferData(adc_data);
		Assert.True(board.Adc.TransmissionCompleted);

		// Address byte 0x50 << 1 (write), ACK, data byte 0x0F, ACK: two samples a half bit.
		List<byte> scl = new List<byte> { 255, 255, 255 };
		List<byte> sda = new List<byte> { 255, 255, 255 };
		// 0x50 << 1 = 0xA0 = 10100000 and 0x0F = 00001111, each followed by a low ACK bit. Every
		// bit is SCL low for two samples, then high for two, with SDA held at the bit's level.
		foreach (char bit in "101000000" + "000011110")
		{
			byte level = bit == '1' ? (byte)255 : (byte)0;
			scl.AddRange(new byte[] { 0, 0, 255, 255 });
			sda.AddRange(new byte[] { level, level, level, level });
		}
		Assert.Equal(scl, adc_data.data_scl.ByteArray);
		Assert.Equal(sda, adc_data.data_sda.ByteArray);
		// The AdcData carries back the sampling rate and pre-trigger the ADC was set to.
		Assert.Equal(400000u, adc_data.sampling_rate);
		Assert.Equal(3, adc_data.pretrigger);
		board.Dispose();
	}

	[Fact]
	public void SlaveEventsReachTheirHandlers()
	{
		// No Open is needed here: the events are raised through the Trigger methods, and each
		// handler must get the slave as sender plus the address and count or data.
		Board board = new Board();
		Slave slave = board.Slave;
		I2cAddress address = new I2cAddress(0x20, false);
		ArrayList data = new ArrayList { (byte)7 };
		object[] transmitter = null, receiver = null;
		slave.OnTransmitterAddressed += (s, a, cnt) => transmitter = new object[] { s, a, cnt };
		slave.OnReceiverAddressed += (s, a, d) => receiver = new object[] { s, a, d };
		slave.TriggerTransmitterAddressed(address, 3);
		slave.TriggerReceiverAddressed(address, data);
		// The count is written as 3u because it is a UInt32, and a boxed int 3 would not equal a
		// boxed UInt32 3.
		Assert.Equal(new object[] { slave, address, 3u }, transmitter);
		Assert.Equal(new object[] { slave, address, data }, receiver);
		board.Dispose();
	}
}
