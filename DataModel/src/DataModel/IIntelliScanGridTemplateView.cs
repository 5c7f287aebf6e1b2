namespace DataModel
{
	public interface IIntelliScanGridTemplateView : IGridView, ISerializableView
	{
	}
}
