using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Thrown for an index outside a TracerMessageList, or a size limit below 1.
	/// </summary>
	public class ExceptionTracerMessageListOutOfRange : Exception
	{
	}
}
