using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using VPModel;
using Xunit;

namespace Tests.Model
{
	public class ModelTests
	{
		[Fact]
		public void WorkspaceWithAChartViewIsSavedAndLoaded()
		{
			var workspace = new Workspace { Name = "Grains", ChartLeft = 20 };
			var view = new View { MarketId = 7, Ordinal = 1, WorkspaceId = workspace.Id };
			view.Chart.Zoom = 3;
			view.Chart.FontColor = 0x123456;
			workspace.Views.Add(view.Ordinal, view);

			// as the workspace tree exports and imports workspaces
			var serializer = new DataContractSerializer(typeof(List<Workspace>));
			var text = new StringWriter();
			using (var writer = new XmlTextWriter(text))
			{
				serializer.WriteObject(writer, new List<Workspace> { workspace });
			}
			List<Workspace> loaded;
			using (var reader = XmlReader.Create(new StringReader(text.ToString())))
			{
				loaded = (List<Workspace>)serializer.ReadObject(reader);
			}

			var copy = Assert.Single(loaded);
			Assert.Equal("Grains", copy.Name);
			Assert.Equal(20, copy.ChartLeft);
			var copyView = copy.Views[1];
			Assert.Equal(view.Id, copyView.Id);
			Assert.Equal(7, copyView.MarketId);
			Assert.Equal(EViewType.Chart, copyView.CurrentViewType);
			Assert.Same(copyView.Chart, copyView.CurrentView);
			Assert.Equal(3, copyView.Chart.Zoom);
			Assert.Equal(0x123456, copyView.Chart.FontColor);
		}

		[Fact]
		public void PagingMovesOverTradingDaysAndMarksTheViewDirty()
		{
			var view = new View();
			for (var day = new DateTime(2024, 1, 1); day.Month == 1; day = day.AddDays(1))
			{
				if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
				{
					view.ViewableData.Add(day, new ContractData { DataDate = day });
				}
			}
			view.DataBegin = new DateTime(2024, 1, 1);
			view.DataEnd = new DateTime(2024, 1, 31);
			view.Chart.DisplayRange = EDisplayRange.Custom;
			view.DataFrom = new DateTime(2024, 1, 8);
			view.DataTo = new DateTime(2024, 1, 12);
			view.IsDirty = false;

			Assert.Equal(new DateTime(2024, 1, 15), view.NearestNextDate(new DateTime(2024, 1, 13)));
			Assert.Equal(new DateTime(2024, 1, 12), view.NearestPreviousDate(new DateTime(2024, 1, 14)));
			view.NextPage();
			Assert.Equal(new DateTime(2024, 1, 12), view.DataFrom);
			Assert.Equal(new DateTime(2024, 1, 18), view.DataTo);
			Assert.True(view.IsDirty);

			view.IsDirty = false;
			view.Chart.Zoom = 5;
			Assert.True(view.ZoomIn());
			Assert.Equal(4, view.Chart.Zoom);
			Assert.True(view.IsDirty);
		}

		[Fact]
		public void MarketRollsToTheNearestContract()
		{
			var market = new Market();
			foreach (var delivery in new[] { new DateTime(2024, 3, 15), new DateTime(2024, 6, 14), new DateTime(2024, 9, 13), Contract.ContinuousDate })
			{
				market.Contracts.Add(delivery, new Contract { DeliveryDate = delivery });
			}

			Assert.Equal(new DateTime(2024, 6, 14), market.GetContract(new DateTime(2024, 5, 1)).DeliveryDate);
			Assert.Equal(new DateTime(2024, 9, 13), market.GetContract(new DateTime(2024, 8, 20)).DeliveryDate);
			Assert.Equal(Contract.ContinuousDate, market.GetContract(Contract.ContinuousDate).DeliveryDate);
		}
	}
}
