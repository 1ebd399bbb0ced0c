namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// Verwaltet den Tracer einer Karte. It has no members yet: nothing calls one.
	/// </summary>
	public class Tracer
	{
	}
}
