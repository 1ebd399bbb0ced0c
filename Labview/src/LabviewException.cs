using System;

/// <summary>
/// Thrown by Labview, for example when the opened board has no LabVIEW licence.
/// </summary>
public class LabviewException : Exception
{
	public LabviewException(string message) : base(message)
	{
	}
}
