/*
 * Exposes a board's native ADC through a raw CAdc pointer. Each setting property reads or writes a
 * field of that native struct directly, so changes take effect with no copy. A capture runs as
 * Start, then polling SamplingCompleted, then TransferData into an AdcData, then polling
 * TransmissionCompleted before the sample lists are read.
 */
using System;

namespace brabevex.I2cApi.DotNet
{
	/// <summary>
	/// ADC-Schnittstelle: captures the SCL and SDA lines of the board.
	/// </summary>
	public class Adc
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="adc">Zeiger auf CAdc-Objekt</param>
		public unsafe Adc(brabevex.I2cApi.Cpp.CAdc* adc)
		{
			this.m_adc = adc;
		}

		/// <summary>
		/// Abtastrate in Hz
		/// </summary>
		public unsafe int SamplingRate
		{
			get { return this.m_adc->sampling_rate; }
			set { this.m_adc->sampling_rate = value; }
		}

		/// <summary>
		/// Anzahl der Abtastwerte vor dem Trigger
		/// </summary>
		public unsafe int PreTrigger
		{
			get { return this.m_adc->pretrigger; }
			set { this.m_adc->pretrigger = value; }
		}

		public unsafe bool UseStartAsTrigger
		{
			get { return this.m_adc->use_start_as_trigger; }
			set { this.m_adc->use_start_as_trigger = value; }
		}

		public unsafe bool UseStopAsTrigger
		{
			get { return this.m_adc->use_stop_as_trigger; }
			set { this.m_adc->use_stop_as_trigger = value; }
		}

		public unsafe bool UseAckAsTrigger
		{
			get { return this.m_adc->use_ack_as_trigger; }
			set { this.m_adc->use_ack_as_trigger = value; }
		}

		public unsafe bool UseNackAsTrigger
		{
			get { return this.m_adc->use_nack_as_trigger; }
			set { this.m_adc->use_nack_as_trigger = value; }
		}

		public unsafe bool UseErrorAsTrigger
		{
			get { return this.m_adc->use_error_as_trigger; }
			set { this.m_adc->use_error_as_trigger = value; }
		}

		public unsafe bool UseTestpin1AsTrigger
		{
			get { return this.m_adc->use_testpin1_as_trigger; }
			set { this.m_adc->use_testpin1_as_trigger = value; }
		}

		public unsafe bool UseTestpin2AsTrigger
		{
			get { return this.m_adc->use_testpin2_as_trigger; }
			set { this.m_adc->use_testpin2_as_trigger = value; }
		}

		/// <summary>
		/// Startet die Abtastung
		/// </summary>
		public unsafe void Start()
		{
			this.m_adc->start();
		}

		public unsafe bool SamplingCompleted
		{
			get { return this.m_adc->sampling_completed(); }
		}

		/// <summary>
		/// Überträgt die Abtastwerte in adc_data, through the native containers of its lists.
		/// </summary>
		public unsafe void TransferData(AdcData adc_data)
		{
			UInt64 timestamp_start, timestamp_stop;
			byte data_max;
			// The native call fills both lists' containers in place and returns the timestamps and
			// peak value through the locals' addresses.
			this.m_adc->transfer((std.vector*)adc_data.data_scl.StlContainer, (std.vector*)adc_data.data_sda.StlContainer, &timestamp_start, &timestamp_stop, &data_max);
			adc_data.timestamp_start = timestamp_start;
			adc_data.timestamp_stop = timestamp_stop;
			adc_data.data_max = data_max;
			// Rate and pretrigger are read back from the native struct at transfer time, so a
			// setting changed after Start is what gets recorded; the casts narrow them to the
			// AdcData field types.
			adc_data.sampling_rate = (UInt32)this.m_adc->sampling_rate;
			adc_data.pretrigger = (UInt16)this.m_adc->pretrigger;
		}

		public unsafe bool TransmissionCompleted
		{
			get { return this.m_adc->transmission_completed(); }
		}

		/// <summary>
		/// Every member dereferences this pointer, and nothing here frees it, so it must stay valid
		/// while the Adc is in use.
		/// </summary>
		private unsafe brabevex.I2cApi.Cpp.CAdc* m_adc;
	}
}
