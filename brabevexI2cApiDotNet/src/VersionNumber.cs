using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Clone copies the three byte parts into a new object.
	/// </summary>
	public class VersionNumber : ICloneable
	{
		public byte major;
		public byte minor;
		public byte build;

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public virtual object Clone()
		{
			VersionNumber version_number = new VersionNumber();
			version_number.major = this.major;
			version_number.minor = this.minor;
			version_number.build = this.build;
			return version_number;
		}
	}
}
