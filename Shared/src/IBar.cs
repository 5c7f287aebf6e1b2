namespace Shared
{
	public interface IBar : IPredictiveBar
	{
		IBar New();
		float Open { get; }
		float High { get; }
		float Low { get; }
		float Close { get; }
		float OpenPrice { get; }
		float HighPrice { get; }
		float LowPrice { get; }
		float ClosePrice { get; }
		float Volume { get; }
		float OpenInterest { get; }
	}
}
