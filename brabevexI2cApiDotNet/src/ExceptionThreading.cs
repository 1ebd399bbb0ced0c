using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Thrown when a Board is used from a thread other than the one that created it.
	/// </summary>
	public class ExceptionThreading : Exception
	{
	}
}
