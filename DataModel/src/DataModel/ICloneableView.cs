namespace DataModel
{
	public interface ICloneableView
	{
		void CopyTo(IView view);
	}
}
