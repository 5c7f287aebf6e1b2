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

			cmdParameters["@" + VPADODatabase.ID].Value = contract.ID;
			cmdParameters["@" + VPADODatabase.Title].Value = contract.Title;
			cmdParameters["@" + VPADODatabase.ContractId].Value = contract.ContractId;
			cmdParameters["@" + VPADODatabase.ChartUri].Value = contract.ChartUri;
			cmdParameters["@" + VPADODatabase.Overlayable].Value = contract.Overlayable;
			cmdParameters["@" + VPADODatabase.Zones].Value = contract.Zones;
		}

		protected override internal void FillEntity(Entity entity)
		{
			Contract contract = entity as Contract;
			if (!(entity is Contract))
				throw new DataAccessException(LocalizedStrings.VPADOInvalidEntity);

			// Columns are read in order from 0, so the query must return ID, Title, ContractId,
			// ChartUri, Overlayable and Zones in that sequence.
			int i = 0;

			contract.ID = GetLong(i++);
			contract.Title = GetLong(i++);
			contract.ContractId = GetLong(i++);
			contract.ChartUri = GetDateTime(i++);
			contract.Overlayable = GetDateTime(i++);
			contract.Zones = GetDateTime(i++);
		}

		protected override void FillEntityFromRow(DataRow row, Entity entity)
		{
			throw new VPImplementationError();
		}
	}
}
