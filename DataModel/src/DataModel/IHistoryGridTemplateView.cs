namespace DataModel
{
	public interface IHistoryGridTemplateView : ITimeSeriesView, IGridView, ISerializableView
	{
	}
}
