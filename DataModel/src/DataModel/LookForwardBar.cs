/*
 * PBar subtype adding no members; it can be created empty or from an existing bar.
 */
namespace DataModel
{
	public class LookForwardBar : PBar
	{
		public LookForwardBar()
			: base()
		{
		}
		public LookForwardBar(PBar bar)
			: base(bar)
		{
		}
	}
}
