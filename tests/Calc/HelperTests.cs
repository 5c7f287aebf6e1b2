using System;
using VPHelper;
using Xunit;

namespace Tests.Calc
{
	public class HelperTests
	{
		[Fact]
		public void TimeEstimatesScaleTheTimeSoFarAndReadAsText()
		{
			// 5 of 10 done in a minute: about a minute more.
			TimeSpan left = TimeEstimateHelper.DetermineEstimatedTimeRemaining_TimeSpan(TimeSpan.FromMinutes(1), 10, 5);
			Assert.Equal(60, left.TotalSeconds, 0);

			Assert.Equal("About 5 minutes", TimeEstimateHelper.DetermineEstimatedTimeRemaining_String(new TimeSpan(0, 5, 30)));
			Assert.Equal("About 1 hour, 20 minutes", TimeEstimateHelper.DetermineEstimatedTimeRemaining_String(new TimeSpan(1, 20, 0)));
			Assert.Equal("2 hours 3 minutes 1 second", TimeEstimateHelper.TimeSpanFormat(new TimeSpan(2, 3, 1)));
		}
	}
}
