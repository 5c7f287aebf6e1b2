using System;
using System.Data;
using System.Linq;
using DataModel;

namespace DataAccess
{
	public partial class TradeSharkSchemaReader
	{
		/// <summary>
		/// Builds a template's view from its View row and the row of the view's own table (tableName)
		/// whose keyColumn holds the view's id; null when that table has no such row.
		/// </summary>
		// The call sites show no use for the flag beyond this: it is read as "fill the view from its rows", which all of them ask for.
		private T LoadTemplateViewFromViewRow<T>(DataRow viewRow, string tableName, string keyColumn, bool fill) where T : Entity, ISerializableView, new()
		{
			long viewId = Convert.ToInt64(viewRow["Id"]);
			DataRow entityRow = this[tableName].Select(string.Format("{0} = {1}", keyColumn, viewId)).FirstOrDefault();
			if (entityRow == null)
			{
				return null;
			}

			T view = new T();
			view.BeginConstructing();
			view.ID = viewId;
			if (fill)
			{
				this.FillTemplateView(view, viewRow, entityRow);
			}
			view.EndConstructing();
			return view;
		}
	}
}
