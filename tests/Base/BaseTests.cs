using System;
using System.IO;
using System.Linq;
using System.Xml;
using DataModel;
using Shared;
using Utility.Helpers;
using Xunit;

namespace Tests.Base
{
	public class BarTests
	{
		[Fact]
		public void DurationStartsAndNextBars()
		{
			var time = new DateTime(2024, 3, 14, 10, 38, 20);
			Assert.Equal(new DateTime(2024, 3, 14, 10, 30, 0), BarHelper.GetDurationStart(BarDuration.Minute15, time));
			Assert.Equal(new DateTime(2024, 3, 14, 8, 0, 0), BarHelper.GetDurationStart(BarDuration.Hour4, time));
			Assert.Equal(new DateTime(2024, 3, 1), BarHelper.GetDurationStart(BarDuration.Month, time));
			Assert.Equal(new DateTime(2024, 3, 15), BarHelper.GetNextStartTime(BarDuration.Day, time.Date));
			Assert.Equal(TimeSpan.FromHours(4), BarHelper.GetDurationTime(BarDuration.Hour4));
			Assert.Throws<ArgumentException>(() => BarHelper.GetDurationStart(BarDuration.None, time));
		}

		[Fact]
		public void DateKeysCountMinutesFrom1970()
		{
			var time = new DateTime(2024, 3, 14, 10, 30, 0);
			var key = BarHelper.ConvertDateToKey(time);
			Assert.Equal((int)(time - new DateTime(1970, 1, 1)).TotalMinutes, key);
			Assert.Equal(time, BarHelper.ConvertKeyToDate(key));
			Assert.Equal(key, Entity.ConvertDateToKey(time));
			Assert.Equal(time, Entity.ConvertKeyToDate(key));
			Assert.Equal(DateTime.MinValue, BarHelper.ConvertKeyToDate(0));
		}

		[Fact]
		public void MatchingBarsFillGapsFromTheBarJustBefore()
		{
			Func<int, float, PBar> bar = (day, close) => new PBar { StartTime = new DateTime(2024, 1, day), Close = close };
			var primary = new[] { 1, 2, 4, 6 }.Select(day => (IBar)bar(day, 0));
			var other = new[] { bar(1, 10), bar(2, 20), bar(3, 30), bar(5, 50) };
			var matched = BarHelper.GetMatchingBars(primary, other).ToList();
			Assert.Equal(new[] { 1, 2, 4, 6 }, matched.Select(b => b.StartTime.Day));
			Assert.Equal(new float[] { 10, 20, 30, 50 }, matched.Select(b => b.Close));
			var listed = BarHelper.GetMatchingBars(primary.ToList(), other.Cast<IBar>().ToList());
			Assert.Equal(new float[] { 10, 20, 30, 50 }, listed.Select(b => b.Close));
			var sorted = BarHelper.GetMatchingBars(primary.ToSortedList(b => b.Key), other.Cast<IBar>().ToSortedList(b => b.Key));
			Assert.Equal(new float[] { 10, 20, 30, 50 }, sorted.Values.Select(b => b.Close));
		}

		[Fact]
		public void APriceShownInCentsSplitsIntoPointsAndTicks()
		{
			double points, ticks;
			// one part a point, as GetPriceString reads the pair back
			PointTickHelper.PointsTicks(80.25, DisplayFactor.Cents, out points, out ticks);
			Assert.Equal("80^0", PointTickHelper.GetPriceString(points, ticks, DisplayFactor.Cents));
		}
	}

	public class EntityTests
	{
		[Fact]
		public void ChartTracksChangesAndRejectsThem()
		{
			var chart = new Chart { Name = "Gold", Duration = BarDuration.Day };
			chart.EndConstructing();
			Assert.False(chart.IsChanged);
			chart.Name = "Silver";
			Assert.True(chart.IsChanged);
			Assert.Equal(SavedState.Modified, chart.SavedState);
			chart.RejectChanges();
			Assert.Equal("Gold", chart.Name);
			Assert.False(chart.IsChanged);
			chart.Name = "Copper";
			chart.AcceptChanges();
			Assert.False(chart.IsChanged);
			Assert.Equal("Copper", chart.Name);
		}

		[Fact]
		public void ChartSavesToXmlAndLoadsBack()
		{
			var chart = new Chart { Name = "Gold", Duration = BarDuration.Week, Periods = 120, ShowGridlines = true };
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text))
			{
				writer.WriteStartElement("Chart");
				chart.WriteXml(writer);
				writer.WriteEndElement();
			}
			var loaded = new Chart();
			using (var reader = XmlReader.Create(new StringReader(text.ToString())))
			{
				reader.MoveToContent();
				loaded.ReadXml(reader);
			}
			Assert.Equal("Gold", loaded.Name);
			Assert.Equal(BarDuration.Week, loaded.Duration);
			Assert.Equal(120, loaded.Periods);
			Assert.True(loaded.ShowGridlines);
		}
	}

	public class PathManagerTests
	{
		[Fact]
		public void DatabasesLieUnderTheSharedDatabaseFolder()
		{
			var paths = ThreadsafeSingleton<PathManager>.Instance;
			Assert.Equal(Path.Combine(paths.TradeSharkDatabaseDirectory, "Bars.s3db"), paths.PreviousBarsDatabasePath);
			Assert.StartsWith(paths.TradeSharkCommonDocumentsDirectory, paths.TradeSharkDatabaseDirectory);
			Assert.EndsWith(".xml", paths.TradeSharkIndicatorsFilePath);
		}
	}
}
