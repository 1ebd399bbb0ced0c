using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Type and serial number of a board, and the software licences it reports once open.
	/// </summary>
	public class HardwareInfo
	{
		public BoardType board_type;
		public UInt16 serial_number;
		public SoftwareLicenses software_licenses;

		public HardwareInfo()
		{
			software_licenses = new SoftwareLicenses();
		}
	}
}
