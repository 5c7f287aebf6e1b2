/*
 * Maps chart display settings between Chart entities and the database in three ways: AddParameters
 * copies one chart into named command parameters, FillEntity reads one result row by column
 * position, and ApplyCache writes every cached chart into an in-memory DataTable whose columns
 * OnNotImplemented defines. The font is the only non-scalar value. It travels as a BinaryFormatter
 * byte array, written with a plain formatter and read back through FontBinder. All three paths
 * share the same order of 21 fields, so a setting that is added or moved must be changed in each
 * path together. ApplyCache uses Table without a null check, and within this class only
 * OnNotImplemented creates it.
 */
using System;
using System.Collections;
using System.IO;
using VPModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Holders
{

    #region ChartMapper
    /// <summary>
    /// Sealed and reachable only through GetInstance, so every caller shares one mapper and, with
    /// it, the one Table that ApplyCache refills.
    /// </summary>
    internal sealed class ChartMapper : EntityDataAccess
    {
        private ChartMapper() { }
        #region Singletone Pattern

        /// <summary>
        /// Created when the type is initialised, before any caller can ask for it; the private
        /// constructor prevents a second instance.
        /// </summary>
        private static readonly ChartMapper Instance = new ChartMapper();
        public static ChartMapper GetInstance { get { return Instance; } }
        #endregion

        #region EntityDataAccess members
        /// <summary>
        /// Fills parameters that must already exist in the collection under the Text names;
        /// indexing a missing name throws rather than adding one.
        /// </summary>
        protected override void AddParameters(VPModel.Entity entity, SqlParameterCollection param)
        {
            // A non-Chart entity, or null, gets a null from the cast and fails here before any
            // parameter is touched.
            Chart chart = entity as Chart;
            if (chart == null)
            {
                throw new Exception(LocalizedStrings.VPADOInvalidEntity);
            }

            param[Text.ALConfigurationIDDBName].Value = chart.Id;
            param[Text.ChartIDDBName].Value = chart.ViewId;
            // The font is stored as the raw bytes of its binary serialisation; FillEntity reverses
            // this with FontBinder.
            if (chart.Font != null)
            {
                using (MemoryStream memStream = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(memStream, chart.Font);
                    param[Text.SerialisedFontDBName].Value = memStream.ToArray();
                }
            }
            else
            {
                // A missing font is written as database null, not as an empty array; FillEntity
                // treats both as having no stored font.
                param[Text.SerialisedFontDBName].Value = DBNull.Value;
            }
            param[Text.BackColorDBName].Value = chart.BackColor;
            param[Text.ForeColorDBName].Value = chart.FontColor;
            param[Text.CreatedDateDBName].Value = chart.DataFrom;
            param[Text.ModifiedDateDBName].Value = chart.DataTo;
            param[Text.DisplayRangeDBName].Value = chart.DisplayRange;
            param[Text.CutOffLineValueDBName].Value = chart.Days;
            param[Text.ShowPaperXAxisCutOffLineDBName].Value = chart.ShowTitle;
            param[Text.ShowScreenXAxisCutOffLineDBName].Value = chart.ShowLeftGridlines;
            param[Text.ShowLegendDBName].Value = chart.ShowLegend;
            param[Text.ShowXAxisLabelsDBName].Value = chart.ShowRightGridlines;
            param[Text.ShowStatisticsDBName].Value = chart.LegendCheckboxes;
            param[Text.BarStyleDBName].Value = chart.BarStyle;
            param[Text.ShowValuesOfZeroOrLess].Value = chart.CursorVertical;
            param[Text.AllowStaggeredLabelsDBName].Value = chart.CursorHorizontal;
            param[Text.ShowLineAtZeroDBName].Value = chart.CursorSnap;
            param[Text.ShowLineAtZeroPaperDBName].Value = chart.CursorFollow;
            param[Text.IsVisibleDBName].Value = chart.ShowDeltas;
            param[Text.BarWithDBName].Value = chart.Zoom;
        }

        /// <summary>
        /// Reads the current result row by ordinal rather than by name, so the query must return
        /// columns in exactly this order.
        /// </summary>
        protected internal override void FillEntity(Entity entity)
        {
            Chart chart = entity as Chart;
            if (chart == null)
            {
                throw new Exception(LocalizedStrings.VPADOInvalidEntity);
            }
            // j is incremented after each read: RefALConfigurationID comes from column 0, ChartID
            // from 1, the font from 2, and so on, until BarWidth comes from 20.
            int j = 0;
            chart.Id = GetGuid(j++);
            chart.ViewId = GetGuid(j++);
            byte[] fontBytes = GetBytes(j++);
            // When the font column is null or empty, SerialisedFont is left as it was on the
            // entity rather than set to null.
            if (fontBytes != null && fontBytes.Length > 0)
            {
                // j has already moved to 3, so j - 1 reads column 2, the font column, again.
                using (MemoryStream memStream = new MemoryStream(GetBytes(j - 1)))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder limits deserialisation to the three System.Drawing types a Font
                    // graph needs; any other type name in the bytes stops the read with an
                    // exception.
                    formatter.Binder = new FontBinder();
                    chart.Font = formatter.Deserialize(memStream) as Font;
                }
            }
            chart.BackColor = GetInt(j++);
            chart.FontColor = GetInt(j++);
            chart.DataFrom = GetDateTime(j++);
            chart.DataTo = GetDateTime(j++);
            // The stored integer is cast to the enum without a range check, so a value the enum
            // does not define still loads.
            chart.DisplayRange = (EDisplayRange)GetInt(j++);
            chart.Days = GetInt(j++);
            chart.ShowTitle = GetBool(j++);
            chart.ShowLeftGridlines = GetBool(j++);
            chart.ShowLegend = GetBool(j++);
            chart.ShowRightGridlines = GetBool(j++);
            chart.LegendCheckboxes = GetBool(j++);
            chart.BarStyle = (EBarStyle)GetInt(j++);
            chart.CursorVertical = GetBool(j++);
            chart.CursorHorizontal = GetBool(j++);
            chart.CursorSnap = GetBool(j++);
            chart.CursorFollow = GetBool(j++);
            chart.ShowDeltas = GetBool(j++);
            chart.Zoom = GetInt(j++);
        }

        /// <summary>
        /// Always throws, so charts can be loaded only through FillEntity from a query result, not
        /// from a DataRow.
        /// </summary>
        protected override void FillEntityFromRow(DataRow row, Entity entity)
        {
            throw new InvalidOperationException();
        }


        /// <summary>
        /// Despite its name, this builds the bulk-save table whose rows ApplyCache fills.
        /// </summary>
        protected override void OnNotImplemented()
        {
            // The table is built only once; later calls keep the existing columns and rows.
            if (Table == null)
            {
                // Setup data table columns
                Table = new DataTable(Text.LoadChartsSPName);

                // Column order and types follow the order FillEntity reads in: two Guids, the font
                // bytes, two colour integers, two dates, then the display and visibility fields.
                Table.Columns.Add(new DataColumn(Text.ALConfigurationIDDBName, typeof(Guid)));
                Table.Columns.Add(new DataColumn(Text.ChartIDDBName, typeof(Guid)));
                Table.Columns.Add(new DataColumn(Text.SerialisedFontDBName, typeof(byte[])));
                Table.Columns.Add(new DataColumn(Text.BackColorDBName, typeof(Int32)));
                Table.Columns.Add(new DataColumn(Text.ForeColorDBName, typeof(Int32)));
                Table.Columns.Add(new DataColumn(Text.CreatedDateDBName, typeof(DateTime)));
                Table.Columns.Add(new DataColumn(Text.ModifiedDateDBName, typeof(DateTime)));
                Table.Columns.Add(new DataColumn(Text.DisplayRangeDBName, typeof(Int32)));
                Table.Columns.Add(new DataColumn(Text.CutOffLineValueDBName, typeof(Int32)));
                Table.Columns.Add(new DataColumn(Text.ShowPaperXAxisCutOffLineDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.ShowScreenXAxisCutOffLineDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.ShowLegendDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.ShowXAxisLabelsDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.ShowStatisticsDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.BarStyleDBName, typeof(Int32)));
                Table.Columns.Add(new DataColumn(Text.ShowValuesOfZeroOrLess, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.AllowStaggeredLabelsDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.ShowLineAtZeroDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.ShowLineAtZeroPaperDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.IsVisibleDBName, typeof(Boolean)));
                Table.Columns.Add(new DataColumn(Text.BarWithDBName, typeof(Int32)));
            }
        }

        /// <summary>
        /// Replaces the table contents with one row per cached chart, built from the same fields
        /// AddParameters sends.
        /// </summary>
        protected override void ApplyCache(System.Collections.Hashtable theEntities)
        {
            // Rows from an earlier call are removed first, so a chart removed from the cache does
            // not stay in the table.
            this.Table.Rows.Clear();

            // Each hashtable value is cast to Chart by the foreach, so a non-Chart value throws
            // InvalidCastException partway through, leaving the table partly filled.
            foreach (Chart entity in theEntities.Values)
            {
                DataRow row = this.Table.NewRow();
                row[Text.ALConfigurationIDDBName] = entity.Id;
                row[Text.ChartIDDBName] = entity.ViewId;
                // Same encoding as AddParameters: the serialised font bytes, or DBNull when there
                // is no font.
                if (entity.Font != null)
                {
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(memStream, entity.Font);
                        row[Text.SerialisedFontDBName] = memStream.ToArray();
                    }

                }
                else
                {
                    row[Text.SerialisedFontDBName] = DBNull.Value;
                }
                row[Text.BackColorDBName] = entity.BackColor;
                row[Text.ForeColorDBName] = entity.FontColor;
                row[Text.CreatedDateDBName] = entity.DataFrom;
                row[Text.ModifiedDateDBName] = entity.DataTo;
                // DisplayRange and BarStyle are enums assigned to Int32 columns.
                row[Text.DisplayRangeDBName] = entity.DisplayRange;
                row[Text.CutOffLineValueDBName] = entity.Days;
                row[Text.ShowPaperXAxisCutOffLineDBName] = entity.ShowTitle;
                row[Text.ShowScreenXAxisCutOffLineDBName] = entity.ShowLeftGridlines;
                row[Text.ShowLegendDBName] = entity.ShowLegend;
                row[Text.ShowXAxisLabelsDBName] = entity.ShowRightGridlines;
                row[Text.ShowStatisticsDBName] = entity.LegendCheckboxes;
                row[Text.BarStyleDBName] = entity.BarStyle;
                row[Text.ShowValuesOfZeroOrLess] = entity.CursorVertical;
                row[Text.AllowStaggeredLabelsDBName] = entity.CursorHorizontal;
                row[Text.ShowLineAtZeroDBName] = entity.CursorSnap;
                row[Text.ShowLineAtZeroPaperDBName] = entity.CursorFollow;
                row[Text.IsVisibleDBName] = entity.ShowDeltas;
                row[Text.BarWithDBName] = entity.Zoom;

                // The row has no effect on the table until it is added here; NewRow only builds it
                // with the table's schema.
                this.Table.Rows.Add(row);
            }
        }
        #endregion

        /// <summary>
        /// Used only when reading a font back, to decide which type each serialised type name may
        /// become.
        /// </summary>
        private sealed class FontBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the type name is checked and the assembly name is ignored, so the type is
                // always resolved from the System.Drawing assembly that holds Font.
                if (typeName == typeof(Font).FullName
                    || typeName == typeof(FontStyle).FullName
                    || typeName == typeof(GraphicsUnit).FullName)
                {
                    return typeof(Font).Assembly.GetType(typeName);
                }
                // Any type outside the three allowed makes Deserialize fail, and FillEntity passes
                // that exception to its caller.
                throw new SerializationException(typeName);
            }
        }
    }
    #endregion
}
