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
			cmdParameters["@" + VPADODatabase.ID].Value = companyIndicator.Id;
			cmdParameters["@" + VPADODatabase.Symbol].Value = companyIndicator.ChartId;
			cmdParameters["@" + VPADODatabase.Date].Value = companyIndicator.IndicatorId;
			cmdParameters["@" + VPADODatabase.DataFileKey].Value = companyIndicator.Color;
			cmdParameters["@" + VPADODatabase.PerSymbolDataIndex].Value = companyIndicator.LineWidth;
			cmdParameters["@" + VPADODatabase.PerSymbolData].Value = companyIndicator.Threshold;
			cmdParameters["@" + VPADODatabase.HasAnyData].Value = companyIndicator.IsVisible;
			cmdParameters["@" + VPADODatabase.HasData].Value = companyIndicator.IsActive;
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

			companyIndicator.Id = GetGuid(i++);
			companyIndicator.ChartId = GetGuid(i++);
			companyIndicator.IndicatorId = GetGuid(i++);

			companyIndicator.Color = GetInt(i++);
			companyIndicator.LineWidth = GetInt(i++);

			companyIndicator.Threshold = GetDouble(i++);
			companyIndicator.IsVisible = GetBool(i++);
			companyIndicator.IsActive = GetBool(i++);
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

					row[VPADODatabase.ID] = entity.Id;
					row[VPADODatabase.Symbol] = entity.ChartId;
					row[VPADODatabase.Date] = entity.IndicatorId;
					row[VPADODatabase.DataFileKey] = entity.Color;
					row[VPADODatabase.PerSymbolDataIndex] = entity.LineWidth;
					row[VPADODatabase.PerSymbolData] = entity.Threshold;
					row[VPADODatabase.HasAnyData] = entity.IsVisible;
					row[VPADODatabase.HasData] = entity.IsActive;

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
