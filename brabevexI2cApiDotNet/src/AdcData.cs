/*
 * Holds one ADC capture: start and stop timestamps, separate SCL and SDA sample byte lists,
 * data_max, the sampling rate and the pretrigger count. Clone returns an independent copy.
 */
using System;

namespace brabevex.I2cApi.DotNet
{
	public class AdcData : ICloneable 
	{
		public UInt64 timestamp_start;
		public UInt64 timestamp_stop;
		public ArrayListByte data_scl;
		public ArrayListByte data_sda;
		public byte data_max;
		public UInt32 sampling_rate;
		public UInt16 pretrigger;

		public AdcData()
		{
			// Both lists are created here, so neither is null after construction.
			data_scl = new ArrayListByte();
			data_sda = new ArrayListByte();
		}

		/// <summary>
		/// Implements support for this method to provide a memberwise shallow copy of an object. 
		/// </summary>
		public virtual object Clone()
		{ 
			AdcData adc_data = new AdcData();
			adc_data.timestamp_start = this.timestamp_start;
			adc_data.timestamp_stop = this.timestamp_stop;
			// ArrayListByte.Clone copies the bytes into a new native buffer, so adding samples to
			// the copy leaves this capture unchanged.
			adc_data.data_scl = (ArrayListByte)this.data_scl.Clone();
			adc_data.data_sda = (ArrayListByte)this.data_sda.Clone();
			adc_data.data_max = this.data_max;
			adc_data.sampling_rate = this.sampling_rate;
			adc_data.pretrigger = this.pretrigger;
			return adc_data;
		}
	}
}
