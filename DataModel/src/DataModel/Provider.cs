using System;
using System.Xml;
using System.Xml.Linq;
using Utility.Helpers;

namespace DataModel
{
	/// <summary>
	/// Business entity Provider: a data provider row, with its connection settings.
	/// </summary>
	[Serializable]
	public class Provider : Entity
	{
		#region Data

		private struct MyData
		{
			public string Name;
			public string DisplayName;
			public string Server;
			public string DataPath;
			public string Url;
			public string UserName;
			public string Password;
			public bool IsActive;
			public bool IsIntraDay;
		}

		private MyData? backup;
		private MyData current;

		#endregion

		#region Read and Write Xml

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element);

			current.Name = element.GetStringValue("Name").EmptyIfNull();
			current.DisplayName = element.GetStringValue("DisplayName").EmptyIfNull();
			current.Server = element.GetStringValue("Server").EmptyIfNull();
			current.DataPath = element.GetStringValue("DataPath").EmptyIfNull();
			current.Url = element.GetStringValue("Url").EmptyIfNull();
			current.UserName = element.GetStringValue("UserName").EmptyIfNull();
			current.Password = element.GetStringValue("Password").EmptyIfNull();
			current.IsActive = element.GetBoolValue("IsActive", false);
			current.IsIntraDay = element.GetBoolValue("IsIntraDay", false);
		}

		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer);

			writer.WriteElementString("Name", current.Name);
			writer.WriteElementString("DisplayName", current.DisplayName);
			writer.WriteElementString("Server", current.Server);
			writer.WriteElementString("DataPath", current.DataPath);
			writer.WriteElementString("Url", current.Url);
			writer.WriteElementString("UserName", current.UserName);
			writer.WriteElementString("Password", current.Password);
			writer.WriteElementBool("IsActive", current.IsActive);
			writer.WriteElementBool("IsIntraDay", current.IsIntraDay);
		}

		#endregion

		#region Entity Overrides

		protected override void DoCopy(Entity source)
		{
			base.DoCopy(source);

			var provider = source as Provider;
			if (provider != null)
				current = provider.current;
		}

		protected override void InitializeData()
		{
			base.InitializeData();

			current.Name = string.Empty;
			current.DisplayName = string.Empty;
			current.Server = string.Empty;
			current.DataPath = string.Empty;
			current.Url = string.Empty;
			current.UserName = string.Empty;
			current.Password = string.Empty;
			current.IsActive = false;
			current.IsIntraDay = false;
		}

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
			current = backup.Value;
			backup = null;
		}

		#endregion

		#region Properties

		public string Name
		{
			get { return current.Name.EmptyIfNull(); }
			set { SetWithNotification(ref current.Name, value.EmptyIfNull(), "Name"); }
		}

		public string DisplayName
		{
			get { return current.DisplayName.EmptyIfNull(); }
			set { SetWithNotification(ref current.DisplayName, value.EmptyIfNull(), "DisplayName"); }
		}

		public string Server
		{
			get { return current.Server.EmptyIfNull(); }
			set { SetWithNotification(ref current.Server, value.EmptyIfNull(), "Server"); }
		}

		public string DataPath
		{
			get { return current.DataPath.EmptyIfNull(); }
			set { SetWithNotification(ref current.DataPath, value.EmptyIfNull(), "DataPath"); }
		}

		public string Url
		{
			get { return current.Url.EmptyIfNull(); }
			set { SetWithNotification(ref current.Url, value.EmptyIfNull(), "Url"); }
		}

		public string UserName
		{
			get { return current.UserName.EmptyIfNull(); }
			set { SetWithNotification(ref current.UserName, value.EmptyIfNull(), "UserName"); }
		}

		public string Password
		{
			get { return current.Password.EmptyIfNull(); }
			set { SetWithNotification(ref current.Password, value.EmptyIfNull(), "Password"); }
		}

		public bool IsActive
		{
			get { return current.IsActive; }
			set { SetWithNotification(ref current.IsActive, value, "IsActive"); }
		}

		public bool IsIntraDay
		{
			get { return current.IsIntraDay; }
			set { SetWithNotification(ref current.IsIntraDay, value, "IsIntraDay"); }
		}

		#endregion
	}
}
