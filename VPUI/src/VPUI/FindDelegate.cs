namespace VPUI
{
	/// <summary>
	/// Handles <see cref="FindUserControl.Find"/> with the text to find.
	/// </summary>
	public delegate void FindDelegate(string text);
}
