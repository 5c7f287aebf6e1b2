// Stand-in for Infragistics UltraWinTree: UltraTree on a Windows Forms TreeView, UltraTreeNode on a TreeNode.
// Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
	public enum SortType
	{
		Default,
		Ascending
	}

	public enum SelectType
	{
		Default,
		Single
	}

	public enum SelectionBehavior
	{
		Default,
		Full
	}

	public class NodeEventArgs : EventArgs
	{
		internal NodeEventArgs(UltraTreeNode node)
		{
			TreeNode = node;
		}

		public UltraTreeNode TreeNode { get; private set; }
	}

	public class CancelableNodeEventArgs : CancelEventArgs
	{
		internal CancelableNodeEventArgs(UltraTreeNode node)
		{
			TreeNode = node;
		}

		public UltraTreeNode TreeNode { get; private set; }
	}

	public class BeforeSelectEventArgs : CancelEventArgs
	{
	}

	public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

	public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);

	public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);

	/// <summary>Sorting, selection and node appearance of a tree or of one node.</summary>
	public class Override
	{
		private SortType sort;
		private IComparer sortComparer;
		private readonly Appearance nodeAppearance = new Appearance();

		internal event EventHandler Changed;

		public Override()
		{
			nodeAppearance.Changed += (s, e) => OnChanged();
		}

		public SelectType SelectionType { get; set; }

		public SortType Sort
		{
			get { return sort; }
			set { sort = value; OnChanged(); }
		}

		public IComparer SortComparer
		{
			get { return sortComparer; }
			set { sortComparer = value; OnChanged(); }
		}

		public Appearance NodeAppearance
		{
			get { return nodeAppearance; }
		}

		private void OnChanged()
		{
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class TreeNodesCollection : IEnumerable
	{
		private readonly TreeNodeCollection nodes;
		private readonly object syncRoot = new object();

		internal TreeNodesCollection(TreeNodeCollection nodes)
		{
			this.nodes = nodes;
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public object SyncRoot
		{
			get { return syncRoot; }
		}

		public UltraTreeNode this[int index]
		{
			get { return (UltraTreeNode)nodes[index]; }
		}

		/// <summary>The node with this key, or null.</summary>
		public UltraTreeNode this[string key]
		{
			get { return nodes[key] as UltraTreeNode; }
		}

		public UltraTreeNode Add(string key, string text)
		{
			UltraTreeNode node = new UltraTreeNode(key, text);
			nodes.Add(node);
			return node;
		}

		public bool Exists(string key)
		{
			return nodes.ContainsKey(key);
		}

		public void Remove(UltraTreeNode node)
		{
			nodes.Remove(node);
		}

		public void Clear()
		{
			nodes.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}

	public class SelectedNodesCollection : IEnumerable
	{
		private readonly List<UltraTreeNode> nodes = new List<UltraTreeNode>();
		private readonly UltraTree tree;

		internal SelectedNodesCollection(UltraTree tree)
		{
			this.tree = tree;
		}

		public int Count
		{
			get { return nodes.Count; }
		}

		public UltraTreeNode this[int index]
		{
			get { return nodes[index]; }
		}

		public bool Contains(UltraTreeNode node)
		{
			return nodes.Contains(node);
		}

		public void AddRange(UltraTreeNode[] range, bool clearExisting)
		{
			if (clearExisting)
			{
				nodes.Clear();
			}
			foreach (UltraTreeNode node in range)
			{
				if (node != null && !nodes.Contains(node))
				{
					nodes.Add(node);
				}
			}
			if (nodes.Count > 0)
			{
				tree.MakeSelected(nodes[nodes.Count - 1]);
			}
		}

		public void Clear()
		{
			nodes.Clear();
		}

		internal void SetOnly(UltraTreeNode node)
		{
			nodes.Clear();
			if (node != null)
			{
				nodes.Add(node);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return nodes.GetEnumerator();
		}
	}

	public class UltraTreeNode : TreeNode
	{
		private TreeNodesCollection nodes;
		private Override nodeOverride;

		internal UltraTreeNode(string key, string text)
			: base(text)
		{
			Name = key;
		}

		public string Key
		{
			get { return Name; }
		}

		public new TreeNodesCollection Nodes
		{
			get
			{
				if (nodes == null)
				{
					nodes = new TreeNodesCollection(base.Nodes);
				}
				return nodes;
			}
		}

		public bool Expanded
		{
			get { return IsExpanded; }
			set
			{
				if (value)
				{
					Expand();
				}
				else
				{
					Collapse();
				}
			}
		}

		public bool Selected
		{
			get
			{
				UltraTree tree = TreeView as UltraTree;
				return tree != null && tree.SelectedNodes.Contains(this);
			}
			set
			{
				UltraTree tree = TreeView as UltraTree;
				if (tree != null && value)
				{
					tree.SelectedNodes.SetOnly(this);
					tree.MakeSelected(this);
				}
				else if (tree != null && tree.SelectedNodes.Contains(this))
				{
					tree.SelectedNodes.Clear();
				}
			}
		}

		public bool IsInEditMode
		{
			get { return IsEditing; }
		}

		public bool IsInView
		{
			get { return IsVisible; }
		}

		/// <summary>This node's own settings; NodeAppearance.Image is an index into the tree's image list.</summary>
		public Override Override
		{
			get
			{
				if (nodeOverride == null)
				{
					nodeOverride = new Override();
					nodeOverride.Changed += (s, e) => ApplyImage();
				}
				return nodeOverride;
			}
		}

		public void BringIntoView()
		{
			EnsureVisible();
		}

		public void CollapseAll()
		{
			Collapse(false);
		}

		/// <summary>Starts editing the label; the tree allows it for this edit only.</summary>
		public new void BeginEdit()
		{
			if (TreeView != null)
			{
				TreeView.LabelEdit = true;
				base.BeginEdit();
			}
		}

		private void ApplyImage()
		{
			object image = nodeOverride.NodeAppearance.Image;
			if (image is int)
			{
				ImageIndex = (int)image;
				SelectedImageIndex = (int)image;
			}
		}
	}

	public class UltraTree : TreeView, ISupportInitialize
	{
		private readonly TreeNodesCollection nodes;
		private readonly SelectedNodesCollection selectedNodes;
		private Override treeOverride;
		private SelectionBehavior selectionBehavior;

		public UltraTree()
		{
			nodes = new TreeNodesCollection(base.Nodes);
			selectedNodes = new SelectedNodesCollection(this);
			Override = new Override();
		}

		public new event AfterNodeChangedEventHandler AfterCollapse;

		public new event AfterNodeChangedEventHandler AfterLabelEdit;

		public new event BeforeNodeChangedEventHandler BeforeLabelEdit;

		public new event BeforeNodeSelectEventHandler BeforeSelect;

		public event EventHandler SelectionDragStart;

		public new TreeNodesCollection Nodes
		{
			get { return nodes; }
		}

		public SelectedNodesCollection SelectedNodes
		{
			get { return selectedNodes; }
		}

		/// <summary>The node that has the focus; the TreeView's selected node.</summary>
		public UltraTreeNode ActiveNode
		{
			get { return SelectedNode as UltraTreeNode; }
			set { SelectedNode = value; }
		}

		public Override Override
		{
			get { return treeOverride; }
			set
			{
				if (treeOverride != null)
				{
					treeOverride.Changed -= OnOverrideChanged;
				}
				treeOverride = value ?? new Override();
				treeOverride.Changed += OnOverrideChanged;
				OnOverrideChanged(this, EventArgs.Empty);
			}
		}

		public SelectionBehavior SelectionBehavior
		{
			get { return selectionBehavior; }
			set
			{
				selectionBehavior = value;
				FullRowSelect = value == SelectionBehavior.Full;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void ClearAll()
		{
			selectedNodes.Clear();
			nodes.Clear();
		}

		public UltraTreeNode GetNodeFromPoint(Point point)
		{
			return GetNodeAt(point) as UltraTreeNode;
		}

		public UltraTreeNode GetNodeFromPoint(int x, int y)
		{
			return GetNodeAt(x, y) as UltraTreeNode;
		}

		internal void MakeSelected(UltraTreeNode node)
		{
			if (SelectedNode != node)
			{
				SelectedNode = node;
			}
		}

		private void OnOverrideChanged(object sender, EventArgs e)
		{
			if (treeOverride.SortComparer != null)
			{
				TreeViewNodeSorter = treeOverride.SortComparer;
			}
			else
			{
				Sorted = treeOverride.Sort == SortType.Ascending;
			}
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			base.OnBeforeSelect(e);
			BeforeSelectEventArgs args = new BeforeSelectEventArgs();
			BeforeSelect?.Invoke(this, args);
			e.Cancel = e.Cancel || args.Cancel;
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			selectedNodes.SetOnly(e.Node as UltraTreeNode);
			base.OnAfterSelect(e);
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			base.OnAfterCollapse(e);
			AfterCollapse?.Invoke(this, new NodeEventArgs(e.Node as UltraTreeNode));
		}

		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
		{
			base.OnBeforeLabelEdit(e);
			CancelableNodeEventArgs args = new CancelableNodeEventArgs(e.Node as UltraTreeNode);
			BeforeLabelEdit?.Invoke(this, args);
			if (args.Cancel)
			{
				e.CancelEdit = true;
				LabelEdit = false;
			}
		}

		protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
		{
			base.OnAfterLabelEdit(e);
			LabelEdit = false;
			if (e.Label != null)
			{
				// the node takes the new text before the handlers run; they may set it back
				e.Node.Text = e.Label;
			}
			e.CancelEdit = true;
			AfterLabelEdit?.Invoke(this, new NodeEventArgs(e.Node as UltraTreeNode));
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			base.OnItemDrag(e);
			SelectionDragStart?.Invoke(this, EventArgs.Empty);
		}
	}
}
