/*
 * Checks the value types: ParsedTimestamp splitting a tick count at a given clock, I2cAddress
 * ordering, equality and range limits, and ArrayListByte copying, cloning and DataContract
 * serialization.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Xunit;

using brabevex.I2cApi.DotNet;

public class ValueTests
{
	[Fact]
	public void TimestampSplitsAt80MHz()
	{
		// 1 d 2 h 3 min 4 s, then 5 ms 6 us 500 ns: 400,000 + 480 + 40 ticks.
		ParsedTimestamp parsed = new ParsedTimestamp(93784UL * 80000000 + 400520, 80000000);
		// At 80 MHz one tick is 12.5 ns, so 80 ticks make 1 µs and 80,000 make 1 ms. 93,784 s ×
		// 80,000,000 ticks therefore feeds only days through seconds.
		Assert.Equal(new UInt32[] { 1, 2, 3, 4, 5, 6, 500 }, new UInt32[] { parsed.Days, parsed.Hours, parsed.Minutes, parsed.Seconds, parsed.MilliSeconds, parsed.MicroSeconds, parsed.NanoSeconds });
	}

	[Fact]
	public void AddressOrdersEqualsAndChecksRange()
	{
		I2cAddress seven_bit_high = new I2cAddress(0x7F, false);
		I2cAddress ten_bit_low = new I2cAddress(0x001, true);
		// The 7-bit 0x7F is expected to sort before the 10-bit 0x001, so the address width counts
		// before the number.
		Assert.True(seven_bit_high < ten_bit_low && seven_bit_high <= ten_bit_low);
		Assert.True(ten_bit_low > seven_bit_high && ten_bit_low >= seven_bit_high);
		Assert.True(new I2cAddress(0x10, false) < new I2cAddress(0x11, false));
		// The clone is a separate object, so this passes only if == compares address and width.
		Assert.True(new I2cAddress(0x50, false) == (I2cAddress)new I2cAddress(0x50, false).Clone());
		Assert.False(new I2cAddress(0x50, false) == new I2cAddress(0x50, true));
		Assert.True(new I2cAddress(0x50, false) != new I2cAddress(0x50, true));
		Assert.False(new I2cAddress(0x50, true) != new I2cAddress(0x50, true));
		Assert.Equal(0x3FF, new I2cAddress(0x3FF, true).Address);
		// The top value is 0x7F for 7 bits and 0x3FF for 10 bits; one past either throws.
		Assert.Throws<ArgumentOutOfRangeException>(() => new I2cAddress(0x80, false));
		Assert.Throws<ArgumentOutOfRangeException>(() => new I2cAddress(0x400, true));
	}

	[Fact]
	public void ByteListCopiesClonesAndSerializes()
	{
		ArrayListByte list = new ArrayListByte();
		list.ByteArray = new byte[] { 1, 2, 3 };
		Assert.Equal(new byte[] { 1, 2, 3 }, list.ByteArray);
		// The clone must hold its own copy: replacing the list's bytes afterwards leaves the clone
		// at 1, 2, 3.
		ArrayListByte clone = (ArrayListByte)list.Clone();
		list.ByteArray = new byte[] { 9 };
		Assert.Equal(new byte[] { 9 }, list.ByteArray);
		Assert.Equal(new byte[] { 1, 2, 3 }, clone.ByteArray);

		DataContractSerializer serializer = new DataContractSerializer(typeof(ArrayListByte));
		MemoryStream stream = new MemoryStream();
		serializer.WriteObject(stream, clone);
		// The stream is rewound after writing; without this, ReadObject would start at the end of
		// the data.
		stream.Position = 0;
		Assert.Equal(new byte[] { 1, 2, 3 }, ((ArrayListByte)serializer.ReadObject(stream)).ByteArray);
	}
}
