namespace Holders
{
	/// <summary>
	/// The mappers' message strings. Their encoded resource is not in the repository, so every
	/// message reads as the empty string.
	/// </summary>
	internal static class LocalizedStrings
	{
		internal static string VPADOInvalidEntity
		{
			get { return string.Empty; }
		}

		internal static string VPADONotImplemented
		{
			get { return string.Empty; }
		}

		internal static string TableNoRows
		{
			get { return string.Empty; }
		}

		internal static string LessonUnableToStore
		{
			get { return string.Empty; }
		}

		internal static string StartServiceUnableToStart
		{
			get { return string.Empty; }
		}
	}
}
