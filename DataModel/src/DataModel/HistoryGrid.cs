/*
 * Adds a Name string to a time-series grid entity. Name is kept in a private struct, so XML
 * reading and writing, copying, initialization, backup and restore handle it along with the base
 * class state. Each override calls the base class first and then handles the struct.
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
	public class HistoryGrid : TimeSeriesGridView, IHistoryGridTemplateView
	{
		#region Entity Support Code
		#region Reading XML

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element); //TimeSeriesGridView
			current.Name = XmlHelper.GetStringValue(element, "Name");
		}
		#endregion
		
		#region Writing Xml
		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer); //TimeSeriesGridView
			writer.WriteElementString("Name", current.Name);
		}
		#endregion
		
		#region DoCopy
		protected override void DoCopy(Entity source)
		{
			base.DoCopy(source);
			HistoryGrid sourceT = source as HistoryGrid;
			// The struct assignment copies Name, so later edits to either entity do not affect the
			// other.
			if (sourceT != null) current = sourceT.current;
		}
		#endregion

		#region Initialization
		protected override void InitializeData()
		{
			base.InitializeData();
			current.Name = string.Empty;
		}
		#endregion
		
		#region Backup/Restore
		
		protected override void DoBackupInstanceData()
		{
			base.DoBackupInstanceData();
			backup = current;
		}
		
		protected override void DoClearBackupData()
		{
			base.DoClearBackupData();
			backup = null;
		}
		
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
				// A null Name is turned into an empty string, so the getter never returns null.
				if (current.Name == null) current.Name = string.Empty;
				return current.Name;}
			set {
				// Change notifications fire only when the value differs, and a null value is
				// stored as an empty string.
				if (value != current.Name)
				{
					this.NotifyPropertyChanging("Name");
					current.Name = value != null ? value : string.Empty; 
					this.NotifyPropertyChanged("Name");
				}}
		}
		#endregion

		/// <summary>
		/// Keeping the scalar values in one struct lets backup, restore and copy move all of them
		/// with a single assignment.
		/// </summary>
		private struct MyData
		{
    			public string Name { get;  set; }
    			}

		private MyData? backup;
		private MyData current;
	}
}
