/*
 * Holds one price bar's stored values (Key, Duration, open/high/low/close, volume, open interest)
 * together with optional predicted values (PHigh, PLow, PTypical and others) and derives further
 * figures from both on demand. Times are not stored: StartTime and EndTime are computed from Key
 * and Duration on each read. Reads by BarField go through GetValue (actual) or GetPValue
 * (predicted), and writes go through SetBarField. The SetBarFloatField overloads turn null or
 * DBNull into NaN before writing. Sanitize repairs a predicted range whose high lies below its
 * low, and PClose is always derived from PTypical, PHigh and PLow.
 */
using System;
using Shared;
using Utility.Helpers;

namespace DataModel
{
	/// <summary>
	///  Pattern Analyzer Bar 
	/// </summary>
	public class PBar : IBar, IEquatable<IBar>, IPredictiveBar
	{
		
		#region Constructors
		
		/// <summary>
		/// Runs Initialize, so a new bar starts with NaN prices and predictions rather than zeros
		/// or nulls.
		/// </summary>
		public PBar()
		{
			Initialize();
		}

		/// <summary>
		/// Initialize is not run here, so any field the copy does not set keeps its type default
		/// (0, null) rather than NaN.
		/// </summary>
		public PBar(IBar bar)
		{
			Copy(bar);
		}
		#endregion 

		#region Methods

		/// <summary>
		/// Factory for an empty bar with the NaN defaults from Initialize.
		/// </summary>
		public IBar New()
		{
			return new PBar();
		}

		/// <summary>
		/// Mark is set by none of Copy, InitFields or Initialize, so it stays None unless assigned
		/// directly.
		/// </summary>
		public enum RangeMark:byte
		{
			None =0,
			Start=1,
			End=2
		}

		#endregion

		#region Properties
		/// <summary>
		/// Bar Key
		/// </summary>
		public Int32 Key { get; set; }


		#region IBar Members

		/// <summary>
		/// SymbolId
		/// </summary>
		public int SymbolId { get; set; }

		/// <summary>
		/// StartTime
		/// </summary>
		public DateTime StartTime
		{
			// Key is the stored form of the start time; the date is recomputed on every read.
			get { return Entity.ConvertKeyToDate(Key); }
		    set
			{
				// Key is written only when the converted value differs from the current one.
				int key = Entity.ConvertDateToKey(value); 
				if (!key.Equals(Key))
					Key = key;
			}
		}

		/// <summary>
		/// Calculated EndTime
		/// </summary>
		public DateTime EndTime
		{
			// Recomputed from Duration and StartTime on every read, so changing either changes
			// EndTime.
			get { return BarHelper.GetEndTime(Duration, StartTime); }
		}

		/// <summary>
		/// Duration
		/// </summary>
		public BarDuration Duration { get; set; }

		/// <summary>
		/// Open Bid
		/// </summary>
		public float Open { get; set; }

	    /// <summary>
	    /// This alias and the other *Price properties read and write the same storage as Open,
	    /// High, Low and Close.
	    /// </summary>
	    public float OpenPrice
	    {
	        get { return Open; }
            set { Open = value; }
	    }

		/// <summary>
		/// High Bid
		/// </summary>
		public float High { get; set; }

	    public float HighPrice
	    {
	        get { return High; }
            set { High = value; }
	    }

		/// <summary>
		/// Low Bid
		/// </summary>
		public float Low { get; set; }

	    public float LowPrice
	    {
	        get { return Low; }
            set { Low = value; }
	    }

		/// <summary>
		/// Close Bid
		/// </summary>
		public float Close { get; set; }

	    public float ClosePrice
	    {
	        get { return Close; }
            set { Close = value; }
	    }

		/// <summary>
		/// Volume
		/// </summary>
		public float Volume { get; set; }

		/// <summary>
		/// Open Interest
		/// </summary>
		public float OpenInterest { get; set; }

	    /// <summary>
		/// Indexer
		/// </summary>
		public float this[BarField value]
		{
			// Read-only; fields GetValue does not handle throw ArgumentException.
			get { return GetValue(value); }
		}

		/// <summary>
		/// Number of barActions minus the large spikes removed
		/// </summary>
		public Int32 AggregateCount { get; set; }
		#endregion
		
		#region IPredictiveBar

        public float Typical
        {
            // Example: High 12, Low 8, Close 10 gives (12 + 8 + 10) / 3 = 10.
            get { return (High + Low + Close) / 3F; }
        }

        public RangeMark Mark { get; set; }

		/// <summary>
		/// calculated by algo
		/// </summary>
		public float? PHigh{ get; set; }

		/// <summary>
		/// calculated by algo
		/// </summary>
		public float? PLow { get; set; }

		/// <summary>
		/// calculated by algo
		/// </summary>
		public float? PTypical { get; set; }

		/// <summary>
		/// calculated by algo  0-10
		/// </summary>
		public float? PStrength { get; set; }

		/// <summary>
		/// calculated by algo
		/// </summary>
		public float? PTypical2{ get; set; }

		/// <summary>
		/// calculated by algo
		/// </summary>
		public float? PTypical3 { get; set; }

		/// <summary>
		/// calculated by algo
		/// </summary>
		public float? PRelativeStrength { get; set; }

		/// <summary>
		/// calculated by algo
		/// </summary>
		public float? PClose{get { return GetPClose(); } set{}}

		#endregion 

		#endregion

		#region Methods

		/// <summary>
		/// Bars are equal when Key and Duration match; SymbolId and prices are not compared.
		/// </summary>
		public bool Equals(IBar bar)
		{
			return bar.Key == Key && bar.Duration == Duration;
		}

		/// <summary>
		/// Does nothing for arguments that are not PBar. InitFields zeroes AggregateCount, so it is
		/// restored afterwards. PClose needs no copy because it is derived.
		/// </summary>
		public void Copy(IPredictiveBar bar)
		{
			PBar pb = bar as PBar;
			if (pb == null) return;
			InitFields(pb.SymbolId, pb.Key, pb.Duration, pb.Open, pb.High, pb.Low, pb.Close, pb.Volume, pb.OpenInterest);
			AggregateCount = pb.AggregateCount;
			PHigh = pb.PHigh;
			PLow = pb.PLow;
			PStrength = pb.PStrength;
			PTypical = pb.PTypical;
			PTypical2 = pb.PTypical2;
			PTypical3 = pb.PTypical3;
			PRelativeStrength = pb.PRelativeStrength;
		}

		public bool IsSameData(IBar bar)
		{
			// Float equality is false for NaN, so two bars still holding Initialize's NaN defaults
			// never compare as the same data.
			return Open == bar.Open &&
					High == bar.High &&
					 Low == bar.Low &&
					  Close == bar.Close &&
					  Volume == bar.Volume &&
					  OpenInterest == bar.OpenInterest;
		}

		public void SetBarField(BarField barField, float value)
		{
			// Only stored fields can be written; derived ones (Typical, Height, BarAction, PClose)
			// fall to default and throw.
			switch (barField)
			{
				case BarField.Open:
					Open = value;
					break;
				case BarField.High:
					High = value;
					break;
				case BarField.Low:
					Low = value;
					break;
				case BarField.Close:
					Close = value;
					break;
				case BarField.Volume:
					Volume = value;
					break;
				case BarField.OpenInterest:
					OpenInterest = value;
					break;
				case BarField.PHigh:
					PHigh = value;
					break;
				case BarField.PLow:
					PLow = value;
					break;
				case BarField.PTypical:
					PTypical = value;
					break;
				case BarField.PStrength:
					PStrength = value;
					break;
				case BarField.PTypical2:
					PTypical2 = value;
					break;
				case BarField.PTypical3:
					PTypical3 = value;
					break;
				case BarField.PRelativeStrength:
					PRelativeStrength = value;
					break;
				default:
					throw new ArgumentException("barField");
			}
		}

		/// <summary>
		/// Resets AggregateCount to 0 and leaves every predicted field as it was.
		/// </summary>
		public void InitFields(int symbolId, int key, BarDuration duration, float open, float high, float low, float close, float vol, float oi)
		{
			SymbolId = symbolId;
			Key = key;
			Duration = duration;
			Open = open;
			High = high;
			Low = low;
			Close = close;
			Volume = vol;
			OpenInterest = oi;
			AggregateCount = 0;
		}

		public float GetPredictedValue(BarField barField)
		{
			return GetPValue(barField);
		}
		public override string ToString()
		{
			// base.ToString() gives the type name, followed by the start date decoded from Key.
			return StringHelper.FormatWith("{0} ({1})", base.ToString(), Entity.ConvertKeyToDate(Key)); 
		}
		/// <summary>
		/// NaN marks "no data". Predicted fields get NaN rather than null, so GetPClose passes its
		/// null check and returns NaN.
		/// </summary>
		protected void Initialize()
		{
			Key = 0;
			SymbolId = 0;
			Open = float.NaN;
			High = float.NaN;
			Low = float.NaN;
			Close = float.NaN;
			OpenInterest = float.NaN;
			Volume = float.NaN;
			Duration = BarDuration.OneDay;

			PHigh = float.NaN;
			PLow = float.NaN;
			PStrength = float.NaN;
			PTypical = float.NaN;
			PTypical2 = float.NaN;
			PTypical3 = float.NaN;
			PRelativeStrength = float.NaN;
		}

		/// <summary>
		/// Returns A BarField
		/// </summary>
		private float GetValue(BarField barField)
		{
			switch (barField)
			{
				case BarField.Open:
					return this.Open;
				case BarField.High:
					return this.High;
				case BarField.Low:
					return this.Low;
				case BarField.Close:
					return this.Close;
				case BarField.Volume:
					return this.Volume;
				case BarField.OpenInterest:
					return this.OpenInterest;
				case BarField.Typical:
					return this.Typical;
				case BarField.Typical2:
					// Midpoint of the range: High 12, Low 8 gives 10.
					return (this.High + this.Low) / 2.0f;
				case BarField.Typical3:
					return (this.Open + this.Close) / 2.0f;
				case BarField.Height:
					return this.High - this.Low;
				case BarField.BarAction:
					// Positive for a bar that closed above its open, negative below.
					return this.Close - this.Open;
				case BarField.PHigh:
					// A null prediction reads as 0 here, not NaN.
					return this.PHigh.GetValueOrDefault();
				case BarField.PLow:
					return this.PLow.GetValueOrDefault();
				case BarField.PClose:
					return this.PClose.GetValueOrDefault();
				case BarField.PTypical:
					return this.PTypical.GetValueOrDefault();
				case BarField.PStrength:
					return this.PStrength.GetValueOrDefault();
				case BarField.PTypical2:
					return this.PTypical2.GetValueOrDefault();
				case BarField.PTypical3:
					return this.PTypical3.GetValueOrDefault();
				case BarField.PRelativeStrength:
					return this.PRelativeStrength.GetValueOrDefault();
				default:
					throw new ArgumentException(barField.ToString());
			}
		}

		public void SetBarFloatField(BarField barField, float? value)
		{
			SetBarField(barField, value.GetValueOrDefault(float.NaN));
		}

		public void SetBarFloatField(BarField barField, object value)
		{
			// A non-null value must be a boxed double; the unboxing cast throws
			// InvalidCastException for any other boxed type.
			SetBarField(barField, (value is DBNull || value == null) ? float.NaN : (float) (double) value);
		}

		public void Sanitize()
		{
			// Lifted comparisons with null are false, so nothing changes unless both values exist.
			// Example: PHigh 9, PLow 11, PTypical 12 gives PHigh = 24 - 11 = 13. With PTypical 8
			// instead, the next branch sets PLow = 16 - 9 = 7. With PTypical 10, both collapse to
			// 10.
			if (PHigh < PLow && PHigh != null && PLow != null) // this can happen if PHigh & PLow both calculated with scaled values and at least one of them has been put thru the filter
			{
				if (PTypical >= PLow && PTypical != null && PLow != null)
				{
					PHigh = 2*PTypical - PLow; //keep PTypical, otherwise ignored later
				}
				else if (PTypical <= PHigh && PTypical != null && PHigh != null)
				{
					PLow = 2*PTypical - PHigh;
				}
				else
				{
					PHigh = PTypical;
					PLow = PTypical;
				}
			}
		}

		/// <summary>
		/// Maps actual fields to their predicted counterparts. Unlike GetValue, it returns NaN for
		/// unmapped fields instead of throwing.
		/// </summary>
		private float GetPValue(BarField barField)
		{
			switch (barField)
			{
				case BarField.High:
					return PHigh.GetValueOrDefault();
				case BarField.Low:
					return PLow.GetValueOrDefault();
				case BarField.Close:
					return PClose.GetValueOrDefault();
				case BarField.Typical:
					return PTypical.GetValueOrDefault();
				case BarField.Typical2:
					return (PHigh.GetValueOrDefault() + PLow.GetValueOrDefault()) / 2.0f;
				case BarField.Height:
					return PHigh.GetValueOrDefault() - PLow.GetValueOrDefault();
				default:
					return float.NaN;
			}
		}		

		private float? GetPClose()
		{
			if (PTypical == null || PHigh == null || PLow == null)
				return default(float?);

			// Inverts Typical = (H + L + C) / 3 and clamps into [PLow, PHigh]. PTypical 10, PHigh
			// 12, PLow 9 gives 30 - 21 = 9. PTypical 11.5 gives 13.5, which is clamped to 12.
			var estClose = 3 * PTypical.Value - PHigh.Value - PLow.Value;
			if (estClose > PHigh.Value)
				return PHigh.Value;
			if (estClose < PLow.Value)
				return PLow.Value;

			return estClose;

		}

		#endregion
	}
}
