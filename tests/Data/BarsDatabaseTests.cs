using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using DataAccess;
using DataModel;
using Shared;
using Xunit;

namespace Tests.Data
{
	[Collection("Work folder")]
	public class BarsDatabaseTests
	{
		static PBar Bar(int symbolId, DateTime day, float close)
		{
			return new PBar { SymbolId = symbolId, Duration = BarDuration.Day, StartTime = day, Open = close - 1, High = close + 2, Low = close - 2, Close = close, Volume = 100 + close, OpenInterest = 7 };
		}

		static void Write(BarsSchemaManager bars, params PBar[] pBars)
		{
			bars.FastBarSymbolInsert(pBars);
			bars.FastBarSymbolInsertClose();
		}

		static List<PBar> Read(BarsSchemaManager bars, int symbolId)
		{
			return bars.LoadPBars("SymbolId = " + symbolId + " AND Duration = 7").Cast<PBar>().OrderBy(b => b.Key).ToList();
		}

		[Fact]
		public void ANewBarsDatabaseIsCreatedInTheDatabaseFolder()
		{
			using (var folder = new WorkFolder())
			using (var bars = new BarsSchemaManager())
			{
				Assert.True(folder.Holds(bars.DataSource));
				Assert.True(File.Exists(bars.DataSource));
				Assert.True(bars.IsNewDatabase());
				Assert.False(bars.AnyPBars());
			}
		}

		[Fact]
		public void BarsWrittenAreReadBackByTheNextStart()
		{
			using (var folder = new WorkFolder())
			{
				var day = new DateTime(2024, 5, 6);
				var predicted = Bar(1, day.AddDays(2), 12);
				// The downloader sets every prediction of a bar or none.
				predicted.PHigh = 15;
				predicted.PLow = 9;
				predicted.PTypical = predicted.PTypical2 = predicted.PTypical3 = 12;
				predicted.PStrength = predicted.PRelativeStrength = 5;
				using (var bars = new BarsSchemaManager())
				{
					Write(bars, Bar(1, day, 10), Bar(1, day.AddDays(1), 11), predicted, Bar(2, day, 50), Bar(2, day.AddDays(1), 51));
				}

				using (var bars = new BarsSchemaManager())
				{
					Assert.False(bars.IsNewDatabase());
					var first = Read(bars, 1);
					Assert.Equal(new[] { day, day.AddDays(1), day.AddDays(2) }, first.Select(b => b.StartTime));
					Assert.Equal(new float[] { 10, 11, 12 }, first.Select(b => b.Close));
					Assert.Equal(new float[] { 110, 111, 112 }, first.Select(b => b.Volume));
					Assert.All(first, b => Assert.Equal(BarDuration.Day, b.Duration));
					Assert.Equal(15f, first[2].PHigh);
					Assert.Equal(9f, first[2].PLow);
					Assert.Equal(5f, first[2].PStrength);
					Assert.Equal(new float[] { 50, 51 }, Read(bars, 2).Select(b => b.Close));

					var latest = bars.GetLatestBarDateTime(new[] { 1, 2, 3 });
					Assert.Equal(day.AddDays(2), latest[1]);
					Assert.Equal(day.AddDays(1), latest[2]);
					Assert.False(latest.ContainsKey(3));
				}
			}
		}

		[Fact]
		public void BarsAreKeyedByMinutesFrom1970()
		{
			using (var folder = new WorkFolder())
			using (var bars = new BarsSchemaManager())
			{
				var day = new DateTime(2024, 5, 6);
				Write(bars, Bar(4, day, 10));
				var row = bars.GetSingleRowValues("SELECT StartTime, Duration FROM PBar WHERE SymbolId = 4");
				Assert.Equal((long)Entity.ConvertDateToKey(day), row[0]);
				Assert.Equal((long)(day - new DateTime(1970, 1, 1)).TotalMinutes, row[0]);
				Assert.Equal((long)BarDuration.Day, row[1]);
			}
		}

		[Fact]
		public void NewBarsReplaceAllStoredBarsFromTheirFirstDayOn()
		{
			using (var folder = new WorkFolder())
			using (var bars = new BarsSchemaManager())
			{
				var day = new DateTime(2024, 5, 6);
				Write(bars, Bar(1, day, 10), Bar(1, day.AddDays(1), 11), Bar(1, day.AddDays(3), 13));
				Write(bars, Bar(1, day.AddDays(1), 21), Bar(1, day.AddDays(2), 22));
				Assert.Equal(new float[] { 10, 21, 22 }, Read(bars, 1).Select(b => b.Close));

				// A single bar whose open is -1 only clears the bars from its day on.
				var clear = Bar(1, day.AddDays(1), 0);
				clear.Open = -1;
				Write(bars, clear);
				Assert.Equal(new float[] { 10 }, Read(bars, 1).Select(b => b.Close));
			}
		}

		[Fact]
		public void PurgeDropsBarsOlderThanTheDurationKeepsAndMarksTheFirstKept()
		{
			using (var folder = new WorkFolder())
			using (var bars = new BarsSchemaManager())
			{
				var old = DateTime.Today.AddYears(-6);
				var kept = DateTime.Today.AddYears(-1);
				Write(bars, Bar(1, old, 10), Bar(1, kept, 11), Bar(1, kept.AddDays(1), 12));
				var purge = typeof(BarsSchemaManager).GetMethod("PurgeOldRecords", BindingFlags.Instance | BindingFlags.NonPublic);

				purge.Invoke(bars, null);
				Assert.Equal(3, Read(bars, 1).Count);

				bars.AllowPurge = true;
				purge.Invoke(bars, null);
				Assert.Equal(new[] { kept, kept.AddDays(1) }, Read(bars, 1).Select(b => b.StartTime));
				var marks = bars.GetValuesAsTable("SELECT Mark FROM PBar ORDER BY StartTime").Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0]));
				Assert.Equal(new[] { (int)PBar.RangeMark.Start, (int)PBar.RangeMark.None }, marks);
			}
		}

		[Fact]
		public void ResetEmptiesTheDatabase()
		{
			using (var folder = new WorkFolder())
			using (var bars = new BarsSchemaManager())
			{
				Write(bars, Bar(1, new DateTime(2024, 5, 6), 10));
				Assert.True(bars.AnyPBars());
				bars.Reset();
				Assert.False(bars.AnyPBars());
				Assert.True(File.Exists(bars.DataSource));
			}
		}
	}
}
