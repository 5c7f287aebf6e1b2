using System;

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

		// The holiday as 010's HolidayMapper reads and writes it: the exchange, the name and the day
		// (the members DataModel.Holiday has), and when the row was made and last changed.
		public long ExchangeId { get; set; }

		public override string Name { get; set; }

		public DateTime Celebrated { get; set; }

		public DateTime Created { get; set; }

		public DateTime Updated { get; set; }
	}
}
