/*
 * Translates tracer messages between the native SI2cMessage struct and the managed TracerMessage,
 * one type name for one type name. ToManaged fills an existing managed object, and ToUnmanaged
 * writes into a native struct supplied by the caller. Only the two data kinds, MSG_FRAME_DATA and
 * MSG_BIT_DATA, carry the payload byte across. The 64-bit managed timestamp is stored natively as
 * two 32-bit halves, ts_upper and ts, joined on the way in and split on the way out.
 */
using System;

namespace brabevex.I2cApi.DotNet
{
	class ConvertMessage
	{
		/// <summary>
		/// Both arguments are written or read without checks, so unmanaged_msg must point to a
		/// valid message and managed_msg must not be null.
		/// </summary>
		public static unsafe void ToManaged(brabevex.I2cApi.Cpp.SI2cMessage * unmanaged_msg, TracerMessage managed_msg)
		{
			// An unlisted native type falls to default and leaves managed_msg.type as it was.
			switch (unmanaged_msg->type)
			{
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_START:
					managed_msg.type = TracerMessageType.MSG_FRAME_START;
					break;
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_STOP:
					managed_msg.type = TracerMessageType.MSG_FRAME_STOP;
					break;
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_ACK:
					managed_msg.type = TracerMessageType.MSG_FRAME_ACK;
					break;
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_NACK:
					managed_msg.type = TracerMessageType.MSG_FRAME_NACK;
					break;
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_DATA:
					managed_msg.type = TracerMessageType.MSG_FRAME_DATA;
					// Only the data kinds carry a payload. For every other type managed_msg.data
					// keeps its previous value.
					managed_msg.data = unmanaged_msg->u.data;
					break;
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_BIT_START:
					managed_msg.type = TracerMessageType.MSG_BIT_START;
					break;
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_BIT_STOP:
					managed_msg.type = TracerMessageType.MSG_BIT_STOP;
					break;
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_BIT_DATA:
					managed_msg.type = TracerMessageType.MSG_BIT_DATA;
					managed_msg.data = unmanaged_msg->u.data;
					break;
				case brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_I2C_PROTOCOL_ERROR:
					managed_msg.type = TracerMessageType.MSG_I2C_PROTOCOL_ERROR;
					break;
				default:
					break;
			}
			// The cast widens the value before the shift, so the upper half lands in bits 32 to
			// 63. For example, ts_upper 1 and ts 5 give (1 << 32) | 5 = 4294967301.
			managed_msg.timestamp = (UInt64)(unmanaged_msg->timestamp.ts_upper) << 32;
			managed_msg.timestamp |= unmanaged_msg->timestamp.ts;
		}
		
		public static unsafe void ToUnmanaged(TracerMessage msg, brabevex.I2cApi.Cpp.SI2cMessage * unmanaged_msg)
		{
			// A managed type with no case here leaves unmanaged_msg->type as it was.
			switch (msg.type)
			{
				case TracerMessageType.MSG_FRAME_START:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_START;
					break;
				case TracerMessageType.MSG_FRAME_STOP:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_STOP;
					break;
				case TracerMessageType.MSG_FRAME_ACK:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_ACK;
					break;
				case TracerMessageType.MSG_FRAME_NACK:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_NACK;
					break;
				case TracerMessageType.MSG_FRAME_DATA:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_FRAME_DATA;
					// As in ToManaged, only the data kinds write u.data; for every other type the
					// native payload keeps its previous value.
					unmanaged_msg->u.data = msg.data;
					break;
				case TracerMessageType.MSG_BIT_START:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_BIT_START;
					break;
				case TracerMessageType.MSG_BIT_STOP:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_BIT_STOP;
					break;
				case TracerMessageType.MSG_BIT_DATA:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_BIT_DATA;
					unmanaged_msg->u.data = msg.data;
					break;
				case TracerMessageType.MSG_I2C_PROTOCOL_ERROR:
					unmanaged_msg->type = brabevex.I2cApi.Cpp.SI2cMessage.MessageTypes.MSG_I2C_PROTOCOL_ERROR;
					break;
				default:
					break;
			}
			// This reverses the join in ToManaged. 4294967301 >> 32 gives ts_upper 1, and the next
			// line's cast keeps only the low 32 bits, giving ts 5.
			unmanaged_msg->timestamp.ts_upper = (UInt32)(msg.timestamp >> 32);
			unmanaged_msg->timestamp.ts = (UInt32)msg.timestamp;
		}
	}
}
