/*
 * A single shared mapper moves the four identifier fields of a CustomBand between the entity,
 * stored-procedure parameters and an in-memory DataTable. AddParameters copies the fields into a
 * caller-supplied parameter collection, and FillEntity gives a new entity its identifiers.
 * OnNotImplemented creates the shared Table once, and ApplyCache then refills it from a cache, so
 * the table must exist before ApplyCache runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VPModel;

namespace Holders
{
    /// <summary>
    /// Performs database operations on the CustomBand
    /// entity.
    /// </summary>
    internal sealed class CustomBandMapper : EntityDataAccess
    {
        /// <summary>
        /// Private constructor.
        /// </summary>
        private CustomBandMapper() {}


        /// <summary>
        /// Instance of this class.
        /// </summary>
        private static readonly CustomBandMapper instance = new CustomBandMapper(); 


        /// <summary>
        /// Gets the instance of this class.
        /// </summary>
        public static CustomBandMapper Instance
        {
            // The instance is built once when the type is initialized, so every caller shares one
            // mapper and one Table.
            get { return instance; }
        }

        /// <summary>
        /// Populates the given parameter collection with 
        /// values from the properties of the given entity instance.
        /// </summary>
        /// <param name="e">VPModel.Entity</param>
        /// <param name="coll">SqlParameterCollection</param>
        protected override void AddParameters(VPModel.Entity e, SqlParameterCollection coll)
        {
            CustomBand entity = e as CustomBand;
            // A null argument also fails this cast and throws here, before any parameter is
            // touched.
            if(entity == null) throw new Exception(LocalizedStrings.VPADOInvalidEntity);
            // Parameters are looked up by name, so the collection must already contain each one,
            // or the indexer throws.
            coll[StringTable.ReadString(1921)].Value = entity.Id;
            coll[StringTable.ReadString(1928)].Value = entity.ChartId;
            coll[StringTable.ReadString(5408)].Value = entity.Line1Id;
            coll[StringTable.ReadString(5425)].Value = entity.Line2Id;
        }

        /// <summary>
        /// Initializes the properties of the given entity instance with 
        /// their default identifier values.
        /// </summary>
        /// <param name="entity">VPModel.Entity</param>
        protected internal override void FillEntity(VPModel.Entity entity)
        {
            CustomBand entity_CustomBand = entity as CustomBand;
            // Testing the original argument rather than the cast result rejects both null and
            // other entity types.
            if( ! (entity is CustomBand)) 
            {
                throw new Exception(LocalizedStrings.VPADOInvalidEntity);
            }
            int i = 0; 
            // The counter hands GetGuid the indexes 0, 1, 2 and 3 in field order, so reordering
            // these lines changes which index each field gets.
            entity_CustomBand.Id = GetGuid(i++);
            entity_CustomBand.ChartId = GetGuid(i++);
            entity_CustomBand.Line1Id = GetGuid(i++);
            entity_CustomBand.Line2Id = GetGuid(i++);
        }


        /// <summary>
        /// Filling an entity from a data row is not supported 
        /// for this entity.
        /// </summary>
        /// <param name="row">System.Data.DataRow</param>
        /// <param name="e">VPModel.Entity</param>
        protected override void FillEntityFromRow(DataRow row, VPModel.Entity e)
        {
            // Any load path that fills CustomBand entities from rows ends with this exception.
            throw new NotSupportedException();
        }


        /// <summary>
        /// Initializes the DataTable used to store the entity 
        /// objects, obtained from querying the database.
        /// </summary>
        protected override void OnNotImplemented()
        {
            // The guard keeps an existing table and any rows already in it.
            if( Table == null ) 
            {
                Table = new DataTable(StringTable.ReadString(550));
                // All four columns are Guid-typed, so each field must be convertible to a Guid
                // when ApplyCache assigns it.
                Table.Columns.Add(new DataColumn(StringTable.ReadString(2068), typeof(System.Guid)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(2073), typeof(System.Guid)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(5442), typeof(System.Guid)));
                Table.Columns.Add(new DataColumn(StringTable.ReadString(5457), typeof(System.Guid)));
            }
        }

        /// <summary>
        /// Populates the DataTable with the entities in the 
        /// given Hashtable.
        /// </summary>
        /// <param name="objectList">System.Collections.Hashtable</param>
        protected override void ApplyCache(System.Collections.Hashtable objectList)
        {
            // Clearing first makes the table mirror the cache exactly, instead of piling up
            // duplicates over repeated calls.
            Table.Rows.Clear();
            // Only the values are used, and their order is unspecified, so row order is not
            // guaranteed; a value that is not a CustomBand throws on the cast.
            foreach(CustomBand entity in objectList.Values)
            {
                DataRow dRow = Table.NewRow();
                dRow[StringTable.ReadString(2068)] = entity.Id;
                dRow[StringTable.ReadString(2073)] = entity.ChartId;
                dRow[StringTable.ReadString(5442)] = entity.Line1Id;
                dRow[StringTable.ReadString(5457)] = entity.Line2Id;
                Table.Rows.Add(dRow);
            }
        }


    }
}
