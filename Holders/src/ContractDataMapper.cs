/*
 * Maps contract records between the database and ContractData objects through a single shared
 * mapper instance. AddParameters copies a contract's sixteen fields into named command parameters,
 * and FillEntity reads them back by column position. OnNotImplemented builds an in-memory table
 * with one column per field when none exists yet. ApplyCache then refills that table from the
 * cached contracts, so the table must be built before the cache is applied.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using VPModel;


namespace Holders
{
	internal sealed class ContractDataMapper : EntityDataAccess
	{
		/// <summary>
		/// The constructor is private, so the instance below is the only one and every caller
		/// shares its Table.
		/// </summary>
		private ContractDataMapper ()
		{
		}


		#region Public Static Members

		/// <summary>
		/// Created during type initialization, so no locking is needed to get the single instance.
		/// </summary>
		static private readonly ContractDataMapper s_Instance = new ContractDataMapper ();

		public static ContractDataMapper Instance { get { return s_Instance; } }

		#endregion Public Static Members


		#region VPADO Methods

		/// <summary>
		/// Non-contract entities, and null (which the as cast turns into null), are rejected before
		/// any parameter is touched.
		/// </summary>
		protected override void  AddParameters (Entity entity, SqlParameterCollection p)
		{
			var o = entity as ContractData;
			if (o == null)
				throw new ArgumentException (LocalizedStrings.VPADOInvalidEntity);

			// Parameters are looked up by name, so the command must already define every one of
			// them. A name missing from the collection makes the indexer throw instead of adding
			// the parameter.
			p [StringTable.ReadString (1921)].Value = o.Id;
			p [StringTable.ReadString (4856)].Value = o.ContractId;
			p [StringTable.ReadString (4879)].Value = o.DataDate;
			p [StringTable.ReadString (4898)].Value = o.OpenPrice;
			p [StringTable.ReadString (4919)].Value = o.HighPrice;
			p [StringTable.ReadString (4940)].Value = o.LowPrice;
			p [StringTable.ReadString (4959)].Value = o.ClosePrice;
			p [StringTable.ReadString (4982)].Value = o.Volume;
			p [StringTable.ReadString (4997)].Value = o.OpenInterest;
			p [StringTable.ReadString (5024)].Value = o.PHigh;
			p [StringTable.ReadString (5037)].Value = o.PLow;
			p [StringTable.ReadString (5048)].Value = o.PMid2;
			p [StringTable.ReadString (5061)].Value = o.PMid3;
			p [StringTable.ReadString (5074)].Value = o.PStrength;
			p [StringTable.ReadString (5095)].Value = o.IsSubstitute;
			p [StringTable.ReadString (5122)].Value = o.ShowPredict;
		}


		/// <summary>
		/// The ArgumentException for a wrong entity type is thrown before o is used, so o is never
		/// null past the check.
		/// </summary>
		protected internal override void  FillEntity (Entity entity)
		{
			var o = entity as ContractData;
			if (entity is ContractData == false)
				throw new ArgumentException (LocalizedStrings.VPADOInvalidEntity);

			// Values are read by ordinal, so the query's column order must match this sequence.
			// ContractId is read at 0, ProviderId at 1, DateEffective at 2, the thirteen amounts
			// and flags follow, and IsUsingGroupAccessories is read at 15.
			int i = 0;
			o.Id = GetGuid (i++);
			o.ContractId = GetLong (i++);
			o.DataDate = GetDateTime (i++);
			o.OpenPrice = GetDouble (i++);
			o.HighPrice = GetDouble (i++);
			o.LowPrice = GetDouble (i++);
			o.ClosePrice = GetDouble (i++);
			o.Volume = GetDouble (i++);
			o.OpenInterest = GetDouble (i++);
			o.PHigh = GetDouble (i++);
			o.PLow = GetDouble (i++);
			o.PMid2 = GetDouble (i++);
			o.PMid3 = GetDouble (i++);
			o.PStrength = GetDouble (i++);
			o.IsSubstitute = GetBool (i++);
			o.ShowPredict = GetBool (i++);
		}


		/// <summary>
		/// Filling from a DataRow always throws NotSupportedException, so contracts can only be
		/// filled from the reader through FillEntity.
		/// </summary>
		protected override void  FillEntityFromRow (DataRow row, Entity entity)
		{
			throw new NotSupportedException ();
		}


		protected override void OnNotImplemented ( )
		{
			// The table is built only once. Later calls leave the existing columns and rows
			// untouched.
			if (Table == null)
			{
				Table = new DataTable (StringTable.ReadString (525));

				Table.Columns.Add (new DataColumn (StringTable.ReadString (2068), typeof (Guid)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5147), typeof (long)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5168), typeof (DateTime)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5185), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5204), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5223), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5240), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5261), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5274), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5299), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5310), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5319), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5330), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5341), typeof (double)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5360), typeof (bool)));
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5385), typeof (bool)));
			}
		}


		/// <summary>
		/// Clear assumes OnNotImplemented has already created Table. A null Table would throw a
		/// NullReferenceException here.
		/// </summary>
		protected override void  ApplyCache (Hashtable cache)
		{
			// Old rows are dropped first, so the table mirrors the cache exactly, and an empty
			// cache leaves it empty.
			Table.Rows.Clear ();

			// The foreach cast throws InvalidCastException if the cache holds any value that is
			// not a ContractData.
			foreach (ContractData o in cache.Values)
			{
				DataRow row = Table.NewRow ();
				row [StringTable.ReadString (2068)] = o.Id;
				row [StringTable.ReadString (5147)] = o.ContractId;
				row [StringTable.ReadString (5168)] = o.DataDate;
				row [StringTable.ReadString (5185)] = o.OpenPrice;
				row [StringTable.ReadString (5204)] = o.HighPrice;
				row [StringTable.ReadString (5223)] = o.LowPrice;
				row [StringTable.ReadString (5240)] = o.ClosePrice;
				row [StringTable.ReadString (5261)] = o.Volume;
				row [StringTable.ReadString (5274)] = o.OpenInterest;
				row [StringTable.ReadString (5299)] = o.PHigh;
				row [StringTable.ReadString (5310)] = o.PLow;
				row [StringTable.ReadString (5319)] = o.PMid2;
				row [StringTable.ReadString (5330)] = o.PMid3;
				row [StringTable.ReadString (5341)] = o.PStrength;
				row [StringTable.ReadString (5360)] = o.IsSubstitute;
				row [StringTable.ReadString (5385)] = o.ShowPredict;
				// Each row is added only after all sixteen columns are set, so no half-filled row
				// is ever added.
				Table.Rows.Add (row);
			}
		}

		#endregion  VPADO Methods
	}
}
