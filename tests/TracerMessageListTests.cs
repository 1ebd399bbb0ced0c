/*
 * Fills a TracerMessageList with five messages, then checks indexing, timestamp lookup, start
 * references, trimming to a size limit, removal and clearing in turn.
 */
using System;
using Xunit;

using brabevex.I2cApi.DotNet;

public class TracerMessageListTests
{
	static TracerMessage Message(TracerMessageType type, byte data, UInt64 timestamp)
	{
		TracerMessage msg = new TracerMessage();
		msg.type = type;
		msg.data = data;
		msg.timestamp = timestamp;
		return msg;
	}

	[Fact]
	public void StoresSearchesTracksStartsAndRemoves()
	{
		TracerMessageList list = new TracerMessageList();
		list.Add(Message(TracerMessageType.MSG_FRAME_START, 0, 10));
		list.Add(Message(TracerMessageType.MSG_FRAME_DATA, 0xA5, 20));
		list.Add(Message(TracerMessageType.MSG_FRAME_STOP, 0, 30));
		list.Add(Message(TracerMessageType.MSG_FRAME_START, 0, 40));
		// This timestamp exceeds 32 bits, so the check at index 4 shows all 64 bits survive.
		list.Add(Message(TracerMessageType.MSG_FRAME_STOP, 0, 0x100000005));

		Assert.Equal(TracerMessageType.MSG_FRAME_DATA, list[1].type);
		Assert.Equal(0xA5, list[1].data);
		Assert.Equal(0x100000005UL, list[4].timestamp);
		// A timestamp gives the index of the message at or before it, so 25 falls after 20 and
		// maps to index 1.
		Assert.Equal(1, list[20UL]);
		Assert.Equal(1, list[25UL]);
		Assert.Equal(4, list[0x100000005UL]);
		Assert.Equal(new[] { 0, 3 }, new[] { list.StartReferences[0], list.StartReferences[1] });

		list.SizeLimit = 3;
		// With limit 3, the sixth message pushes out the oldest three. Indices stay absolute: 3 to
		// 5 remain, index 0 throws, and the start at 0 is dropped.
		list.Add(Message(TracerMessageType.MSG_FRAME_START, 0, 0x100000006));
		Assert.Equal(3, list.Count);
		Assert.Equal(3, list.FirstElementIndex);
		Assert.Equal(3, list.StartReferences[0]);
		Assert.Throws<ExceptionTracerMessageListOutOfRange>(() => list[0]);
		Assert.Throws<ExceptionTracerMessageListOutOfRange>(() => list.SizeLimit = 0);

		list.Remove(1);
		Assert.Equal(4, list.FirstElementIndex);
		list.Clear();
		Assert.Equal(0, list.Count);
		// After Clear, FirstElementIndex is -1, and StartReferences throws
		// ArgumentOutOfRangeException rather than the list's own exception.
		Assert.Equal(-1, list.FirstElementIndex);
		Assert.Equal(0, list.StartReferences.Count);
		Assert.Throws<ArgumentOutOfRangeException>(() => list.StartReferences[0]);
		list.Dispose();
	}
}
