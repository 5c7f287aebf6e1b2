using System.Resources;

namespace GaldaZa.Resources
{
	/// <summary>
	/// Captions and labels of the shared controls (Resource.resx).
	/// </summary>
	internal static class Resource
	{
		internal static readonly ResourceManager ResourceManager = new ResourceManager("GaldaZa.Resources.Resource", typeof(Resource).Assembly);

		internal static class Captions
		{
			internal static string captionDateFrom
			{
				get
				{
					return ResourceManager.GetString("captionDateFrom");
				}
			}
		}

		internal static class Label
		{
			internal static string lblErrorInvalidDate
			{
				get
				{
					return ResourceManager.GetString("lblErrorInvalidDate");
				}
			}

			internal static string lblWarning
			{
				get
				{
					return ResourceManager.GetString("lblWarning");
				}
			}
		}
	}
}
