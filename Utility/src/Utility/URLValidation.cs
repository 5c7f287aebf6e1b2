using System;

namespace Utility
{
	/// <summary>
	/// Checks that a text is an absolute web address.
	/// </summary>
	public static class URLValidation
	{
		public static bool IsValidUrl(string url)
		{
			Uri uri;
			return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
		}
	}
}
