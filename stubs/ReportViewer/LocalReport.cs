// Stand-in for Microsoft.Reporting.WinForms LocalReport and its parameter and data source types: keeps the report's
// embedded resource name, data sources and parameters, and renders the rows as plain table pages (PNG images).
// Not the vendor's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
	public enum DisplayMode
	{
		Normal,
		PrintLayout
	}

	public enum ZoomMode
	{
		FullPage,
		Percent
	}

	public class Warning
	{
	}

	public class ReportParameter
	{
		private readonly StringCollection values = new StringCollection();

		public ReportParameter(string name, string value)
		{
			Name = name;
			values.Add(value);
		}

		public string Name { get; private set; }

		public StringCollection Values
		{
			get { return values; }
		}
	}

	public class ReportDataSource
	{
		public string Name { get; set; }

		/// <summary>A DataTable, BindingSource or list of objects.</summary>
		public object Value { get; set; }
	}

	public class ReportDataSourceCollection : IEnumerable
	{
		internal readonly List<ReportDataSource> List = new List<ReportDataSource>();

		public ReportDataSource this[int index]
		{
			get { return List[index]; }
		}

		public void Add(ReportDataSource item)
		{
			List.Add(item);
		}

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	public class RenderingCompleteEventArgs : EventArgs
	{
	}

	public class SubreportProcessingEventArgs : EventArgs
	{
		private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();

		public ReportDataSourceCollection DataSources
		{
			get { return dataSources; }
		}
	}

	public delegate void RenderingCompleteEventHandler(object sender, RenderingCompleteEventArgs e);

	public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

	public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);

	public class LocalReport
	{
		private const float DefaultPageWidth = 8.5f;
		private const float DefaultPageHeight = 11f;
		private const int Dpi = 96;
		private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
		private readonly List<ReportParameter> parameters = new List<ReportParameter>();

		public ReportDataSourceCollection DataSources
		{
			get { return dataSources; }
		}

		public string ReportEmbeddedResource { get; set; }

		public event SubreportProcessingEventHandler SubreportProcessing;

		/// <summary>Keeps the parameters; one with the same name as an earlier one replaces it.</summary>
		public void SetParameters(IEnumerable<ReportParameter> newParameters)
		{
			foreach (ReportParameter parameter in newParameters)
			{
				if (parameter == null)
				{
					continue;
				}
				parameters.RemoveAll(p => p.Name == parameter.Name);
				parameters.Add(parameter);
			}
		}

		public int GetTotalPages()
		{
			return Math.Max(1, Pages(DefaultPageWidth, DefaultPageHeight).Count);
		}

		/// <summary>Writes one PNG image per page through createStream; the format name is not looked at.</summary>
		public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
		{
			warnings = new Warning[0];
			float width = Inches(deviceInfo, "PageWidth", DefaultPageWidth);
			float height = Inches(deviceInfo, "PageHeight", DefaultPageHeight);
			List<List<string>> pages = Pages(width, height);
			for (int i = 0; i < pages.Count; i++)
			{
				Stream stream = createStream("page" + (i + 1).ToString(CultureInfo.InvariantCulture), "png", null, "image/png", true);
				using (Bitmap bitmap = new Bitmap((int)(width * Dpi), (int)(height * Dpi)))
				{
					bitmap.SetResolution(Dpi, Dpi);
					using (Graphics graphics = Graphics.FromImage(bitmap))
					using (Font font = new Font(FontFamily.GenericMonospace, 8f))
					{
						graphics.Clear(Color.White);
						float y = Dpi / 2f;
						foreach (string line in pages[i])
						{
							graphics.DrawString(line, font, Brushes.Black, Dpi / 2f, y);
							y += font.GetHeight(graphics);
						}
					}
					bitmap.Save(stream, ImageFormat.Png);
				}
				stream.Flush();
			}
		}

		/// <summary>The report as text lines: report name, parameters, then each data source's rows.</summary>
		internal List<string> Lines()
		{
			List<string> lines = HeaderLines();
			List<ReportDataSource> all = new List<ReportDataSource>(dataSources.List);
			SubreportProcessingEventArgs sub = new SubreportProcessingEventArgs();
			SubreportProcessing?.Invoke(this, sub);
			all.AddRange(sub.DataSources.List);
			foreach (ReportDataSource source in all)
			{
				lines.Add(string.Empty);
				lines.Add(source.Name ?? string.Empty);
				IList list = ListBindingHelper.GetList(source.Value) as IList;
				PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(source.Value);
				List<string> header = new List<string>();
				foreach (PropertyDescriptor property in properties)
				{
					header.Add(property.DisplayName);
				}
				lines.Add(string.Join(" | ", header.ToArray()));
				if (list == null)
				{
					continue;
				}
				foreach (object item in list)
				{
					List<string> cells = new List<string>();
					foreach (PropertyDescriptor property in properties)
					{
						cells.Add(Convert.ToString(property.GetValue(item), CultureInfo.CurrentCulture));
					}
					lines.Add(string.Join(" | ", cells.ToArray()));
				}
			}
			return lines;
		}

		/// <summary>The report name and one line per parameter.</summary>
		internal List<string> HeaderLines()
		{
			List<string> lines = new List<string>();
			lines.Add(ReportEmbeddedResource ?? string.Empty);
			foreach (ReportParameter parameter in parameters)
			{
				lines.Add(parameter.Name + ": " + string.Join(", ", ToArray(parameter.Values)));
			}
			return lines;
		}

		internal void Clear()
		{
			dataSources.List.Clear();
			parameters.Clear();
			ReportEmbeddedResource = null;
		}

		private List<List<string>> Pages(float width, float height)
		{
			int perPage = Math.Max(1, (int)((height - 1f) * Dpi / 12f));
			List<string> lines = Lines();
			List<List<string>> pages = new List<List<string>>();
			for (int i = 0; i < lines.Count; i += perPage)
			{
				pages.Add(lines.GetRange(i, Math.Min(perPage, lines.Count - i)));
			}
			return pages;
		}

		private static float Inches(string deviceInfo, string element, float fallback)
		{
			Match match = Regex.Match(deviceInfo ?? string.Empty, "<" + element + ">([0-9.]+)in</" + element + ">");
			float value;
			return match.Success && float.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value > 0 ? value : fallback;
		}

		private static string[] ToArray(StringCollection values)
		{
			string[] array = new string[values.Count];
			values.CopyTo(array, 0);
			return array;
		}
	}
}
