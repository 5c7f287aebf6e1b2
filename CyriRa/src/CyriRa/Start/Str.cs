namespace CyriRa
{
	/// <summary>
	/// The view operations of the main window's background loading, on the model's view.
	/// </summary>
	internal static class Str
	{
		internal static void RemoveView(VPModel.View view)
		{
			view.RaiseRemove();
		}

		internal static void SetCancelled(VPModel.View view, bool cancelled)
		{
			view.FailedToLoad = cancelled;
		}

		internal static void FireContractChanged(VPModel.View view)
		{
			view.RaiseViewableDataChanged();
		}

		internal static void SetDirty(VPModel.View view, bool dirty)
		{
			view.IsDirty = dirty;
		}
	}
}
