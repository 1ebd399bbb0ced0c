// Stand-in for the native driver library's constants and its tracer message struct; the real
// library cannot be had here. Only the members that the project calls.
using System;

namespace brabevex.I2cApi.Cpp
{
	public enum Classes
	{
		DUMMY,
		CONNII_MM,
		CONNII,
		TRACII_XL,
		TRACII_400,
		TRACII_100
	}

	public static class _t
	{
		public enum Mode
		{
			MODE_BIT,
			MODE_FRAME
		}

		public enum MessageType
		{
			DATA_LOST,
			I2C_PROTOCOL_ERROR,
			BIT_DATA,
			BUS_STOP,
			BUS_START,
			DATA_FRAME,
			NO_ACK_FRAME,
			ACK_FRAME,
			STOP_FRAME,
			START_FRAME
		}
	}

	/// <summary>
	/// One tracer message: the type is the first Int32, and its values equal the _t.MessageType
	/// value of the same kind.
	/// </summary>
	public struct SI2cMessage
	{
		public enum MessageTypes : int
		{
			MSG_I2C_PROTOCOL_ERROR = (int)_t.MessageType.I2C_PROTOCOL_ERROR,
			MSG_BIT_DATA = (int)_t.MessageType.BIT_DATA,
			MSG_BIT_STOP = (int)_t.MessageType.BUS_STOP,
			MSG_BIT_START = (int)_t.MessageType.BUS_START,
			MSG_FRAME_DATA = (int)_t.MessageType.DATA_FRAME,
			MSG_FRAME_NACK = (int)_t.MessageType.NO_ACK_FRAME,
			MSG_FRAME_ACK = (int)_t.MessageType.ACK_FRAME,
			MSG_FRAME_STOP = (int)_t.MessageType.STOP_FRAME,
			MSG_FRAME_START = (int)_t.MessageType.START_FRAME
		}

		public struct Payload
		{
			public byte data;
		}

		public struct Timestamp
		{
			public UInt32 ts;
			public UInt32 ts_upper;
		}

		public MessageTypes type;
		public Payload u;
		public Timestamp timestamp;
	}
}
