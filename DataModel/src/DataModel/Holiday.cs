/*
 * Stores a holiday as an exchange id, a name and a celebration date in one MyData struct held in
 * current. The XML overrides keep the date as an integer key, converted by the inherited
 * ConvertDateToKey on write and ConvertKeyToDate on read. Copy, initialization and backup/restore
 * swap the whole struct, and a restore needs an earlier backup. Each property setter raises
 * NotifyPropertyChanging and NotifyPropertyChanged only when the new value differs from the stored
 * one.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Shared;
using Utility.Helpers;

namespace DataModel
{
	[Serializable]
	public class Holiday : Entity
	{
		#region Entity Support Code
		#region Reading XML

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element); //entity 
			// A missing ExchangeId element reads as 0, the same value InitializeData sets.
			current.ExchangeId = XmlHelper.GetLongValue(element, "ExchangeId", 0);
			current.Name = XmlHelper.GetStringValue(element, "Name");
			// A missing Celebrated element is read as key 0 and passed through ConvertKeyToDate
			// like any other key.
			current.Celebrated = ConvertKeyToDate(XmlHelper.GetIntValue(element, "Celebrated", 0));
		}
		#endregion
		
		#region Writing Xml
		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer); //entity 
			XmlHelper.WriteElementLong(writer, "ExchangeId", current.ExchangeId);
			writer.WriteElementString("Name", current.Name);
			// The date goes out as an integer key so that DoReadXml can turn it back with
			// ConvertKeyToDate.
			XmlHelper.WriteElementInt(writer, "Celebrated", ConvertDateToKey(current.Celebrated));
		}
		#endregion
		
		#region DoCopy
		protected override void DoCopy(Entity source)
		{
			base.DoCopy(source);
			Holiday sourceT = source as Holiday;
			// Whole-struct assignment; all fields are values or immutable strings, so nothing
			// stays linked to the source.
			if (sourceT != null) current = sourceT.current;
		}
		#endregion

		#region Initialization
		protected override void InitializeData()
		{
			base.InitializeData();
			current.ExchangeId = 0;
			current.Name = string.Empty;
			// DateTime.MinValue is the starting date until XML or a setter replaces it.
			current.Celebrated = DateTime.MinValue;
		}
		#endregion
		
		#region Backup/Restore
		
		protected override void DoBackupInstanceData()
		{
			base.DoBackupInstanceData();
			// Struct copy is a full snapshot since MyData holds only a long, a string and a
			// DateTime.
			backup = current;
		}
		
		protected override void DoClearBackupData()
		{
			base.DoClearBackupData();
			backup = null;
		}
		
		/// <summary>
		/// Must follow DoBackupInstanceData; with no backup, backup.Value throws
		/// InvalidOperationException.
		/// </summary>
		protected override void DoRestoreInstanceData()
		{
			base.DoRestoreInstanceData();
			//Restore each scalar property from backup
			current = backup.Value;
			backup = null;
		}
		#endregion
		
		#region Validation
		protected override void Validate()
		{
			base.Validate();
		}
		
		#endregion
		#endregion
		
		#region Entity Properties

		public string Name
		{
			get {
				// Replaces a null name with empty in current itself, so later reads see empty.
				if (current.Name == null) current.Name = string.Empty;
				return current.Name;}
			set {
				// Null is stored as empty and only notifies when the name was not already empty; a
				// non-null value notifies only when it differs by ordinal comparison.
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
	
		public long ExchangeId {
			get { return current.ExchangeId; }
			
			set {
				// Equal ids skip both notifications, so listeners hear only real changes.
				if (!value.Equals(ExchangeId))
				{
					this.NotifyPropertyChanging("ExchangeId");
					current.ExchangeId = value; 
					this.NotifyPropertyChanged("ExchangeId");
				}}
		}
	
		public DateTime Celebrated {
			get { return current.Celebrated; }
			
			set {
				// DateTime.Equals compares ticks, so dates differing only in Kind count as equal
				// and raise nothing.
				if (!value.Equals(Celebrated))
				{
					this.NotifyPropertyChanging("Celebrated");
					current.Celebrated = value; 
					this.NotifyPropertyChanged("Celebrated");
				}}
		}
		#endregion

		/// <summary>
		/// Uses auto-properties rather than fields; writes through current work because current is
		/// a field, not a property.
		/// </summary>
		private struct MyData
		{
    			public long ExchangeId { get;  set; }
    			public string Name { get;  set; }
    			public DateTime Celebrated { get;  set; }
    			}

		/// <summary>
		/// Null when no backup is pending.
		/// </summary>
		private MyData? backup;
		private MyData current;
	}
}
