namespace DataModel
{
	public interface IGridRowView
	{
	}
}
