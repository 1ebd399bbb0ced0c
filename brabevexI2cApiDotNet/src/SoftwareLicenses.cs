using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Clone copies both flags, so the copy stands alone.
	/// </summary>
	public class SoftwareLicenses : ICloneable
	{
		public bool labview;
		public bool flasher;

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public virtual object Clone()
		{ 
			SoftwareLicenses software_licenses = new SoftwareLicenses();
			software_licenses.labview = this.labview;
			software_licenses.flasher = this.flasher;
			return software_licenses;
		}
	}
}
