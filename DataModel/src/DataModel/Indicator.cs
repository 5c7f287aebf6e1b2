/*
 * Persists an indicator, with its scalar settings and its item and parameter lists, in one MyData
 * struct held in current. DoReadXml fills current from XML, reading CopyId before the child
 * elements so each item and parameter can be given it; DoWriteXml emits the same element names,
 * with Formula as CDATA and each child wrapped in its own element. DoBackupInstanceData snapshots
 * current with fresh copies of both lists, and DoRestoreInstanceData puts that snapshot back and
 * clears it, so a restore needs a backup first. Validate also validates every item and parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Shared;
using Utility.Helpers;

namespace DataModel
{
	[Serializable]
	public partial class Indicator : Entity
	{
		#region Entity Support Code
		#region Reading XML

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element); //entity 
			current.GroupType = XmlHelper.GetEnumValue<IndicatorGroupType>(element, "GroupType");
			current.Region = XmlHelper.GetEnumValue<Region>(element, "Region");
			current.Axis = XmlHelper.GetEnumValue<AxisType>(element, "Axis");
			current.Name = XmlHelper.GetStringValue(element, "Name");
			current.Abbreviation = XmlHelper.GetStringValue(element, "Abbreviation");
			current.Description = XmlHelper.GetStringValue(element, "Description");
			current.Formula = XmlHelper.GetStringValue(element, "Formula");
			current.Duration = XmlHelper.GetEnumValue<BarDuration>(element, "Duration");
			current.GroupOrdinal = XmlHelper.GetIntValue(element, "GroupOrdinal", 0);
			current.Flags = XmlHelper.GetIntValue(element, "Flags", 0);
			current.LookbackPeriods = XmlHelper.GetIntValue(element, "LookbackPeriods", 0);
			current.LicenseCode = XmlHelper.GetStringValue(element, "LicenseCode");
			current.Signature = XmlHelper.GetStringValue(element, "Signature");
			// The current value is the fallback, so a missing element keeps the scale limit
			// already held instead of overwriting it.
			current.MinScaleLimit = XmlHelper.GetDoubleValue(element, "MinScaleLimit", current.MinScaleLimit);
			current.MaxScaleLimit = XmlHelper.GetDoubleValue(element, "MaxScaleLimit", current.MaxScaleLimit);
			current.Label = XmlHelper.GetStringValue(element, "Label");
			// Must come before the two loops below, which copy CopyId onto every child they read.
			current.CopyId = XmlHelper.GetStringValue(element, "CopyId");
			// Children are appended to the existing list, which is not cleared first, so the list
			// must already exist.
			XmlHelper.ForEachItem(element, "IndicatorItems", "IndicatorItem", itemElement =>
			    {
			        var item = new IndicatorItem();
			        // The parent is passed in so the child can read in relation to this indicator.
			        item.ReadXml(itemElement, this);
			        item.IndicatorCopyId = current.CopyId;
					current.IndicatorItems.Add(item);
			    });
			XmlHelper.ForEachItem(element, "IndicatorParameters", "IndicatorParameter", itemElement =>
			    {
			        var item = new IndicatorParameter();
			        item.ReadXml(itemElement, this);
			        item.IndicatorCopyId = current.CopyId;
					current.IndicatorParameters.Add(item);
			    });
		}
		#endregion
		
		#region Writing Xml
		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer); //entity 
			writer.WriteElementString("GroupType", current.GroupType.ToString());
			writer.WriteElementString("Region", current.Region.ToString());
			writer.WriteElementString("Axis", current.Axis.ToString());
			writer.WriteElementString("Name", current.Name);
			writer.WriteElementString("Abbreviation", current.Abbreviation);
			writer.WriteElementString("Description", current.Description);
			// CDATA keeps characters such as < and & in the formula as written instead of escaping
			// them.
			writer.WriteStartElement("Formula");
			writer.WriteCData(current.Formula);
			writer.WriteEndElement();
			writer.WriteElementString("Duration", current.Duration.ToString());
			XmlHelper.WriteElementInt(writer, "GroupOrdinal", current.GroupOrdinal);
			// Flags goes out as plain decimal text, which GetIntValue parses back on read.
			writer.WriteElementString("Flags", current.Flags.ToString());
			XmlHelper.WriteElementInt(writer, "LookbackPeriods", current.LookbackPeriods);
			writer.WriteElementString("LicenseCode", current.LicenseCode);
			writer.WriteElementString("Signature", current.Signature);
			XmlHelper.WriteElementDouble(writer, "MinScaleLimit", current.MinScaleLimit);
			XmlHelper.WriteElementDouble(writer, "MaxScaleLimit", current.MaxScaleLimit);
			// Label and CopyId are written only when non-null, so null values produce no element
			// at all.
			if (current.Label != null) writer.WriteElementString("Label", current.Label);
			if (current.CopyId != null) writer.WriteElementString("CopyId", current.CopyId);
			// Each child is wrapped in an IndicatorItem element inside IndicatorItems, the same
			// names ForEachItem looks for on read.
			writer.WriteStartElement("IndicatorItems");
			foreach (var value in current.IndicatorItems) {
				writer.WriteStartElement("IndicatorItem");
				value.WriteXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteStartElement("IndicatorParameters");
			foreach (var value in current.IndicatorParameters) {
				writer.WriteStartElement("IndicatorParameter");
				value.WriteXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		#endregion
		
		#region DoCopy
		protected override void DoCopy(Entity source)
		{
			base.DoCopy(source);
			Indicator sourceT = source as Indicator;
			// Struct assignment copies the list references, so after a copy both indicators share
			// the same item and parameter lists.
			if (sourceT != null) current = sourceT.current;
		}
		#endregion

		#region Initialization
		/// <summary>
		/// Label and CopyId start as null, unlike the other strings, which start empty.
		/// </summary>
		protected override void InitializeData()
		{
			base.InitializeData();
			current.GroupType = IndicatorGroupType.NONE;
			current.Region = Region.NEW_PANE;
			current.Axis = AxisType.PRICE;
			current.Name = string.Empty;
			current.Abbreviation = string.Empty;
			current.Description = string.Empty;
			current.Formula = string.Empty;
			current.Duration = BarDuration.RAW;
			current.GroupOrdinal = 0;
			current.Flags = 0;
			current.LookbackPeriods = 0;
			current.LicenseCode = string.Empty;
			current.Signature = string.Empty;
			// Fresh lists here are what DoReadXml, the Add methods and the copy constructor append
			// to.
			current.IndicatorItems = new List<IndicatorItem>();
			current.IndicatorParameters = new List<IndicatorParameter>();
			current.Label = null;
			current.CopyId = null;
		}
		#endregion
		
		#region Backup/Restore
		
		/// <summary>
		/// Copies the lists themselves so later Add, Remove or Clear calls on current do not change
		/// the snapshot; the item and parameter objects are still shared.
		/// </summary>
		protected override void DoBackupInstanceData()
		{
			base.DoBackupInstanceData();
			var copy = current;
			copy.IndicatorItems = current.IndicatorItems == null ? null : new List<IndicatorItem>(current.IndicatorItems);
			copy.IndicatorParameters = current.IndicatorParameters == null ? null : new List<IndicatorParameter>(current.IndicatorParameters);
			backup = copy;
		}
		
		protected override void DoClearBackupData()
		{
			base.DoClearBackupData();
			backup = null;
		}
		
		protected override void DoRestoreInstanceData()
		{
			// Requires a prior DoBackupInstanceData; with no backup, backup.Value throws
			// InvalidOperationException.
			base.DoRestoreInstanceData();
			//Restore each scalar property from backup
			current = backup.Value;
			// Clearing backup means a second restore without a new backup throws.
			backup = null;
		}
		#endregion
		
		#region Validation
		protected override void Validate()
		{
			base.Validate();
			// Runs ValidateCollection on each child list after the base checks.
			ValidateCollection<IndicatorItem>("IndicatorItem", current.IndicatorItems);
			ValidateCollection<IndicatorParameter>("IndicatorParameter", current.IndicatorParameters);
		}
		
		#endregion
		#endregion
		
		#region Entity Properties

		public IndicatorGroupType GroupType {
			get { return current.GroupType; }
			
			set { SetWithNotification(ref current.GroupType, value, "GroupType"); }
		}
	
		public Region Region {
			get { return current.Region; }
			
			set {
				// Region, Axis, Duration and the int properties below notify only when Equals
				// reports a different value.
				if (!value.Equals(Region))
				{
					this.NotifyPropertyChanging("Region");
					current.Region = value; 
					this.NotifyPropertyChanged("Region");
				}}
		}
	
		public AxisType Axis {
			get { return current.Axis; }
			
			set {
				if (!value.Equals(Axis))
				{
					this.NotifyPropertyChanging("Axis");
					current.Axis = value; 
					this.NotifyPropertyChanged("Axis");
				}}
		}
	
		public string Name
		{
			get {
				if (current.Name == null) current.Name = string.Empty;
				return current.Name;}
			set {
				// Same null handling as Holiday.Name: null is stored as empty and notifies only
				// when the old name was not empty.
				if (value == null && !Name.Equals(string.Empty))
				{
					this.NotifyPropertyChanging("Name");
					current.Name = string.Empty; 
					this.NotifyPropertyChanged("Name");
				}
				else if (value != null && !value.Equals(Name))
				{
					this.NotifyPropertyChanging("Name");
                    current.Name = value;
					this.NotifyPropertyChanged("Name");
				}}
		}
	
		/// <summary>
		/// Null reads and writes as empty via EmptyIfNull, without writing back in the getter.
		/// </summary>
		public string Abbreviation {
			get { return StringHelper.EmptyIfNull(current.Abbreviation); }
			
			set {
				SetWithNotification(ref current.Abbreviation, StringHelper.EmptyIfNull(value), "Abbreviation"); }
		}
	
		public string Description
		{
			get {
				if (current.Description == null) current.Description = string.Empty;
				return current.Description;}
			set {
				if (value == null && !Description.Equals(string.Empty))
				{
					this.NotifyPropertyChanging("Description");
					current.Description = string.Empty; 
					this.NotifyPropertyChanged("Description");
				}
				else if (value != null && !value.Equals(Description))
				{
					this.NotifyPropertyChanging("Description");
                    current.Description = value;
					this.NotifyPropertyChanged("Description");
				}}
		}
	
		public string Label {
			get { return current.Label; }
			
			set {
				// Compares with string ==, so null is a valid stored value and null to null raises
				// nothing.
				if (value != current.Label)
				{
					this.NotifyPropertyChanging("Label");
					current.Label = value; 
					this.NotifyPropertyChanged("Label");
				}}
		}
	
		public string CopyId {
			get { return current.CopyId; }
			
			set {
				if (value != current.CopyId)
				{
					this.NotifyPropertyChanging("CopyId");
					current.CopyId = value; 
					this.NotifyPropertyChanged("CopyId");
				}}
		}
	
		public string Formula
		{
			get {
				if (current.Formula == null) current.Formula = string.Empty;
				return current.Formula;}
			set {
				// Null becomes empty; the getter also writes empty back into current when it finds
				// null.
				if (value == null && !Formula.Equals(string.Empty))
				{
					this.NotifyPropertyChanging("Formula");
					current.Formula = string.Empty; 
					this.NotifyPropertyChanged("Formula");
				}
				else if (value != null && !value.Equals(Formula))
				{
					this.NotifyPropertyChanging("Formula");
                    current.Formula = value;
					this.NotifyPropertyChanged("Formula");
				}}
		}
	
		public BarDuration Duration {
			get { return current.Duration; }
			
			set {
				if (!value.Equals(Duration))
				{
					this.NotifyPropertyChanging("Duration");
					current.Duration = value; 
					this.NotifyPropertyChanged("Duration");
				}}
		}
	
		public int GroupOrdinal {
			get { return current.GroupOrdinal; }
			
			set {
				if (!value.Equals(GroupOrdinal))
				{
					this.NotifyPropertyChanging("GroupOrdinal");
					current.GroupOrdinal = value; 
					this.NotifyPropertyChanged("GroupOrdinal");
				}}
		}
	
		public int Flags {
			get { return current.Flags; }
			
			set {
				if (!value.Equals(Flags))
				{
					this.NotifyPropertyChanging("Flags");
					current.Flags = value; 
					this.NotifyPropertyChanged("Flags");
				}}
		}
	
		public int LookbackPeriods {
			get { return current.LookbackPeriods; }
			
			set {
				if (!value.Equals(LookbackPeriods))
				{
					this.NotifyPropertyChanging("LookbackPeriods");
					current.LookbackPeriods = value; 
					this.NotifyPropertyChanged("LookbackPeriods");
				}}
		}
	
		/// <summary>
		/// Shares storage with LookbackPeriods but notifies under "SystemLookbackPeriods", so
		/// setting one changes the other while only its own name is announced.
		/// </summary>
		public int SystemLookbackPeriods {
			get { return current.LookbackPeriods; }
			
			set { SetWithNotification(ref current.LookbackPeriods, value, "SystemLookbackPeriods"); }
		}
	
		/// <summary>
		/// Unlike Name and Abbreviation, LicenseCode and Signature accept and return null
		/// unchanged.
		/// </summary>
		public string LicenseCode {
			get { return current.LicenseCode; }
			
			set { SetWithNotification(ref current.LicenseCode, value, "LicenseCode"); }
		}
	
		public string Signature {
			get { return current.Signature; }
			
			set { SetWithNotification(ref current.Signature, value, "Signature"); }
		}
	
		/// <summary>
		/// Null is allowed; DoReadXml keeps the current value when the element is missing.
		/// </summary>
		public double? MaxScaleLimit {
			get { return current.MaxScaleLimit; }
			
			set { SetWithNotification(ref current.MaxScaleLimit, value, "MaxScaleLimit"); }
		}
	
		public double? MinScaleLimit {
			get { return current.MinScaleLimit; }
			
			set { SetWithNotification(ref current.MinScaleLimit, value, "MinScaleLimit"); }
		}
		#endregion

		/// <summary>
		/// Value type holding every field; assigning it copies the scalars but only the references
		/// of the two lists.
		/// </summary>
		private struct MyData
		{
    			public IndicatorGroupType GroupType;
    			public Region Region;
    			public AxisType Axis;
    			public string Name;
    			public string Abbreviation;
    			public string Description;
    			public string Formula;
    			public BarDuration Duration;
    			public int GroupOrdinal;
    			public int Flags;
    			public int LookbackPeriods;
    			public string LicenseCode;
    			public string Signature;
    			public List<IndicatorItem> IndicatorItems;
    			public List<IndicatorParameter> IndicatorParameters;
    			public double? MinScaleLimit;
    			public double? MaxScaleLimit;
    			public string Label;
    			public string CopyId;
    			}

		/// <summary>
		/// Null when no backup is pending; DoClearBackupData and DoRestoreInstanceData both reset
		/// it.
		/// </summary>
		private MyData? backup;
		private MyData current;
	}
}
