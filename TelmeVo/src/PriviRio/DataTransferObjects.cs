/*
 * Data contracts of the data service that the generated files name but do not hold: exchanges, the
 * pending tasks (a base task and the split and bar-delete tasks the downloader asks for), the
 * continuous-contract transition dates, and the grid filter and indicator item types the Intelliscan
 * contracts carry. Each holds the members its callers read or set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelmeVo.PriviRio
{
	[DataContract(Name="ExchangeDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class ExchangeDTO
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }
	}

	// An exchange's schedule as the service sends it (AppMgr.GetExchangeSchedules); no caller reads its members yet.
	[DataContract(Name="ExchangeScheduleDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class ExchangeScheduleDTO
	{
	}

	[DataContract(Name="TaskDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	[KnownType(typeof(TaskSymbolSplitDTO))]
	[KnownType(typeof(TaskDeleteBarDataDTO))]
	[KnownType(typeof(TaskArtifactUpdateDTO))]
	public class TaskDTO
	{
		[DataMember]
		public DateTime DateCreatedUTC { get; set; }

		[DataMember]
		public DateTime EffectiveDateUTC { get; set; }

		[DataMember]
		public TaskTypes TaskTypeId { get; set; }
	}

	[DataContract(Name="TaskSymbolSplitDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class TaskSymbolSplitDTO : TaskDTO
	{
		[DataMember]
		public int SymbolId { get; set; }
	}

	[DataContract(Name="TaskDeleteBarDataDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class TaskDeleteBarDataDTO : TaskDTO
	{
		[DataMember]
		public Shared.BarDuration DurationType { get; set; }

		[DataMember]
		public List<int> SymbolIds { get; set; }
	}

	// The artifact-update task: a data file the service has published in an artifact store.
	[DataContract(Name="TaskArtifactUpdateDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class TaskArtifactUpdateDTO : TaskDTO
	{
		[DataMember]
		public string ArtifactStoreName { get; set; }

		[DataMember]
		public string ArtifactStoreUrl { get; set; }

		[DataMember]
		public DateTime EndTime { get; set; }
	}

	// The times between which a symbol's bars can be fetched (GetEdgeTime).
	[DataContract(Name="EdgeTimeDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class EdgeTimeDTO
	{
		[DataMember]
		public DateTime? EarliestTimeToFetchData { get; set; }

		[DataMember]
		public DateTime? LatestTimeToFetchData { get; set; }
	}

	[DataContract(Name="ContinuousContractTransitionDatesDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class ContinuousContractTransitionDatesDTO
	{
		[DataMember]
		public List<ContinuousContractTransitionDateDTO> TransitionDates { get; set; }
	}

	[DataContract(Name="ContinuousContractTransitionDateDTO", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class ContinuousContractTransitionDateDTO
	{
		[DataMember]
		public int SymbolID { get; set; }

		[DataMember]
		public DateTime TransitionDate { get; set; }

		[DataMember]
		public string SymbolName { get; set; }
	}

	[DataContract(Name="GridFilterItem", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class GridFilterItem
	{
	}

	[DataContract(Name="IndicatorItemData", Namespace="http://schemas.datacontract.org/2004/07/BraleDex.DataService.Common.Interfaces")]
	public class IndicatorItemData
	{
	}
}
