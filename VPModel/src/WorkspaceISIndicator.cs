namespace VPModel
{
    using System;
    using System.Data.Linq.Mapping;
    using System.Runtime.Serialization;

    [DataContract]
    public class WorkspaceISIndicator : UserDataEntity
    {
        #region Private Members
        private Guid intelliscanIndicatorId;
        private Guid workspaceId;
        private int ordinal;
        private bool isVisible;

        private bool pinned  = false;

        /// <summary>
        /// Represents serialized instance of the WorkspaceISIndicatorFilter class.
        /// </summary>
        private byte[] filter = null;

        /// <summary>
        /// Represents an ordinal position.
        /// </summary>
        private int sorted;

        /// <summary>
        /// Keeps track of the column width of the linked IntelliscanIndicator
        /// when displayed in an Intelliscan View.
        /// </summary>
        private int columnWidth = -1;

        /// <summary>
        /// Position of the indicator in the scan's list; -1 when it is not listed.
        /// </summary>
        private int listIndex = -1;

        /// <summary>
        /// True when the indicator's values are sent to the scan.
        /// </summary>
        private bool sendToScan;
        #endregion

        #region Construction

        public WorkspaceISIndicator()
        {
        }

        public override Entity New()
        {
            return new WorkspaceISIndicator();
        }

        /// <summary>
        /// Creates a parent-sized copy of the object, and everything below it in the tree.
        /// </summary>
        /// <param name="wsIndicator"></param>
        /// <param name="workspace"></param>
        public WorkspaceISIndicator( WorkspaceISIndicator wsIndicator, Workspace workspace )
        {
            this.Id = Guid.NewGuid();
            this.CopyToNew(wsIndicator, workspace);
        }

        #endregion
        #region Members

        [DataMember]
        public Guid IntelliscanIndicatorId
        {
            get { return this.intelliscanIndicatorId; }
            set { this.intelliscanIndicatorId = value; }
        }

        [DataMember]
        public Guid WorkspaceId
        {
            get { return this.workspaceId; }
            set { this.workspaceId = value; }
        }

        [DataMember]
        public int Ordinal
        {
            get { return this.ordinal; }
            set { this.ordinal = value; }
        }

        [DataMember]
        public bool IsVisible
        {
            get { return this.isVisible; }
            set { this.isVisible = value; }
        }

        [DataMember]
        public byte[] Filter
        {
            get { return this.filter; }
            set { this.filter = value; }
        }

        [DataMember]
        public int Sorted
        {
            get { return this.sorted; }
            set { this.sorted = value; }
        }

        [System.Data.Linq.Mapping.Column(Name = "IsPinned"), DataMember]
        public bool Pinned
        {
            get { return this.pinned; }
            set { this.pinned = value; }
        }

        [DataMember]
        public int ColumnWidth
        {
            get { return this.columnWidth; }
            set { this.columnWidth = value; }
        }

        [DataMember]
        public int ListIndex
        {
            get { return this.listIndex; }
            set { this.listIndex = value; }
        }

        [DataMember]
        public bool SendToScan
        {
            get { return this.sendToScan; }
            set { this.sendToScan = value; }
        }
        #endregion
        #region Clone
        /// <summary>
        /// Creates a shallow copy of the object.
        /// <para/>
        /// Graphic objects are assigned reference, not cloned. THIS MAY CHANGE.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public WorkspaceISIndicator Clone()
        {
            return this.MemberwiseClone() as WorkspaceISIndicator;
        }

        #endregion
        #region Copy
        /// <summary>
        /// Copies all members of an instance.
        /// <para/>
        /// The user par-label is assigned via reference, not cloned. Thus, the value of this object should
        /// only be THE SAME as the source object if the intention is to operate on BOTH instances.
        /// </summary>
        /// <param name="source">The object to make a copy of.</param>
        /// <param name="dest"></param>
        public static void Copy(WorkspaceISIndicator source, WorkspaceISIndicator dest)
        {
            dest.id = source.id;
            dest.intelliscanIndicatorId = source.intelliscanIndicatorId;
            dest.workspaceId = source.workspaceId;

            WorkspaceISIndicator.Apply(source, dest);

            dest.IntelliscanIndicator = source.IntelliscanIndicator;
        }

        #endregion

        /// <summary>
        /// This Method deep copies the essential members for an Intelliscan save, not all members of a full instance copy.
        /// <para>Updates the essential members with the new data.</para>
        /// </summary>
        /// <remarks>
        /// Source must already have an Id and other necessary members initialized.
        /// </remarks>
        /// <param name="source">The object supplying the updated data.</param>
        /// <param name="dest">The object to update.</param>
        public static void Apply(WorkspaceISIndicator source, WorkspaceISIndicator dest)
        {
            dest.ordinal = source.ordinal;
            dest.isVisible = source.isVisible;

            dest.filter = null;
            if (source.filter != null)
            {
                dest.filter = source.filter.Clone() as byte[];
            }

            dest.sorted = source.sorted;
            dest.pinned = source.pinned;
            dest.columnWidth = source.columnWidth;
            dest.listIndex = source.listIndex;
            dest.sendToScan = source.sendToScan;
        }

        /// <summary>
        /// Copies all members (not graphic objects) of an instance to another instance.
        /// </summary>
        /// <param name="source">The object to make a copy of.</param>
        /// <param name="parent"></param>
        private void CopyToNew(WorkspaceISIndicator source, Workspace parent)
        {
            this.workspaceId = parent.Id;
            this.intelliscanIndicatorId = source.intelliscanIndicatorId;
            this.IntelliscanIndicator = source.IntelliscanIndicator;

            this.ordinal = source.ordinal;
            this.isVisible = source.isVisible;

            this.filter = null;
            if (source.filter != null)
            {
                this.filter = source.filter.Clone() as byte[];
            }

            this.sorted = source.sorted;
            this.pinned = source.pinned;
            this.columnWidth = source.columnWidth;
        }
        #region Unserialized Members

        private IntelliscanIndicator intelliscanIndicator;
        [IgnoreDataMember]
        public IntelliscanIndicator IntelliscanIndicator
        {
            get { return this.intelliscanIndicator; }
            set { this.intelliscanIndicator = value; }
        }
        #endregion
    }
}
