/*
 * Maps lesson entities to and from the database through a single shared mapper derived from
 * EntityDataAccess. On save, AddParameters checks that the entity is a Lesson with a valid Value,
 * then copies each lesson property into a named command parameter. On load, FillEntity reads the
 * current record column by column in a fixed positional order. FillEntityFromRow instead reads
 * named DataRow columns as text and converts them to longs, ints, doubles, enum casts and dates.
 * The Get helpers and IsValidNumber used here are inherited from EntityDataAccess.
 */
using System.Data;
using System.Linq;
using VPModel;
using System.ComponentModel;
using System;
using System.Globalization;
using System.Data.Linq.SqlClient;
using System.Data.SqlClient;

namespace Holders
{
    #region Lesson

    sealed internal class LessonDataMapper : EntityDataAccess
    {
        /// <summary>
        /// The private constructor and the static readonly field make Instance the only instance,
        /// created when the type is first initialized.
        /// </summary>
        LessonDataMapper() { }
        static readonly LessonDataMapper _instance = new LessonDataMapper();
        public static LessonDataMapper Instance { get { return _instance; } }

        protected override void AddParameters(Entity i, SqlParameterCollection j)
        {
            VPModel.Lesson item = i as VPModel.Lesson;
            // Rejects any entity that is not a Lesson, including null, before any parameter is
            // touched.
            if (item == null) throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            // Both checks run before any parameter is assigned, so a rejected lesson leaves j
            // unchanged; the exception message ends with the offending Value.
            if (!IsValidNumber(item.Error)) throw new InvalidOperationException(String.Concat(LocalizedStrings.LessonUnableToStore, item.Error.ToString()));
            // Each parameter is looked up by name, so j must already contain every one of them,
            // because the SqlParameterCollection name indexer throws when a name is missing.
            j[StringTable.ReadString(1921)].Value = item.Id;
            j[StringTable.ReadString(6825)].Value = item.FannMarketId;
            j[StringTable.ReadString(4735)].Value = item.ProviderId;
            j[StringTable.ReadString(6852)].Value = item.LessonType;
            j[StringTable.ReadString(6875)].Value = item.DeliveryDate;
            j[StringTable.ReadString(6902)].Value = item.ConfigOptInputs;
            j[StringTable.ReadString(6935)].Value = item.ConfigTrainRuns;
            j[StringTable.ReadString(6968)].Value = item.ConfigDataTrain;
            j[StringTable.ReadString(7001)].Value = item.ConfigDataOOS;
            j[StringTable.ReadString(7030)].Value = item.ConfigDataEnd;
            j[StringTable.ReadString(7059)].Value = item.ConfigMinEpoch;
            j[StringTable.ReadString(7090)].Value = item.ConfigMaxEpoch;
            j[StringTable.ReadString(7121)].Value = item.StartTime;
            j[StringTable.ReadString(7142)].Value = item.EndTime;
            j[StringTable.ReadString(7159)].Value = item.Accuracy;
            j[StringTable.ReadString(7178)].Value = item.Error;
            j[StringTable.ReadString(7191)].Value = item.Rse;
            j[StringTable.ReadString(7200)].Value = item.NumInputs;
            j[StringTable.ReadString(7221)].Value = item.Neurons1;
            j[StringTable.ReadString(7240)].Value = item.Neurons2;
            j[StringTable.ReadString(7259)].Value = item.DataTrain;
            j[StringTable.ReadString(7280)].Value = item.TrainAlg;
            j[StringTable.ReadString(7299)].Value = item.Epochs;
            j[StringTable.ReadString(7314)].Value = item.Details;
        }

        protected internal override void FillEntity(Entity i)
        {
            VPModel.Lesson item = i as VPModel.Lesson;
            // The is test fails for both a null entity and a non-Lesson entity, so either one
            // throws here.
            if (!(i is VPModel.Lesson)) throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            // j is the column position, and each Get call uses up one position, so position 0 goes
            // to the ID and position 23 goes to Description. Reordering these lines changes which
            // column lands in which property.
            int j = 0;
            item.Id = GetLong(j++);
            item.FannMarketId = GetLong(j++);
            item.ProviderId = GetLong(j++);
            // Type and OptInput are plain casts from the int, which accept any number whether or
            // not the enum defines it.
            item.LessonType = (VPModel.ELessonType)GetInt(j++);
            item.DeliveryDate = GetDateTime(j++);
            item.ConfigOptInputs = (VPModel.EOptInput)GetInt(j++);
            item.ConfigTrainRuns = GetInt(j++);
            item.ConfigDataTrain = GetDateTime(j++);
            item.ConfigDataOOS = GetDateTime(j++);
            item.ConfigDataEnd = GetDateTime(j++);
            item.ConfigMinEpoch = GetInt(j++);
            item.ConfigMaxEpoch = GetInt(j++);
            item.StartTime = GetDateTime(j++);
            item.EndTime = GetDateTime(j++);
            item.Accuracy = GetDouble(j++);
            item.Error = GetDouble(j++);
            item.Rse = GetDouble(j++);
            item.NumInputs = GetInt(j++);
            item.Neurons1 = GetInt(j++);
            item.Neurons2 = GetInt(j++);
            item.DataTrain = GetDateTime(j++);
            item.TrainAlg = GetInt(j++);
            item.Epochs = GetInt(j++);
            item.Details = GetString(j++);
        }

        protected override void FillEntityFromRow(System.Data.DataRow i, Entity j)
        {
            VPModel.Lesson item = j as VPModel.Lesson;
            if (item == null) throw new InvalidOperationException(LocalizedStrings.VPADOInvalidEntity);
            // Id, sort order and parent id are converted right away, so a bad value in any of them
            // throws before item changes. The other columns are only read as text at this point.
            long id = Convert.ToInt64(Convert.ToString(i[StringTable.ReadString(2068)]));
            long sortorder = Convert.ToInt64(Convert.ToString(i[StringTable.ReadString(7331)]));
            long parentid = Convert.ToInt64(Convert.ToString(i[StringTable.ReadString(7356)]));
            string type = Convert.ToString(i[StringTable.ReadString(7377)]);
            string date = Convert.ToString(i[StringTable.ReadString(6777)]);
            string optinput = Convert.ToString(i[StringTable.ReadString(7398)]);
            string period = Convert.ToString(i[StringTable.ReadString(7429)]);
            string begin = Convert.ToString(i[StringTable.ReadString(7460)]);
            string end = Convert.ToString(i[StringTable.ReadString(7491)]);
            string planneddate = Convert.ToString(i[StringTable.ReadString(7518)]);
            string duration = Convert.ToString(i[StringTable.ReadString(7545)]);
            string units = Convert.ToString(i[StringTable.ReadString(7574)]);
            string created = Convert.ToString(i[StringTable.ReadString(7603)]);
            string lastmodified = Convert.ToString(i[StringTable.ReadString(7622)]);
            string price = Convert.ToString(i[StringTable.ReadString(7637)]);
            string value = Convert.ToString(i[StringTable.ReadString(91)]);
            string total = Convert.ToString(i[StringTable.ReadString(7654)]);
            string status = Convert.ToString(i[StringTable.ReadString(7661)]);
            string room = Convert.ToString(i[StringTable.ReadString(7680)]);
            string group = Convert.ToString(i[StringTable.ReadString(7697)]);
            string billed = Convert.ToString(i[StringTable.ReadString(7714)]);
            string createdby = Convert.ToString(i[StringTable.ReadString(7733)]);
            string modifiedby = Convert.ToString(i[StringTable.ReadString(7750)]);
            string description = Convert.ToString(i[StringTable.ReadString(7763)]);
            // From here on item is updated one property at a time, so a conversion that fails
            // below leaves the earlier properties already set.
            item.Id = id;
            item.FannMarketId = sortorder;
            item.ProviderId = parentid;
            item.LessonType = (VPModel.ELessonType)Convert.ToInt32(type);
            item.DeliveryDate = Convert.ToDateTime(date, CultureInfo.InvariantCulture);
            item.ConfigOptInputs = (VPModel.EOptInput)Convert.ToInt32(optinput);
            item.ConfigTrainRuns = Convert.ToInt32(period);
            item.ConfigDataTrain = Convert.ToDateTime(begin, CultureInfo.InvariantCulture);
            item.ConfigDataOOS = Convert.ToDateTime(end, CultureInfo.InvariantCulture);
            item.ConfigDataEnd = Convert.ToDateTime(planneddate, CultureInfo.InvariantCulture);
            item.ConfigMinEpoch = Convert.ToInt32(duration);
            item.ConfigMaxEpoch = Convert.ToInt32(units);
            item.StartTime = Convert.ToDateTime(created, CultureInfo.InvariantCulture);
            item.EndTime = Convert.ToDateTime(lastmodified, CultureInfo.InvariantCulture);
            item.Accuracy = Convert.ToDouble(price);
            // Value is the only column whose failure is caught: text that does not convert, such
            // as abc, or a number too large for a double gives -1 instead of throwing.
            try { item.Error = Convert.ToDouble(value); } catch { item.Error = -1d; }
            item.Rse = Convert.ToDouble(total);
            item.NumInputs = Convert.ToInt32(status);
            item.Neurons1 = Convert.ToInt32(room);
            item.Neurons2 = Convert.ToInt32(group);
            item.DataTrain = Convert.ToDateTime(billed, CultureInfo.InvariantCulture);
            item.TrainAlg = Convert.ToInt32(createdby);
            item.Epochs = Convert.ToInt32(modifiedby);
            // Description is kept as the raw column text without any conversion.
            item.Details = description;
        }
    }
    #endregion
}
