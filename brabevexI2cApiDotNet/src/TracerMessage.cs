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
			TracerMessage tracer_message = new TracerMessage();
			tracer_message.type = this.type;
			tracer_message.data = this.data;
			tracer_message.timestamp = this.timestamp;
			return tracer_message;
		}
	}
}
