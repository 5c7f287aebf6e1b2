/*
 * Maps chart indicator entities to and from the database and mirrors the cached set in an
 * in-memory DataTable. AddParameters copies one entity's fields into named SQL parameters,
 * FillEntity reads the current result row back by column position, and ApplyCache rebuilds Table
 * from the cache's values. Table must exist before ApplyCache runs, since ApplyCache uses it
 * without a null check.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using VPExceptions;
using VPModel;


namespace Holders
{
	sealed class ChartIndicatorMapper : EntityDataAccess
	{
		private ChartIndicatorMapper()
		{
		}

		/// <summary>
		/// The single shared instance, created when the class is first used; the private
		/// constructor prevents any other.
		/// </summary>
		private static readonly ChartIndicatorMapper instance = new ChartIndicatorMapper();
		public static ChartIndicatorMapper Instance
		{
			get { return instance; }
		}

		protected override void AddParameters(Entity entity, SqlParameterCollection cmdParameters)
		{
			ChartIndicator companyIndicator = entity as ChartIndicator;
			if (companyIndicator == null)
				throw new DataAccessException(LocalizedStrings.VPADOInvalidEntity);

			// Each parameter name is "@" plus the column name, so the command must already hold a
			// parameter of that name or the indexer throws.
			cmdParameters["@" + VPADODatabase.ID].Value = companyIndicator.ID;
			cmdParameters["@" + VPADODatabase.Symbol].Value = companyIndicator.Company;
			cmdParameters["@" + VPADODatabase.Date].Value = companyIndicator.Date;
			cmdParameters["@" + VPADODatabase.DataFileKey].Value = companyIndicator.DataFileKey;
			cmdParameters["@" + VPADODatabase.PerSymbolDataIndex].Value = companyIndicator.PerSymbolDataIndex;
			cmdParameters["@" + VPADODatabase.PerSymbolData].Value = companyIndicator.PerSymbolData;
			cmdParameters["@" + VPADODatabase.HasAnyData].Value = companyIndicator.HasAnyData;
			cmdParameters["@" + VPADODatabase.HasData].Value = companyIndicator.HasData;
		}

		protected override internal void FillEntity(Entity entity)
		{
			ChartIndicator companyIndicator = entity as ChartIndicator;
			if (!(entity is ChartIndicator))
				throw new DataAccessException(LocalizedStrings.VPADOInvalidEntity);

			// Columns are read by position, so the query must return them in exactly this order:
			// ID at 0, Symbol at 1, Date at 2, DataFileKey at 3, PerSymbolDataIndex at 4,
			// PerSymbolData at 5, HasAnyData at 6 and HasData at 7.
			int i = 0;

			companyIndicator.ID = GetGuid(i++);
			companyIndicator.Company = GetGuid(i++);
			companyIndicator.Date = GetGuid(i++);

			companyIndicator.DataFileKey = GetInt(i++);
			companyIndicator.PerSymbolDataIndex = GetInt(i++);

			companyIndicator.PerSymbolData = GetDouble(i++);
			companyIndicator.HasAnyData = GetBool(i++);
			companyIndicator.HasData = GetBool(i++);
		}

		protected override void FillEntityFromRow(DataRow row, Entity entity)
		{
			throw new VPImplementationError();
		}

		protected override void OnNotImplemented()
		{
			// The schema is built only once; later calls keep the existing table and its rows.
			if (Table == null)
			{
				Table = new DataTable(VPADODatabase.CompanyIndicators);

				Table.Columns.Add(VPADODatabase.ID, typeof(System.Guid));
				Table.Columns.Add(VPADODatabase.Symbol, typeof(System.Guid));
				Table.Columns.Add(VPADODatabase.Date, typeof(System.Guid));
				Table.Columns.Add(VPADODatabase.DataFileKey, typeof(int));
				Table.Columns.Add(VPADODatabase.PerSymbolDataIndex, typeof(int));
				Table.Columns.Add(VPADODatabase.PerSymbolData, typeof(double));
				Table.Columns.Add(VPADODatabase.HasAnyData, typeof(bool));
				Table.Columns.Add(VPADODatabase.HasData, typeof(bool));
			}
		}

		protected override void ApplyCache(Hashtable hashTable)
		{
			// Clearing first makes the table an exact copy of the cache, so entries removed from
			// the cache do not linger.
			Table.Rows.Clear();

			System.Collections.IEnumerator enumerator = hashTable.Values.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					// Every cached value must be a ChartIndicator, or the cast throws midway and
					// leaves only the rows added so far.
					var entity = (ChartIndicator)enumerator.Current;

					DataRow row = Table.NewRow();

					row[VPADODatabase.ID] = entity.ID;
					row[VPADODatabase.Symbol] = entity.Company;
					row[VPADODatabase.Date] = entity.Date;
					row[VPADODatabase.DataFileKey] = entity.DataFileKey;
					row[VPADODatabase.PerSymbolDataIndex] = entity.PerSymbolDataIndex;
					row[VPADODatabase.PerSymbolData] = entity.PerSymbolData;
					row[VPADODatabase.HasAnyData] = entity.HasAnyData;
					row[VPADODatabase.HasData] = entity.HasData;

					Table.Rows.Add(row);
				}
			}
			finally
			{
				// Disposes the enumerator when it supports it, as a foreach loop would.
				System.IDisposable disposable = enumerator as System.IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
	}
}
