using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Has only an empty constructor and no members.
	/// </summary>
	class Convert
	{
		/// <summary>
		/// Construtor
		/// </summary>
		public Convert()
		{
		}
	}
}
