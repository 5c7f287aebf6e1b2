/*
 * Indicator holds the settings of one chart or grid indicator: its type, display values (colour,
 * widths, line type, threshold), a parent link and child indicators keyed by ordinal. Clone builds
 * a separate deep copy of the child tree. Copy instead overwrites an existing instance field by
 * field, and CopyChildIndicators merges children by ordinal, reusing destination objects where it
 * can. CopyFrom loads from a DataRow through the base class, then sets isValid from a hash check.
 * The static and switch helpers map an EIndicatorType to fixed answers.
 */
namespace VPModel
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.Linq;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	using GaldaZa;
	using Utility;

	[DataContract]
	public class Indicator : UserDataEntity
	{
		private string name;
		private string abbreviation;
		private string heading;
		private Indicator parentIndicator;
		/// <summary>
		/// Stored hash that CopyFrom compares against a value computed from Id, Ordinal and
		/// GroupType.
		/// </summary>
		private UInt64 hash;
		/// <summary>
		/// Set by CopyFrom from the hash comparison; Copy and the setter can also overwrite it.
		/// </summary>
		private bool isValid;
		private EIndicatorUnit indicatorUnit;
		private Guid parentIndicatorId;
		private EIndicatorGroupType groupType;
		private int ordinal;
		private double threshold;
		private int columnWidth;
		private int lineWidth;
		private int color;
		private LineType lineType;
		private EIndicatorType indicatorType = EIndicatorType.CandleUp;
		/// <summary>
		/// Children keyed by their own ordinal, so two children with the same ordinal cannot both
		/// be stored.
		/// </summary>
		private SortedList<int, Indicator> childIndicators = new SortedList<int, Indicator>();
		private string formula = string.Empty;
		/// <summary>
		/// Starts true, and CopyFrom sets it back to true on every load.
		/// </summary>
		private bool isAllowed = true;
	
		public Indicator()
		{
		}
    	
		public override Entity New()
		{
			return new Indicator();
		}

        public EIndicatorType IndicatorType
        {
            get { return this.indicatorType; }
            set { this.indicatorType = value; }
        }
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public string Abbreviation
        {
            get { return this.abbreviation; }
            set { this.abbreviation = value; }
        }
        public string Formula
        {
            get { return this.formula; }
            set { this.formula = value; }
        }
        public int Color
        {
            get { return this.color; }
            set { this.color = value; }
        }
        public int LineWidth
        {
            get { return this.lineWidth; }
            set { this.lineWidth = value; }
        }
        public int ColumnWidth
        {
            get { return this.columnWidth; }
            set { this.columnWidth = value; }
        }
        public double Threshold
        {
            get { return this.threshold; }
            set { this.threshold = value; }
        }
        public int Ordinal
        {
            get { return this.ordinal; }
            set { this.ordinal = value; }
        }
        public EIndicatorGroupType GroupType
        {
            get { return this.groupType; }
            set { this.groupType = value; }
        }
        public Guid ParentIndicatorId
        {
            get { return this.parentIndicatorId; }
            set { this.parentIndicatorId = value; }
        }
        public EIndicatorUnit IndicatorUnit
        {
            get { return this.indicatorUnit; }
            set { this.indicatorUnit = value; }
        }
        public LineType LineType
        {
            get { return this.lineType; }
            set { this.lineType = value; }
        }
        public bool IsValid
        {
            get { return this.isValid; }
            set { this.isValid = value; }
        }
        public UInt64 Hash
        {
            get { return this.hash; }
            set { this.hash = value; }
        }
        public string Heading
        {
            get { return this.heading; }
            set { this.heading = value; }
        }
        public Indicator ParentIndicator
        {
            get { return this.parentIndicator; }
            set { this.parentIndicator = value; }
        }
        public SortedList<int, Indicator> ChildIndicators
        {
            get { return this.childIndicators; }
            set { this.childIndicators = value; }
        }
		/// <summary>
		/// Asks the static TypeUsesVolume check about this instance's current IndicatorType.
		/// </summary>
		public bool UsesVolume
		{
			get { return TypeUsesVolume(IndicatorType); }
		}
		public bool IsAllowed
		{
			get { return isAllowed; }
			set { isAllowed = value; }
		}

		// The chart tab draws a yes/no indicator's label apart; no indicator here is one
		public EIndicatorValueType ValueType { get; set; }

		// The grid shows the indicator's numbers grouped with spaces (FormGrid); no indicator asks for it
		public bool UsesSpaceGroupSeparator
		{
			get { return false; }
		}
		/// <summary>
		/// Returns true only for the volume-based types listed, including plain Volume; every other
		/// type gives false.
		/// </summary>
		public static bool TypeUsesVolume(EIndicatorType type)
		{
			return type == EIndicatorType.AccumulationDistribution
			    || type == EIndicatorType.AccumulationDistributionMidLine
			    || type == EIndicatorType.ChaikinAD
			    || type == EIndicatorType.ChaikinADZeroLine
				|| type == EIndicatorType.ChaikinMoneyFlow
				|| type == EIndicatorType.ChaikinMoneyFlowMidLine
				|| type == EIndicatorType.EaseOfMovement
				|| type == EIndicatorType.EaseOfMovementMidLine
				|| type == EIndicatorType.EaseOfMovementTrigger
				|| type == EIndicatorType.MarketFacilitationIndex
				|| type == EIndicatorType.MarketFacilitationIndexZeroLine
				|| type == EIndicatorType.MoneyFlowIndex
				|| type == EIndicatorType.MoneyFlowOverbought
				|| type == EIndicatorType.MoneyFlowOversold
				|| type == EIndicatorType.NegativeVolumeIndex
				|| type == EIndicatorType.NegativeVolumeIndexTrigger
				|| type == EIndicatorType.OnBalanceVolume
				|| type == EIndicatorType.OnBalanceVolumeMidLine
				|| type == EIndicatorType.TradeVolumeIndex
				|| type == EIndicatorType.PriceVolumeTrend
				|| type == EIndicatorType.PositiveVolumeIndex
				|| type == EIndicatorType.PositiveVolumeIndexTrigger
				|| type == EIndicatorType.VolumeOscillator
				|| type == EIndicatorType.VolumeOscillatorMidLine
				|| type == EIndicatorType.WilliamsAD
				|| type == EIndicatorType.WilliamsADMidLine
				|| type == EIndicatorType.Volume;
		}
		/// <summary>
		/// Returns false for the listed types and true for all others, including the default
		/// CandleUp.
		/// </summary>
		public bool HasCarat()
		{
			switch (indicatorType)
			{
				case EIndicatorType.Volume:
				case EIndicatorType.OpenInterest:
				case EIndicatorType.PIndex:
				case EIndicatorType.RSI:
				case EIndicatorType.PredictedRSIOverbought:
				case EIndicatorType.PredictedRSIOversold:
				case EIndicatorType.TSI:
				case EIndicatorType.TSITrigger:
				case EIndicatorType.TSIThreshold1:
				case EIndicatorType.TSIThreshold2:
				case EIndicatorType.PDMI:
					return false;
				default:
					return true;
			}
		}
		public Indicator Clone()
		{
			// MemberwiseClone is shallow, so the copy would share the child list with the
			// original; that list is replaced below. The root copy keeps the original's
			// parentIndicator reference.
			Indicator indicator = MemberwiseClone() as Indicator;

			// A fresh list, sized to the source, so that adding to the clone's children never
			// changes the original's.
			indicator.childIndicators = new SortedList<int, Indicator>(childIndicators.Count);
			foreach (Indicator childIndicator in childIndicators.Values)
			{
				// Recursion copies the whole subtree, one level per call.
				Indicator clone = childIndicator.Clone();
				// Keyed by the child's ordinal field, not by its key in the source list. A
				// duplicate ordinal makes Add throw.
				indicator.childIndicators.Add(childIndicator.ordinal, clone);
				// Points each cloned child at the new parent, so the cloned tree holds no links
				// back into the original.
				clone.parentIndicator = indicator;
			}

			return indicator;
		}
		public static void Copy(Indicator source, Indicator dest)
		{
			// The id is copied too, so dest takes on source's identity. parentIndicator is not
			// copied, so dest keeps its own parent.
			dest.id = source.id;
			dest.indicatorType = source.indicatorType;
			dest.name = source.name;
			dest.abbreviation = source.abbreviation;
			dest.formula = source.formula;
			dest.color = source.color;
			dest.lineWidth = source.lineWidth;
			dest.columnWidth = source.columnWidth;
			dest.threshold = source.threshold;
			dest.ordinal = source.ordinal;
			dest.groupType = source.groupType;
			dest.parentIndicatorId = source.parentIndicatorId;
			dest.indicatorUnit = source.indicatorUnit;
			dest.lineType = source.lineType;
			dest.hash = source.hash;
			dest.isValid = source.isValid;
			dest.heading = source.heading;
			dest.isAllowed = source.isAllowed;

			// Children are merged into dest's existing list rather than replaced by source's list
			// object.
			CopyChildIndicators(source.childIndicators, dest.childIndicators);
		}
		public override void CopyFrom(DataRow dataRow)
		{
			base.CopyFrom(dataRow);
			// Must run after base.CopyFrom has filled Id, Ordinal and GroupType. The hash input is
			// their strings joined, e.g. the Guid text followed by "3" for Ordinal 3, then the
			// GroupType name.
			isValid = (Hash == Crypt.Hash(Id.ToString() + Ordinal.ToString() + GroupType.ToString()));
			isAllowed = true;
		}
		public static void CopyChildIndicators(SortedList<int, Indicator> source, SortedList<int, Indicator> dest)
		{
			// Snapshot of dest's current children, taken before Clear, so matching objects can be
			// reused below.
			SortedList<int, Indicator> oldIndicators = new SortedList<int, Indicator>(dest);
			dest.Clear();

			foreach (Indicator sourceIndicator in source.Values)
			{
				Indicator destIndicator;
				// Matches by ordinal. If there is no entry, or the entry is null, the source
				// object itself goes into dest, so both trees then share that child.
				if (!oldIndicators.TryGetValue(sourceIndicator.ordinal, out destIndicator) || destIndicator == null)
				{
					dest.Add(sourceIndicator.ordinal, sourceIndicator);
					continue;
				}
				// Updates the existing dest child in place and recursively merges its own
				// children. Old children whose ordinal is absent from source are dropped.
				Copy(sourceIndicator, destIndicator);
				// After Copy, destIndicator.ordinal equals the source ordinal, so the key matches
				// the one looked up above.
				dest.Add(destIndicator.ordinal, destIndicator);
			}
		}
		/// <summary>
		/// Returns a fixed signed number per type, e.g. 9 for TrendM and -8 for PTrend9. Any type
		/// not listed, including CandleUp, returns 0.
		/// </summary>
		public int ViewablePriorPeriodsRequired()
		{
			switch (indicatorType)
			{
				case EIndicatorType.TrendS:
					return 4;
				case EIndicatorType.TrendM:
					return 9;
				case EIndicatorType.TrendL:
					return 14;
				case EIndicatorType.PTrendS:
					return -2;
				case EIndicatorType.PTrendM:
					return -4;
				case EIndicatorType.PTrendL:
					return -6;
				case EIndicatorType.PTrend4:
					return -3;
				case EIndicatorType.PTrend9:
					return -8;
				case EIndicatorType.PTrend18:
					return -18;
				default:
					return 0;
			}
		}
	}
}
