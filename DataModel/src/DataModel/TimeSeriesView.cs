/*
 * Stores the settings of a single-market time-series view: a data span, an optional custom date
 * range, the range mode, look-forward and sort values, and a list of indicators. All of these live
 * in a MyData struct. XML reading fills the struct, XML writing saves it, and the base class's
 * backup, restore and validation hooks work on it. Dates travel through XML as integer keys
 * converted by Entity. CopyTo pushes these settings into another TimeSeriesView inside a
 * BeginConstructing/EndConstructing pair and rebuilds its indicators, items and parameters as new
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Xml.Linq;

using Shared;
using Utility.Helpers;

namespace DataModel
{
	[Serializable]
	public class TimeSeriesView : SingleMarketView, ITimeSeriesView, IPredictiveView, ICloneableView
	{
		#region Constructors

		public TimeSeriesView() 
		{
		}

		#endregion

		#region Serialization Methods

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element);

			// Each date is stored as an integer key; a missing element is read as key 0 before
			// conversion.
			current.DataBegin = Entity.ConvertKeyToDate(element.GetIntValue("DataBegin", 0));
			current.DataEnd = Entity.ConvertKeyToDate(element.GetIntValue("DataEnd", 0));
			current.CustomDateFrom = Entity.ConvertKeyToDate(element.GetIntValue("CustomDateFrom", 0));
			current.CustomDateTo = Entity.ConvertKeyToDate(element.GetIntValue("CustomDateTo", 0));
			current.IsCustomDateToNow = element.GetBoolValue("IsCustomDateToNow", false);
			current.Range = element.GetStringValue("Range").ParseEnum<BarRange>();

			// Indicators are appended to the existing list, so InitializeData must have created it
			// first. They are not checked for duplicates the way AddIndicator checks.
			element.ForEachItem("Indicators", "Indicator", delegate(XElement indicatorElement)
			{
				Indicator indicator = new Indicator();
				indicator.ReadXml(indicatorElement, this);
				current.Indicators.Add(indicator);
			});

			// A missing element leaves the current value unchanged, because that value is passed
			// as the default.
			current.LookForwardPeriods = element.GetIntValue("LookForwardPeriods", current.LookForwardPeriods);
			current.SortIndex = element.GetIntValue("SortIndex", current.SortIndex);
		}

		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer);

			writer.WriteElementInt("DataBegin", Entity.ConvertDateToKey(current.DataBegin));
			writer.WriteElementInt("DataEnd", Entity.ConvertDateToKey(current.DataEnd));
			writer.WriteElementInt("CustomDateFrom", Entity.ConvertDateToKey(current.CustomDateFrom));
			writer.WriteElementInt("CustomDateTo", Entity.ConvertDateToKey(current.CustomDateTo));
			// A null IsCustomDateToNow is written as false.
			writer.WriteElementBool("IsCustomDateToNow", current.IsCustomDateToNow == true);
			writer.WriteElementString("Range", current.Range.ToString());

			writer.WriteStartElement("Indicators");
			foreach (Indicator indicator in this.current.Indicators)
			{
				writer.WriteStartElement("Indicator");
				indicator.WriteXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteElementFloat("LookForwardPeriods", current.LookForwardPeriods);
			writer.WriteElementFloat("SortIndex", current.SortIndex);
		}

		#endregion

		#region Entity Overrides

		protected override void InitializeData()
		{
			base.InitializeData();

			current.DataBegin = DateTime.MinValue;
			current.DataEnd = DateTime.MinValue;
			current.CustomDateFrom = DateTime.MinValue;
			current.CustomDateTo = DateTime.MinValue;
			current.IsCustomDateToNow = false;
			current.Range = BarRange.Preset;
			current.Indicators = new List<Indicator>();
		}

		#endregion

		#region DomainModel Overrides

		/// <summary>
		/// The fields other than DataBegin, Range and Indicators are nullable, so Validate can tell
		/// an unset value from a set one. The public getters turn null into DateTime.MinValue or
		/// false.
		/// </summary>
		private struct MyData
		{
			public DateTime DataBegin;
			public System.DateTime? DataEnd;
			public System.DateTime? CustomDateFrom;
			public System.DateTime? CustomDateTo;
			public System.Boolean? IsCustomDateToNow;
			public BarRange Range;
			public List<Indicator> Indicators;
			public int? LookForwardPeriods;
			public Int32? SortIndex;
		}

		private MyData? backup;
		private MyData current;

		protected override void DoBackupInstanceData()
		{
			base.DoBackupInstanceData();

			// The struct copy covers the value fields, but the list must be copied separately;
			// otherwise the backup would share it with current. The Indicator objects themselves
			// stay shared.
			var copy = current;
			copy.Indicators = new List<Indicator>(current.Indicators);
			backup = copy;
		}

		protected override void DoClearBackupData()
		{
			base.DoClearBackupData();

			backup = null;
		}

		protected override void DoRestoreInstanceData()
		{
			base.DoRestoreInstanceData();

			// A backup must exist before this runs; otherwise backup.Value throws
			// InvalidOperationException.
			current = backup.Value;
			backup = null;
		}

		protected override void Validate()
		{
			base.Validate();

			// Under the Custom range mode, the end date and all custom-range fields must be set;
			// other modes skip these checks.
			if (current.Range == BarRange.Custom)
			{
				if (current.DataEnd == null)
					NotifyErrorsChanged("DataEnd", "Cannot be null when the Range type is Custom.");
				if (current.CustomDateFrom == null)
					NotifyErrorsChanged("CustomDateFrom", "Cannot be null when the Range type is Custom.");
				if (current.CustomDateTo == null)
					NotifyErrorsChanged("CustomDateTo", "Cannot be null when the Range type is Custom.");
				if (current.IsCustomDateToNow == null)
					NotifyErrorsChanged("IsCustomDateToNow", "Cannot be null when the Range type is Custom.");
			}

			// Every view needs at least one indicator, and each indicator is then passed to
			// ValidateCollection.
			if (current.Indicators.IsNone())
				NotifyErrorsChanged("Indicators", "Must have at least one indicator before saving this view.");

			this.ValidateCollection<Indicator>("Indicator", current.Indicators);
		}

		#endregion

		#region Public Properties

		public System.DateTime DataBegin
		{
			get { return current.DataBegin; }
			set { SetWithNotification(ref current.DataBegin, value); }
		}

		public virtual System.DateTime DataEnd
		{
			get { return current.DataEnd.GetValueOrDefault(DateTime.MinValue); }
			set { SetWithNotification(ref current.DataEnd, (System.DateTime?)value); }
		}

		public virtual System.DateTime CustomDateFrom
		{
			get { return current.CustomDateFrom.GetValueOrDefault(DateTime.MinValue); }
			set { SetWithNotification(ref current.CustomDateFrom, (System.DateTime?)value); }
		}

		public virtual System.DateTime CustomDateTo
		{
			get { return current.CustomDateTo.GetValueOrDefault(DateTime.MinValue); }
			set { SetWithNotification(ref current.CustomDateTo, (System.DateTime?)value); }
		}

		public virtual System.Boolean IsCustomDateToNow
		{
			get { return current.IsCustomDateToNow.GetValueOrDefault(); }
			set { SetWithNotification(ref current.IsCustomDateToNow, (System.Boolean?)value); }
		}

		/// <summary>
		/// Only this assembly can set this. CopyTo reads it on the source to decide whether the
		/// range, duration, look-forward and sort settings go with a copy.
		/// </summary>
		public bool IncludeRangeAndDuration { get; internal set; }

		public BarRange Range
		{
			get { return current.Range; }
			set { SetWithNotification(ref current.Range, value); }
		}
		
		public virtual Int32? LookForwardPeriods
		{
			get { return current.LookForwardPeriods; }
			set { SetWithNotification(ref current.LookForwardPeriods, value); }
		}

		public virtual Int32? SortIndex
		{
			get { return current.SortIndex; }
			set { SetWithNotification(ref current.SortIndex, value); }
		}

		#endregion

		#region ITimeSeriesView Members

		public bool AddIndicator(Indicator indicator)
		{
			// Rejects null and any indicator that the list's equality already finds. Unlike
			// ClearIndicators, it raises no property-change notifications.
			if (indicator == null || current.Indicators.Contains(indicator))
				return false;

			current.Indicators.Add(indicator);
			return true;
		}

		public bool RemoveIndicator(Indicator indicator)
		{
			return current.Indicators.Remove(indicator);
		}

		public Indicator[] GetIndicators()
		{
			return current.Indicators.ToArray();
		}

		public Indicator GetIndicator(long id)
		{
			return current.Indicators.FirstOrDefault(ind => ind.ID == id);
		}

		public bool HasIndicator(Indicator indicator)
		{
			return current.Indicators.Contains(indicator);
		}

		public bool ClearIndicators()
		{
			if (current.Indicators.IsNone()) return false;

			NotifyPropertyChanging("Indicators");
			current.Indicators.Clear();
			NotifyPropertyChanged("Indicators");
			return true;
		}

		public Indicator GetIndicatorByAbbreviation(string abbreviation)
		{
			return current.Indicators.FirstOrDefault(ind => ind.Abbreviation == abbreviation);
		}

		/// <summary>
		/// Several indicators can share an abbreviation; CopyId picks one of them, while the
		/// one-argument overload returns the first match.
		/// </summary>
		public Indicator GetIndicatorByAbbreviation(string abbreviation, string copyId)
		{
			return current.Indicators.FirstOrDefault(ind => ind.Abbreviation == abbreviation && ind.CopyId == copyId);
		}

		public Indicator GetIndicatorFromItemKey(string itemKey)
		{
			// Uses the text before the first dot: "RSI.Value" looks up "RSI", and a key with no
			// dot looks up the whole string.
			string indicatorAbbreviation = itemKey.Split('.').First();
			return GetIndicatorByAbbreviation(indicatorAbbreviation);
		}

		public IndicatorItem GetIndicatorItemFromItemKey(string itemKey)
		{
			// The key must contain at least one dot, or parts[1] throws IndexOutOfRangeException.
			// For "RSI.Value", the indicator is "RSI" and the item is "Value"; any text after a
			// second dot is ignored.
			string[] parts = itemKey.Split('.');
			string indicatorAbbreviation = parts[0];
			string itemAbbreviation = parts[1];

			Indicator indicator = GetIndicatorByAbbreviation(indicatorAbbreviation);
			if (indicator == null) return null;
			return indicator.GetIndicatorItems().FirstOrDefault(item => item.Abbreviation == itemAbbreviation);
		}

		public virtual void CopyTo(IView view)
		{
			TimeSeriesView to = view as TimeSeriesView;
			// A target that isn't a TimeSeriesView is ignored without error.
			if (to == null) return;

			// The finally block pairs EndConstructing with BeginConstructing even when a setter
			// throws.
			to.BeginConstructing();
			try
			{
				to.DataBegin = this.DataBegin;
				to.DataEnd = this.DataEnd;

				// Inside this block, only non-default source values are copied: a date other than
				// MinValue, a known Duration, a non-Preset Range, and non-null look-forward and
				// sort values. The target therefore keeps its own settings where the source has
				// none. IsCustomDateToNow is copied as is.
				if (this.IncludeRangeAndDuration)
				{
					if (this.CustomDateFrom != DateTime.MinValue)
						to.CustomDateFrom = this.CustomDateFrom;
					if (this.CustomDateTo != DateTime.MinValue)
						to.CustomDateTo = this.CustomDateTo;
					to.IsCustomDateToNow = this.IsCustomDateToNow;

					if (this.Duration != BarDuration.Unknown)
						to.Duration = this.Duration;
					if (this.Range != BarRange.Preset)
						to.Range = this.Range;
					if (this.LookForwardPeriods != null)
						to.LookForwardPeriods = this.LookForwardPeriods;
					if (this.SortIndex != null)
						to.SortIndex = this.SortIndex;
				}

				to.Flags = this.Flags;
				to.Periods = this.Periods;
				to.TemplateUpdated = this.TemplateUpdated;
				// The copy is stamped with the current time rather than the source's Updated.
				to.Updated = DateTime.Now;

				// view as TimeSeriesView is the same object as to, which is already known to be
				// non-null here.
				CloneIndicators(view as TimeSeriesView);
			}
			finally
			{
				to.EndConstructing();
			}
		}

		protected void CloneIndicators(TimeSeriesView view)
		{
			// Empties the target first, then adds a new Indicator for each entry in a snapshot
			// array of the source's indicators. The two views therefore share no Indicator
			// objects, and each copy keeps the source ID.
			view.ClearIndicators();
			foreach (Indicator indicator in GetIndicators())
			{
				Indicator newIndicator = new Indicator();
				newIndicator.BeginConstructing();
				newIndicator.ID = indicator.ID;
				newIndicator.Abbreviation = indicator.Abbreviation;
				newIndicator.CopyId = indicator.CopyId;
				newIndicator.Axis = indicator.Axis;
				newIndicator.Description = indicator.Description;
				newIndicator.Duration = indicator.Duration;
				newIndicator.Flags = indicator.Flags;
				newIndicator.Formula = indicator.Formula;
				newIndicator.GroupOrdinal = indicator.GroupOrdinal;
				newIndicator.GroupType = indicator.GroupType;
				newIndicator.LookbackPeriods = indicator.LookbackPeriods;
				newIndicator.Name = indicator.Name;
				newIndicator.Region = indicator.Region;
				newIndicator.Updated = indicator.Updated;
				// Items and parameters are cloned while the new indicator is still being
				// constructed, before it joins the view.
				CloneIndicatorItems(indicator, newIndicator);
				CloneIndicatorParameters(indicator, newIndicator);
				newIndicator.EndConstructing();
				view.AddIndicator(newIndicator);
			}
		}

		protected void CloneIndicatorItems(Indicator from, Indicator to)
		{
			// Copies every field, including ID and IndicatorId. Because the new parent indicator
			// keeps the source ID, the copied IndicatorId still matches it.
			to.ClearIndicatorItems();
			foreach (IndicatorItem item in from.GetIndicatorItems())
			{
				IndicatorItem newItem = new IndicatorItem();
				newItem.BeginConstructing();
				newItem.Abbreviation = item.Abbreviation;
				newItem.ConstantValue = item.ConstantValue;
				newItem.EditAsType = item.EditAsType;
				newItem.Flags = item.Flags;
				newItem.Format = item.Format;
				newItem.Heading = item.Heading;
				newItem.ID = item.ID;
				newItem.IndicatorId = item.IndicatorId;
				newItem.Label = item.Label;
				newItem.Name = item.Name;
				newItem.Ordinal = item.Ordinal;
				newItem.SeriesIndex = item.SeriesIndex;
				newItem.Updated = item.Updated;
				newItem.EndConstructing();
				to.AddIndicatorItem(newItem);
			}
		}

		protected void CloneIndicatorParameters(Indicator from, Indicator to)
		{
			// Follows the same pattern as the item copy: clear, then add new parameters carrying
			// the source IDs, values and min/max bounds.
			to.ClearIndicatorParameters();
			foreach (IndicatorParameter parameter in from.GetIndicatorParameters())
			{
				IndicatorParameter newParameter = new IndicatorParameter();
				newParameter.BeginConstructing();
				newParameter.ID = parameter.ID;
				newParameter.IndicatorId = parameter.IndicatorId;
				newParameter.Name = parameter.Name;
				newParameter.ParameterValue = parameter.ParameterValue;
				newParameter.ParameterMin = parameter.ParameterMin;
				newParameter.ParameterMax = parameter.ParameterMax;
				newParameter.Updated = parameter.Updated;
				newParameter.EndConstructing();
				to.AddIndicatorParameter(newParameter);
			}
		}

		#endregion ITimeSeriesView Members
	}
}
