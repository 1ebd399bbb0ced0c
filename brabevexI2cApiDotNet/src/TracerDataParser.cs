/*
 * Parse takes a message list and an index and returns a null ParsedTraceData.
 */
namespace brabevex.I2cApi.DotNet
{
    class TracerDataParser
    {
        private static ParsedTraceData Parse(TracerMessageList msgs, int index)
        {
            ParsedTraceData data = null;

            return data;
        }
    }
}
