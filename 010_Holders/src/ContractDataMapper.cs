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
			p [StringTable.ReadString (1921)].Value = o.ContractId;
			p [StringTable.ReadString (4856)].Value = o.ProviderId;
			p [StringTable.ReadString (4879)].Value = o.DateEffective;
			p [StringTable.ReadString (4898)].Value = o.SharesAmount;
			p [StringTable.ReadString (4919)].Value = o.SharesAmountG;
			p [StringTable.ReadString (4940)].Value = o.LifeAmount;
			p [StringTable.ReadString (4959)].Value = o.LifeAmountG;
			p [StringTable.ReadString (4982)].Value = o.VisionAmount;
			p [StringTable.ReadString (4997)].Value = o.VisionAmountG;
			p [StringTable.ReadString (5024)].Value = o.VisionFramesAmount;
			p [StringTable.ReadString (5037)].Value = o.VisionFramesAmountG;
			p [StringTable.ReadString (5048)].Value = o.ContactLensAmount;
			p [StringTable.ReadString (5061)].Value = o.ContactLensAmountG;
			p [StringTable.ReadString (5074)].Value = o.OtherAmount;
			p [StringTable.ReadString (5095)].Value = o.IsUsingGroupProducts;
			p [StringTable.ReadString (5122)].Value = o.IsUsingGroupAccessories;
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
			o.ContractId = GetGuid (i++);
			o.ProviderId = GetLong (i++);
			o.DateEffective = GetDateTime (i++);
			o.SharesAmount = GetDouble (i++);
			o.SharesAmountG = GetDouble (i++);
			o.LifeAmount = GetDouble (i++);
			o.LifeAmountG = GetDouble (i++);
			o.VisionAmount = GetDouble (i++);
			o.VisionAmountG = GetDouble (i++);
			o.VisionFramesAmount = GetDouble (i++);
			o.VisionFramesAmountG = GetDouble (i++);
			o.ContactLensAmount = GetDouble (i++);
			o.ContactLensAmountG = GetDouble (i++);
			o.OtherAmount = GetDouble (i++);
			o.IsUsingGroupProducts = GetBool (i++);
			o.IsUsingGroupAccessories = GetBool (i++);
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
				Table.Columns.Add (new DataColumn (StringTable.ReadString (5147), typeof (Guid)));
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
				row [StringTable.ReadString (2068)] = o.ContractId;
				row [StringTable.ReadString (5147)] = o.ProviderId;
				row [StringTable.ReadString (5168)] = o.DateEffective;
				row [StringTable.ReadString (5185)] = o.SharesAmount;
				row [StringTable.ReadString (5204)] = o.SharesAmountG;
				row [StringTable.ReadString (5223)] = o.LifeAmount;
				row [StringTable.ReadString (5240)] = o.LifeAmountG;
				row [StringTable.ReadString (5261)] = o.VisionAmount;
				row [StringTable.ReadString (5274)] = o.VisionAmountG;
				row [StringTable.ReadString (5299)] = o.VisionFramesAmount;
				row [StringTable.ReadString (5310)] = o.VisionFramesAmountG;
				row [StringTable.ReadString (5319)] = o.ContactLensAmount;
				row [StringTable.ReadString (5330)] = o.ContactLensAmountG;
				row [StringTable.ReadString (5341)] = o.OtherAmount;
				row [StringTable.ReadString (5360)] = o.IsUsingGroupProducts;
				row [StringTable.ReadString (5385)] = o.IsUsingGroupAccessories;
				// Each row is added only after all sixteen columns are set, so no half-filled row
				// is ever added.
				Table.Rows.Add (row);
			}
		}

		#endregion  VPADO Methods
	}
}
