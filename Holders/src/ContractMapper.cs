/*
 * Moves contract entities between the database and memory: AddParameters writes an entity's six
 * fields into named SQL parameters, and FillEntity sets them from the current result row by column
 * position. Any entity that is not a Contract is rejected with a DataAccessException.
 */
using System.Data;
using System.Data.SqlClient;

using VPExceptions;
using VPModel;


namespace Holders
{
	sealed class ContractMapper : EntityDataAccess
	{
		private ContractMapper()
		{
		}

		/// <summary>
		/// One shared instance; the private constructor blocks any other.
		/// </summary>
		private static readonly ContractMapper instance = new ContractMapper();
		public static ContractMapper Instance
		{
			get { return instance; }
		}

		protected override void AddParameters(Entity entity, SqlParameterCollection cmdParameters)
		{
			Contract contract = entity as Contract;
			if (contract == null)
				throw new DataAccessException(LocalizedStrings.VPADOInvalidEntity);

			cmdParameters["@" + VPADODatabase.ID].Value = contract.Id;
			cmdParameters["@" + VPADODatabase.Title].Value = contract.MarketId;
			cmdParameters["@" + VPADODatabase.ContractId].Value = contract.ProviderId;
			cmdParameters["@" + VPADODatabase.ChartUri].Value = contract.DeliveryDate;
			cmdParameters["@" + VPADODatabase.Overlayable].Value = contract.LastUpdated;
			cmdParameters["@" + VPADODatabase.Zones].Value = contract.LastAccessed;
		}

		protected override internal void FillEntity(Entity entity)
		{
			Contract contract = entity as Contract;
			if (!(entity is Contract))
				throw new DataAccessException(LocalizedStrings.VPADOInvalidEntity);

			// Columns are read in order from 0, so the query must return ID, Title, ContractId,
			// ChartUri, Overlayable and Zones in that sequence.
			int i = 0;

			contract.Id = GetLong(i++);
			contract.MarketId = GetLong(i++);
			contract.ProviderId = GetLong(i++);
			contract.DeliveryDate = GetDateTime(i++);
			contract.LastUpdated = GetDateTime(i++);
			contract.LastAccessed = GetDateTime(i++);
		}

		protected override void FillEntityFromRow(DataRow row, Entity entity)
		{
			throw new VPImplementationError();
		}
	}
}
