namespace VPModel
{
	/// <summary>
	/// A day an exchange is closed; Exchange keeps its holidays by date.
	/// </summary>
	public class Holiday : SystemEntity
	{
		public override Entity New()
		{
			return new Holiday();
		}
	}
}
