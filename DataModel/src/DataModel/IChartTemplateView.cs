namespace DataModel
{
	public interface IChartTemplateView : ITimeSeriesView, ISerializableView
	{
		int TitleFlags { get; set; }
		string UISettings { get; set; }
		bool AddLine(Line line);
	}
}
