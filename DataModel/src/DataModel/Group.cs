/*
 * Keeps a group's name, description and GroupType in one MyData struct held in current. The XML
 * read/write, copy, initialization and backup/restore overrides all work on that struct as a
 * whole. Backup stores a copy of current in the nullable backup field, restore writes it back and
 * clears backup, so a restore is only valid after a backup. The public properties read and write
 * current and raise change notifications through SetWithNotification.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Shared;
using Utility.Helpers;

namespace DataModel
{
	[Serializable]
	public partial class Group : Entity
	{
		#region Entity Support Code
		#region Reading XML

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element); //entity 
			// Fields not read from XML keep whatever InitializeData or an earlier assignment left
			// in current.
			current.Name = XmlHelper.GetStringValue(element, "Name");
			current.Description = XmlHelper.GetStringValue(element, "Description");
			current.GroupType = XmlHelper.GetEnumValue<GroupType>(element, "GroupType");
		}
		#endregion
		
		#region Writing Xml
		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer); //entity 
			writer.WriteElementString("Name", current.Name);
			writer.WriteElementString("Description", current.Description);
			// GroupType is written as its enum name, the form GetEnumValue parses back on read.
			writer.WriteElementString("GroupType", current.GroupType.ToString());
		}
		#endregion
		
		#region DoCopy
		protected override void DoCopy(Entity source)
		{
			base.DoCopy(source);
			Group sourceT = source as Group;
			// Assigning the struct copies all three fields at once; strings are immutable, so the
			// copy shares nothing that can later change.
			if (sourceT != null) current = sourceT.current;
		}
		#endregion

		#region Initialization
		protected override void InitializeData()
		{
			base.InitializeData();
			current.Name = string.Empty;
			current.Description = string.Empty;
			current.GroupType = GroupType.NONE;
		}
		#endregion
		
		#region Backup/Restore
		
		protected override void DoBackupInstanceData()
		{
			base.DoBackupInstanceData();
			// A plain struct copy is a full snapshot here because every field is a string or an
			// enum.
			backup = current;
		}
		
		protected override void DoClearBackupData()
		{
			base.DoClearBackupData();
			backup = null;
		}
		
		/// <summary>
		/// Requires a prior DoBackupInstanceData; backup.Value throws InvalidOperationException
		/// when backup is null.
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

		public string Name {
			// Reads null as empty without writing back, so current.Name itself may still hold
			// null.
			get { return StringHelper.EmptyIfNull(current.Name); }
			
			set {
				// A null value is stored as empty, so assigning null to an empty name raises no
				// notification.
				SetWithNotification(ref current.Name, StringHelper.EmptyIfNull(value), "Name"); }
		}
	
		public string Description {
			get { return StringHelper.EmptyIfNull(current.Description); }
			
			set {
				SetWithNotification(ref current.Description, StringHelper.EmptyIfNull(value), "Description"); }
		}
	
		public GroupType GroupType {
			get { return current.GroupType; }
			
			set { SetWithNotification(ref current.GroupType, value, "GroupType"); }
		}
		#endregion

		/// <summary>
		/// Value type, so assigning current to backup or from another Group copies every field.
		/// </summary>
		private struct MyData
		{
    			public string Name;
    			public string Description;
    			public GroupType GroupType;
    			}

		/// <summary>
		/// Null means no backup is pending; set by DoBackupInstanceData and cleared by restore or
		/// DoClearBackupData.
		/// </summary>
		private MyData? backup;
		private MyData current;
	}
}
