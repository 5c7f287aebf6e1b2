/*
 * Shared Windows Forms helpers: an event-args type that carries a property name and a value, a UI
 * class that shows error and message boxes, appends slashes, finds list items by entity and picks
 * named colors, and a ListView comparer. The message-box paths go through a stored delegate to
 * MessageBox.Show, so Control.Invoke can run it on the owner form's thread when the caller is on
 * another thread. The color helpers share one list of named colors, built by reflection on first
 * use. The comparer keeps a column and a direction that Sort sets just before asking the list to
 * re-sort.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms.VisualStyles;
using Infragistics.Win.UltraWinEditors;
using System.Drawing;
using Bindings;

namespace VPUI
{
    /// <summary>
    /// Carries a property name and a value; both are set in the constructor, and after that only
    /// code in this assembly can change them.
    /// </summary>
    public class PropertyChangeEventArgs : EventArgs
    {
        public PropertyChangeEventArgs(string propertyName, Object newDate)
        {
            this.PropertyName = propertyName;
            this.NewDate = newDate;
        }

        public string PropertyName
        {
            get;
            internal set;
        }

        public Object NewDate
        {
            get;
            internal set;
        }
    }

    public class UI
    {
        /// <summary>
        /// This signature matches the MessageBox.Show overload that takes owner, text, caption,
        /// buttons, icon and default button. Control.Invoke needs a delegate, and it passes its
        /// object array in this same order.
        /// </summary>
        delegate DialogResult MessageBoxShow(
IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton);
        static MessageBoxShow messageBox = MessageBox.Show;

        /// <summary>
        /// The title comes from resources by default. Setting it changes the caption prefix of
        /// every later ShowError dialog.
        /// </summary>
        static string pTitle = UiResources.ProductTitle;
        public static string ProductTitle
        {
            get { return pTitle; }
            set { pTitle = value; }
        }

        /// <summary>
        /// 显示错误信息。
        /// </summary>
        /// <param name="ex">要显示的错误。</param>
        public static void ShowError(Form parent, Exception ex)
        {
            Utility.Logging.Log.Warning(ex, "ex error");

            // The detail text lists the message of the exception and of each inner exception,
            // outermost first, each followed by a separator line, and then a resource line.
            StringBuilder detailInfo = new StringBuilder();
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                detailInfo.AppendLine(e.Message);
                detailInfo.AppendLine("===================");
            }
            detailInfo.AppendLine(UiResources.VPUIDetailErrorInfo);

            // The basic text is ToString of the outer exception, which includes its type, stack
            // trace and inner exceptions, followed by a resource line.
            StringBuilder basicInfo = new StringBuilder();
            basicInfo.AppendLine(ex.ToString());
            basicInfo.AppendLine(UiResources.VPUIBasicErrorInfo);

            // Each pass shows the detail box. Yes there opens the basic box, Yes on the basic box
            // shows the detail box again, and any other answer returns. Both boxes make No the
            // default button, so pressing Enter ends the loop.
            while (true)
            {
                if (parent != null && !parent.IsDisposed)
                {
                    // From a thread other than the form's, the box must be shown through Invoke.
                    // Each outcome here returns or continues, so the direct calls below run only
                    // on the form's own thread.
                    if (parent.InvokeRequired)
                    {
                        if (DialogResult.Yes != (DialogResult)parent.Invoke(messageBox, new object[] { parent, detailInfo.ToString(), ProductTitle + UiResources.AlertTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2 }))
                        {
                            return;
                        }
                        else
                        {
                            if (DialogResult.Yes == (DialogResult)parent.Invoke(messageBox, new object[] { parent, basicInfo.ToString(), ProductTitle + UiResources.MessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2 }))
                            {
                                continue;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                }

                if (parent != null && !parent.IsDisposed)
                {
                    if (DialogResult.Yes != MessageBox.Show(parent, detailInfo.ToString(), ProductTitle + UiResources.AlertTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2))
                    {
                        return;
                    }
                    else
                    {
                        if (DialogResult.Yes == MessageBox.Show(parent, basicInfo.ToString(), ProductTitle + UiResources.MessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                        {
                            continue;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                // When the parent is null or disposed, the boxes are shown with no owner.
                if (DialogResult.Yes != MessageBox.Show(detailInfo.ToString(), ProductTitle + UiResources.AlertTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2))
                {
                    return;
                }
                else
                {
                    if (DialogResult.Yes == MessageBox.Show(basicInfo.ToString(), ProductTitle + UiResources.MessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }             
            }
        }

		/// <summary>
		/// Shows an error message through the error box of <see cref="ShowError(Form, Exception)"/>.
		/// </summary>
		public static void ShowError(Form parent, string message)
		{
			// Wrapping the text in an Exception makes the detail box show the text, and the basic
			// box show the wrapper's ToString.
			ShowError(parent, new Exception(message));
		}

		/// <summary>
		/// Shows an error message with the given caption when there is no parent window.
		/// </summary>
		public static void ShowError(string caption, string message)
		{
			MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Shows a message box owned by <paramref name="parent"/>, on its thread when called from another.
		/// </summary>
		public static DialogResult ShowMessage(Form parent, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// A null or disposed parent skips Invoke and goes to the direct call. The invoked call
			// passes Button1 as the default button, the same default the direct overload uses.
			if (parent != null && !parent.IsDisposed && parent.InvokeRequired)
			{
				return (DialogResult)parent.Invoke(messageBox, new object[] { parent, text, caption, buttons, icon, MessageBoxDefaultButton.Button1 });
			}
			return MessageBox.Show(parent, text, caption, buttons, icon);
		}

        public static String AppendSlash(String path)
        {
            // An empty string is returned unchanged rather than becoming "/". For example, "a"
            // becomes "a/" and "a/" stays as it is. A null path throws when Length is read.
            if (path.Length > 0)
            {
                if (!path.EndsWith("/"))
                {
                    path += "/";
                }
            }
            return path;
        }



        public static ListViewItem GetItemForEntity(ListView lv, VPModel.Entity entity)
        {
            // Linear scan that returns the first item whose Tag, cast to Entity, equals the
            // argument by ==, or null when none does. Passing null matches the first item whose
            // Tag is null or is not an Entity.
            foreach (ListViewItem l in lv.Items)
            {
                VPModel.Entity en = l.Tag as VPModel.Entity;
                if (en == entity)
                {
                    return l;
                }
            }
            return null;
        }
        #region Random Color

        /// <summary>
        /// Color list
        /// </summary>
        static List<Color> ColorList;

        /// <summary>
        /// One shared Random, so repeated calls draw from a single sequence instead of creating a
        /// new generator each time.
        /// </summary>
        static readonly Random random = new Random();

        /// <summary>
        /// Init color list
        /// </summary>
        static void InitColorList()
        {
            if (ColorList == null)
            {
                // The capacity is only a starting size; the list takes every public static Color
                // property found.
                ColorList = new List<Color>(140);
                Type t = typeof(Color);
                PropertyInfo[] propList = t.GetProperties(BindingFlags.Public | BindingFlags.Static);
                foreach (PropertyInfo p in propList)
                {
                    if (p.PropertyType == typeof(Color))
                    {
                        // A static property ignores the target object passed to GetValue.
                        Color c = (Color)p.GetValue(t, null);
                        ColorList.Add(c);
                    }
                }
            }
        }

        /// <summary>
        /// Get Color name of given system color.
        /// </summary>
        /// <param name="colorParam">The system color.</param>
        /// <returns>The color name.</returns>
        public static String GetColorName(Color colorParam)
        {
            InitColorList();
            foreach (Color c in ColorList)
            {
                // Colors are matched by ARGB value, so an unnamed color with the same components
                // still gets a name. When several named colors share a value, the first in list
                // order wins. A color with no match, such as FromArgb(1, 2, 3), falls back to the
                // resource Black text.
                if (c.ToArgb() == colorParam.ToArgb())
                {
                    return c.Name;
                }
            }
            return UiResources.Black;
        }

        /// <devdoc>

        ///    <para>

        ///       Creates a random Color from within the known list of colors.

        ///    </para>

        /// </devdoc>

        public static Color GetRandomColor()
        {
            InitColorList();
            // The upper bound of Next is exclusive, so the index runs from 0 to Count - 1.
            return ColorList[random.Next(0, ColorList.Count)];
        }

        #endregion
    }

    #region list view 排序

    /// <summary>
    /// Sorts ListView items by one column's text. It orders them numerically when both values parse
    /// as doubles, or by check state when SortByCheck is on.
    /// </summary>
    public class ListViewItemComparer : System.Collections.IComparer
    {

        #region private value
        private readonly ListView parent;
        /// <summary>
        /// Zero-based column index, set by Sort and read by Compare.
        /// </summary>
        private int col;
        private bool sortByCheck = false;

        /// <summary>
        /// 作用与SortOrder.Ascending和SortOrder.Descending相反。
        /// </summary>
        private bool ascending = true;
        #endregion

        #region public
        public ListViewItemComparer(ListView lv)
        {
            parent = lv;
        }

        public bool SortByCheck
        {
            get { return sortByCheck; }
            set { sortByCheck = value; }
        }

        /// <summary>
        /// 实施排序。
        /// </summary>
        /// <param name="col">被排序的列标号。0表示第一列。</param>
        public void Sort(int col)
        {
            this.col = col;
            // The direction flips on every call, even when the column changes. Because it starts
            // as true, the first call sorts with ascending false, which swaps the operands in
            // Compare.
            ascending = !ascending;
            parent.BeginUpdate();
            try
            {
                // ListView.Sort uses the list's ListViewItemSorter, so this comparer takes effect
                // only when it is assigned there.
                parent.Sort();
            }
            finally
            {
                // EndUpdate is in finally so that redrawing resumes even if a comparison throws.
                parent.EndUpdate();
            }
        }
        #endregion
        #region IComparer Members

        public int Compare(object x, object y)
        {
            ListViewItem item1 = (ListViewItem)x;
            ListViewItem item2 = (ListViewItem)y;

            // An item that lacks the column compares equal. For example, col 2 against an item
            // with only two subitems returns 0.
            if (item1.SubItems.Count < col + 1 || item2.SubItems.Count < col + 1)
            {
                return 0;
            }

            // Checked items come before unchecked ones, and ties are ordered by item text. In this
            // mode both the column and the direction are ignored.
            if (sortByCheck)
            {
                if (item1.Checked)
                {
                    if (!item2.Checked)
                    {
                        return -1;
                    }
                }
                if (!item1.Checked)
                {
                    if (item2.Checked)
                    {
                        return 1;
                    }
                }
                return string.Compare(item1.Text, item2.Text);
            }

            string first = string.Empty;
            string second = string.Empty;
            // Descending order is made by swapping the operands, so the text result and the
            // numeric result below are both reversed.
            if (ascending)
            {
                first = item1.SubItems[col].Text;
                second = item2.SubItems[col].Text;
            }
            else
            {
                first = item2.SubItems[col].Text;
                second = item1.SubItems[col].Text;
            }

            // Text order is the fallback, and numeric order replaces it when both values parse.
            // For example, "9" then sorts before "10", although string.Compare puts "10" first.
            int result = string.Compare(first, second);

            double dfirst = GetDouble(first);
            double dsecond = GetDouble(second);
            if (!double.IsNaN(dfirst) && !double.IsNaN(dsecond))
            {
                if (dfirst > dsecond)
                {
                    result = 1;
                }
                else if (dfirst < dsecond)
                {
                    result = -1;
                }
                else
                {
                    result = 0;
                }
            }

            return result;
        }

        private static double GetDouble(object a)
        {
            double d = double.NaN;
            if (a != null)
            {
                // TryParse leaves d at 0 when it fails, so NaN is set again to mark a non-number.
                // Parsing uses the current culture.
                if (!double.TryParse(a.ToString(), out d))
                {
                    d = double.NaN;
                }
            }

            return d;
        }

        #endregion
    }

    #endregion
}
