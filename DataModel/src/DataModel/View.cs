using System;
using System.Xml;
using System.Xml.Linq;
using Shared;
using Utility.Helpers;

namespace DataModel
{
	/// <summary>
	/// Base of every view: holds the IView data in its own MyData struct, which takes part in XML,
	/// copy, backup and restore after Entity has done its share.
	/// </summary>
	[Serializable]
	public abstract class View : Entity, IView
	{
		#region Data

		private struct MyData
		{
			public BarDuration Duration;
			public Guid TemplateRefID;
			public DateTime TemplateUpdated;
			public int Periods;
			public string SerializationId;
			public string CompositeViewId;
			public bool CompositeRowsFirst;
			public int Flags;
			public int Ordinal;
			public bool IsDirty;
		}

		private MyData? backup;
		private MyData current;

		#endregion

		#region Read and Write Xml

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element);

			current.Duration = element.GetEnumValue<BarDuration>("Duration");
			Guid templateRefID;
			current.TemplateRefID = Guid.TryParse(element.GetStringValue("TemplateRefID"), out templateRefID) ? templateRefID : Guid.Empty;
			current.TemplateUpdated = Entity.ConvertKeyToDate(element.GetIntValue("TemplateUpdated", 0));
			current.Periods = element.GetIntValue("Periods", 0);
			current.SerializationId = element.GetStringValue("SerializationId").EmptyIfNull();
			current.CompositeViewId = element.GetStringValue("CompositeViewId").EmptyIfNull();
			current.CompositeRowsFirst = element.GetBoolValue("CompositeRowsFirst", false);
			current.Flags = element.GetIntValue("Flags", 0);
			current.Ordinal = element.GetIntValue("Ordinal", 0);
			current.IsDirty = element.GetBoolValue("IsDirty", false);
		}

		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer);

			writer.WriteElementString("Duration", current.Duration.ToString());
			writer.WriteElementGuid("TemplateRefID", current.TemplateRefID);
			writer.WriteElementInt("TemplateUpdated", Entity.ConvertDateToKey(current.TemplateUpdated));
			writer.WriteElementInt("Periods", current.Periods);
			writer.WriteElementString("SerializationId", current.SerializationId);
			writer.WriteElementString("CompositeViewId", current.CompositeViewId);
			writer.WriteElementBool("CompositeRowsFirst", current.CompositeRowsFirst);
			writer.WriteElementInt("Flags", current.Flags);
			writer.WriteElementInt("Ordinal", current.Ordinal);
			writer.WriteElementBool("IsDirty", current.IsDirty);
		}

		#endregion

		#region Entity Overrides

		protected override void DoCopy(Entity source)
		{
			base.DoCopy(source);

			var view = source as View;
			if (view != null)
				current = view.current;
		}

		protected override void InitializeData()
		{
			base.InitializeData();

			current.Duration = BarDuration.None;
			current.TemplateRefID = Guid.Empty;
			current.TemplateUpdated = DateTime.MinValue;
			current.Periods = 0;
			current.SerializationId = string.Empty;
			current.CompositeViewId = string.Empty;
			current.CompositeRowsFirst = false;
			current.Flags = 0;
			current.Ordinal = 0;
			current.IsDirty = false;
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

		#region IView Members

		public BarDuration Duration
		{
			get { return current.Duration; }
			set { SetWithNotification(ref current.Duration, value, "Duration"); }
		}

		public Guid TemplateRefID
		{
			get { return current.TemplateRefID; }
			set { SetWithNotification(ref current.TemplateRefID, value, "TemplateRefID"); }
		}

		public DateTime TemplateUpdated
		{
			get { return current.TemplateUpdated; }
			set { SetWithNotification(ref current.TemplateUpdated, value, "TemplateUpdated"); }
		}

		public int Periods
		{
			get { return current.Periods; }
			set { SetWithNotification(ref current.Periods, value, "Periods"); }
		}

		public string SerializationId
		{
			get { return current.SerializationId.EmptyIfNull(); }
			set { SetWithNotification(ref current.SerializationId, value.EmptyIfNull(), "SerializationId"); }
		}

		public string CompositeViewId
		{
			get { return current.CompositeViewId.EmptyIfNull(); }
			set { SetWithNotification(ref current.CompositeViewId, value.EmptyIfNull(), "CompositeViewId"); }
		}

		public bool CompositeRowsFirst
		{
			get { return current.CompositeRowsFirst; }
			set { SetWithNotification(ref current.CompositeRowsFirst, value, "CompositeRowsFirst"); }
		}

		public int Flags
		{
			get { return current.Flags; }
			set { SetWithNotification(ref current.Flags, value, "Flags"); }
		}

		/// <summary>
		/// A view that follows no template carries the empty template reference.
		/// </summary>
		public bool IsNoneTemplate
		{
			get { return current.TemplateRefID == Guid.Empty; }
		}

		public int Ordinal
		{
			get { return current.Ordinal; }
			set { SetWithNotification(ref current.Ordinal, value, "Ordinal"); }
		}

		/// <summary>
		/// Set by the user of the view once it has been changed by hand; Template.ApplyCopyTo
		/// leaves a dirty view alone.
		/// </summary>
		public bool IsDirty
		{
			get { return current.IsDirty; }
			set { SetWithNotification(ref current.IsDirty, value, "IsDirty"); }
		}

		#endregion
	}
}
