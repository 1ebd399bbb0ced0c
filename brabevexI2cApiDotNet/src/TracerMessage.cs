using System;
namespace brabevex.I2cApi.DotNet
{
  /// <summary>
  /// Stellt einen einzelnen Trace-Wert mit Zeitstempel bereit
  /// </summary>
  public class TracerMessage : ICloneable 
	{
		/// <summary>
		/// Plain value fields, so Clone gives a fully independent copy.
		/// </summary>
		public TracerMessageType type;
		public byte data;
		public UInt64 timestamp;

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public virtual object Clone()
		{ 
			TracerMessage temp = new TracerMessage();
			temp.type = this.type;
			temp.data = this.data;
			temp.timestamp = this.timestamp;
			return temp;
		}
	}
}
