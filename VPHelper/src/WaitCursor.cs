using System;
using System.Windows.Forms;

namespace VPHelper
{
	/// <summary>
	/// Shows the wait cursor while it lives.
	/// </summary>
	public sealed class WaitCursor : IDisposable
	{
		private readonly Cursor previous;

		public WaitCursor()
		{
			previous = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
		}

		public void Dispose()
		{
			Cursor.Current = previous;
		}
	}
}
