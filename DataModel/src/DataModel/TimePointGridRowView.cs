/*
 * Holds a single-market grid-row view whose only extra data is a GridId. The GridId lives in a
 * small struct, so the base class's backup, restore and copy hooks can snapshot it by plain
 * assignment. It is written to XML after the base fields, and it must be non-zero to pass
 * Validate.
 */
using System;
using System.Xml;
using System.Xml.Linq;

using Shared;
using Utility.Helpers;

namespace DataModel
{

	[Serializable]
	public class TimePointGridRowView : SingleMarketView, IGridRowView
	{

		public TimePointGridRowView()
		{
		}

		#region Serialization Methods

		protected override void DoReadXml(XElement element)
		{
			base.DoReadXml(element);

			// A missing GridId element reads as 0, which Validate then reports as an error.
			this.current.GridId = element.GetLongValue("GridId", 0);
		}

		protected override void DoWriteXml(XmlWriter writer)
		{
			base.DoWriteXml(writer);

			writer.WriteElementLong("GridId", this.current.GridId);
		}

		protected override void DoCopy(Entity source)
		{
			base.DoCopy(source);

			TimePointGridRowView self = source as TimePointGridRowView;

			if (self != null)
				this.current = self.current;
		}

		#endregion

		#region Entity Overrides

		protected override void InitializeData()
		{
			base.InitializeData();

			// A new row starts at 0, so it fails Validate until a GridId is assigned.
			current.GridId = 0;
		}

		#endregion

		#region DomainModel Overrides

		private struct MyData
		{
			public long GridId { get; set; }
		}

		private MyData? backup;
		private MyData current;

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

			// A backup must exist before this runs; otherwise backup.Value throws
			// InvalidOperationException.
			current = backup.Value;
			backup = null;
		}

		protected override void Validate()
		{
			base.Validate();
			
			if (this.current.GridId == 0)
				NotifyErrorsChanged("GridId", "Cannot be zero!");
		}

		#endregion

		#region Public Properties

		public long GridId
		{
			get { return current.GridId; }
			set
			{
				if (!value.Equals(this.GridId))
				{
					NotifyPropertyChanging("GridId");
					current.GridId = value;
					NotifyPropertyChanged("GridId");
				}
			}
		}

		#endregion
	}
}
