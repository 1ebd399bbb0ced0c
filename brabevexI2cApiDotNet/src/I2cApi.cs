/*
 * Defines public enums whose members take their numeric values from the native I2C API's board
 * classes, trace modes and message types, so a managed value cast to int equals the native one.
 * BoardType names boards, TraceMode picks bit or frame tracing, and TracerMessageType splits
 * messages into shared, bit-mode and frame-mode kinds.
 */
using Microsoft.Win32.SafeHandles;

using _t = brabevex.I2cApi.Cpp._t;
using Classes = brabevex.I2cApi.Cpp.Classes;
using Module = brabevex.I2cApi.Cpp.Module;

namespace brabevex.I2cApi.DotNet
{
    // enums
    public enum BoardType
    {
        DUMMY = (int)Classes.DUMMY,
        CONNII_MM = (int)Classes.CONNII_MM,
        CONNII = (int)Classes.CONNII,
        TRACII_XL = (int)Classes.TRACII_XL,
        TRACII_400 = (int)Classes.TRACII_400,
        TRACII_100 = (int)Classes.TRACII_100
    }

    public enum TraceMode
    {
        MODE_BIT = (int)_t.Mode.MODE_BIT,
        MODE_FRAME = (int)_t.Mode.MODE_FRAME
    }

    public enum TracerMessageType : int
    {   
        MSG_DATA_LOST           = (int)_t.MessageType.DATA_LOST,
        MSG_I2C_PROTOCOL_ERROR  = (int)_t.MessageType.I2C_PROTOCOL_ERROR,

        // bit mode
        MSG_BIT_DATA    = (int)_t.MessageType.BIT_DATA,
        /// <summary>
        /// Bit-mode stop and start map to the native bus events, not to the frame types below.
        /// </summary>
        MSG_BIT_STOP    = (int)_t.MessageType.BUS_STOP,
        MSG_BIT_START   = (int)_t.MessageType.BUS_START,

        // frame mode
        MSG_FRAME_DATA  = (int)_t.MessageType.DATA_FRAME,
        MSG_FRAME_NACK  = (int)_t.MessageType.NO_ACK_FRAME,
        MSG_FRAME_ACK   = (int)_t.MessageType.ACK_FRAME,
        MSG_FRAME_STOP  = (int)_t.MessageType.STOP_FRAME,
        MSG_FRAME_START = (int)_t.MessageType.START_FRAME
    }
}
