namespace CyriRa
{
	/// <summary>
	/// The grid view's texts (src/Resources/Grid.resx).
	/// </summary>
	internal static partial class Resources
	{
		private static global::System.Resources.ResourceManager gridResourceMan;

		internal static global::System.Resources.ResourceManager GridResourceManager
		{
			get
			{
				if (gridResourceMan == null)
				{
					gridResourceMan = new global::System.Resources.ResourceManager("CyriRa.Resources.Grid", typeof(Resources).Assembly);
				}
				return gridResourceMan;
			}
		}

		internal static string Space_X2014_X_Space
		{
			get { return GridResourceManager.GetString("Space_X2014_X_Space"); }
		}

		internal static string Comma_Space
		{
			get { return GridResourceManager.GetString("Comma_Space"); }
		}

		internal static string HeaderDateSeparator
		{
			get { return GridResourceManager.GetString("HeaderDateSeparator"); }
		}

		internal static string HeaderGridSuffix
		{
			get { return GridResourceManager.GetString("HeaderGridSuffix"); }
		}

		internal static string TitleDateSeparator
		{
			get { return GridResourceManager.GetString("TitleDateSeparator"); }
		}

		internal static string TitleGridSuffix
		{
			get { return GridResourceManager.GetString("TitleGridSuffix"); }
		}

		internal static string Space
		{
			get { return GridResourceManager.GetString("Space"); }
		}

		internal static string GridName
		{
			get { return GridResourceManager.GetString("GridName"); }
		}

		internal static string GridTableName
		{
			get { return GridResourceManager.GetString("GridTableName"); }
		}

		internal static string DateColumnKey
		{
			get { return GridResourceManager.GetString("DateColumnKey"); }
		}

		internal static string NA
		{
			get { return GridResourceManager.GetString("NA"); }
		}

		internal static string DateFormat
		{
			get { return GridResourceManager.GetString("DateFormat"); }
		}

		internal static string Filter_XML_files__xml__X7C_X2A_X2Exml
		{
			get { return GridResourceManager.GetString("Filter_XML_files__xml__X7C_X2A_X2Exml"); }
		}

		internal static string Filter_EXCEL_files__xlsx_X7C_X2A_X2Exlsx
		{
			get { return GridResourceManager.GetString("Filter_EXCEL_files__xlsx_X7C_X2A_X2Exlsx"); }
		}

		internal static string InvalidView
		{
			get { return GridResourceManager.GetString("InvalidView"); }
		}

		internal static string StatAlert
		{
			get { return GridResourceManager.GetString("StatAlert"); }
		}

		internal static string Negative
		{
			get { return GridResourceManager.GetString("Negative"); }
		}

		internal static string Properties
		{
			get { return GridResourceManager.GetString("Properties"); }
		}

		internal static string View
		{
			get { return GridResourceManager.GetString("View"); }
		}

		internal static string Raw_Data
		{
			get { return GridResourceManager.GetString("Raw_Data"); }
		}

		internal static string Crop_Coefficients
		{
			get { return GridResourceManager.GetString("Crop_Coefficients"); }
		}

		internal static string Export_to_EXCEL
		{
			get { return GridResourceManager.GetString("Export_to_EXCEL"); }
		}

		internal static string Export_to_XML
		{
			get { return GridResourceManager.GetString("Export_to_XML"); }
		}

		internal static string Maximize_View
		{
			get { return GridResourceManager.GetString("Maximize_View"); }
		}

		internal static string Restore_View
		{
			get { return GridResourceManager.GetString("Restore_View"); }
		}

		internal static string Empty
		{
			get { return GridResourceManager.GetString("Empty"); }
		}

		internal static string Grid
		{
			get { return GridResourceManager.GetString("Grid"); }
		}
	}
}
