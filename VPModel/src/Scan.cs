/*
 * Stores a scan panel's saved state inside a workspace: a layout byte array, visibility, height
 * and pinned flag, all exposed as data contract members. The copy constructor builds a new scan
 * with a fresh Guid for a given workspace. Copy overwrites an existing scan, its id included.
 */
using System;
using System.Runtime.Serialization;

namespace VPModel
{
    [DataContract]
    public class Scan : UserDataEntity
    {
        private Guid workspaceId = Guid.Empty;
        private byte[] layout = null;
        private bool isvisible = false;
        private int height=-1;
        private bool isPinned = true;

        public override Entity New()
        {
            return (new Scan());
        }
  
        public Scan()
        {

        }

        public Scan(Scan scan, Workspace workspace)
        {
            // The new Id keeps the copy distinct from the source. WorkspaceId comes from the
            // parent passed in, not from the source scan, so a scan can be copied into another
            // workspace.
            this.Id = Guid.NewGuid();

            CopyToNew(scan, workspace);
        }

        [DataMember]
        public Guid WorkspaceId
        {
            get { return workspaceId; }
            set { workspaceId = value; }
        }
        [DataMember]
        public byte[] Layout
        {
            get { return layout; }
            set { layout = value; }
        }
        [DataMember]
        public bool IsVisible
        {
            get { return isvisible; }
            set { isvisible = value; }
        }
        
        [DataMember]
        public int Height
        {
            get { return height; }
            set { height = value; }
        }
        [DataMember]
        public bool IsPinned
        {
            get { return isPinned; }
            set { isPinned = value; }
        }

        #region Clone & Copy
        public Scan Clone()
        {
            return this.MemberwiseClone() as Scan;
        }

        public static void Copy(Scan source, Scan dest)
        {
            dest.id = source.id;
            dest.workspaceId = source.workspaceId;
            // The layout array is assigned, not copied, so source and dest share the same bytes;
            // Clone shares them too.
            dest.layout = source.layout;
            dest.isvisible = source.isvisible;
            dest.height = source.height;
            dest.IsPinned = source.isPinned;
        }
        #endregion

        private void CopyToNew(Scan source, Workspace parent)
        {
            this.workspaceId = parent.Id;
            this.layout = source.layout;
            this.isvisible = source.isvisible;
            this.height = source.height;
            this.IsPinned = source.isPinned;
        }
    }
}
