/*
 * Stores futures rollover rules per (node type, id) pair and computes a contract's rollover date
 * from them. Rules are kept as flat records, each a type code plus a text parameter, in a
 * dictionary. That dictionary is read from and written to RolloverSettings.xml in the user
 * documents folder, and Get and Set convert between records and parameter objects. Read caches the
 * loaded settings in a static field until Write or ResetCache clears it, after which the next Read
 * reloads from disk. Lookups fall back from market (node type 2) to category (1) to the global
 * rule (0, 0).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

using Shared;

using Utility.Helpers;
using Utility.Logging;

namespace DataModel
{
    /// <summary>
    /// Rollover settings for each node type and id
    /// </summary>
    public sealed class RolloverSettings
    {
        /// <summary>
        /// Process-wide: Read returns this same object until the cache is cleared, so Set on it is
        /// visible to every reader before anything is written.
        /// </summary>
        private static RolloverSettings _rolloverSettingsCache;
        readonly Dictionary<Tuple<byte, long>, RolloverParamsDataRecord> _records 
            = new Dictionary<Tuple<byte, long>, RolloverParamsDataRecord>();

        RolloverSettings()
        {
        }

        /// <summary>
        /// Returns a new parameter object on each call, so changing it does not alter the stored
        /// rule; call Set to store a change.
        /// </summary>
        public IRolloverParam Get(byte type, long id)
        {
            Tuple<byte, long> key = Tuple.Create(type, id);
            if (_records.ContainsKey(key))
            {
                return CreateParam(_records[key]);
            }
            return null;
        }

        /// <summary>
        /// Null parameters remove the rule for that key. An unsupported parameter type throws from
        /// CreateRecord before anything changes.
        /// </summary>
        public void Set(byte type, long id, IRolloverParam parameters)
        {
            Tuple<byte, long> key = Tuple.Create(type, id);
            RolloverParamsDataRecord record = CreateRecord(type, id, parameters);
            if (_records.ContainsKey(key))
            {
                if (record == null)
                {
                    _records.Remove(key);
                }
                else
                {
                    _records[key] = record;
                }
            }
            else
            {
                if (record != null)
                {
                    _records.Add(key, record);
                }
            }
        }

        public static void ResetCache()
        {
            _rolloverSettingsCache = null;
        }

        public static RolloverSettings Read()
        {
            if (_rolloverSettingsCache != null)
            {
                return _rolloverSettingsCache;
            }
            Log.Trace("Reading Rollover settings");
            var fileName = GetFileLocation();
            Log.Trace("File path: {0}", fileName);
            var result = new RolloverSettings();
            if (File.Exists(fileName))
            {
                result = ReadFile(fileName);
            }
            else
            {
                Log.Trace("File does not exist");
            }
            // A missing file still caches an empty instance, so the file is not checked again
            // until the cache is reset.
            return _rolloverSettingsCache = result;
        }

        static RolloverSettings ReadFile(string fileName)
        {
            RolloverSettings result = new RolloverSettings();
            try
            {
                using (StringReader stream = new StringReader(File.ReadAllText(fileName)))
                {
                    var xmlSerializer = new XmlSerializer(typeof(List<RolloverParamsDataRecord>));
                    var set = (List<RolloverParamsDataRecord>)xmlSerializer.Deserialize(stream);
                    foreach (var record in set)
                    {
                        var key = Tuple.Create(record.NodeType, record.Id);
                        // Add throws on a duplicate type and id; the catch below then returns only
                        // the records added before it.
                        result._records.Add(key, record);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error loading rollover settings from {0}", fileName);
            }
            return result;
        }

        public static void Write(RolloverSettings rollover)
        {
            try
            {
                var set = rollover._records.Values.ToList();
                using (StringWriter writer = new StringWriter())
                {
                    var xmlSerializer = new XmlSerializer(typeof(List<RolloverParamsDataRecord>));
                    xmlSerializer.Serialize(writer, set);

                    var xmlDoc = XDocument.Parse(writer.ToString());
                    // Adds the application version as an attribute on the root element after
                    // serialising.
                    xmlDoc.Root.Add(new XAttribute("Version", VersionInfo.FormatApplicationVersion()));
                    xmlDoc.Save(GetFileLocation());
                }
                return;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error saving rollover settings");
            }
            finally
            {
                // Runs on success and on failure, so the next Read reloads from the file, getting
                // the previous contents if saving failed.
                ResetCache();
            }
        }

        internal DateTime? GetExpirationDateFor(long market, long category, DateTime contractExpirationDate)
        {
            var marketParams = Get(2, market);
            if (marketParams == null)
            {
                marketParams = Get(1, category);
            }
            if (marketParams == null)
            {
                marketParams = Get(0, 0);
            }
            if (marketParams is RolloverParamsFirstDayOfExpirationMonth)
            {
                // First day of the expiration month, with the time dropped.
                var result = new DateTime(contractExpirationDate.Date.Year, contractExpirationDate.Date.Month, 1);
                return result;
            }
            if (marketParams is RolloverParamsDayOfPreviousMonth)
            {
                var previousMonth = contractExpirationDate.Date.AddMonths(-1);
                // Day is clamped to between 1 and the length of the previous month. Day 31 with an
                // expiration in a month that follows a 30-day month gives day 30, and Day 0 gives
                // day 1.
                var day = Math.Min(Math.Max(((RolloverParamsDayOfPreviousMonth)marketParams).Day, 1),
                                   DateTime.DaysInMonth(previousMonth.Year, previousMonth.Month));
                var prev = new DateTime(previousMonth.Year, previousMonth.Month, day);
                return prev;
            }
            if (marketParams is RolloverParamsDaysBeforeExpration)
            {
                // Unlike the other rules, this keeps the expiration's time of day. Days 5 moves it
                // back five days, and a negative value moves it later.
                var result = contractExpirationDate.AddDays(-((RolloverParamsDaysBeforeExpration) marketParams).Days);
                return result;
            }
            // No rule at any level, or a record with type code 0, gives null.
            return null;
        }

        static string GetFileLocation()
        {
            return Path.Combine(PathManager.Instance.UserDocumentsDirectory, "RolloverSettings.xml");
        }

        /// <summary>
        /// Maps each parameter class to its stored code: 1 for first day of expiration month, 2 for
        /// days before expiration with Days as text, and 3 for day of previous month with Day as
        /// text.
        /// </summary>
        static RolloverParamsDataRecord CreateRecord(byte type, long id, IRolloverParam value)
        {
            if (value == null)
            {
                return null;
            }
            if (value is RolloverParamsFirstDayOfExpirationMonth)
            {
                return new RolloverParamsDataRecord
                    {
                        NodeType = type,
                        Id = id,
                        ParameterType = 1,
                        Parameters = String.Empty
                    };
            }
            if (value is RolloverParamsDaysBeforeExpration)
            {
                return new RolloverParamsDataRecord
                {
                    NodeType = type,
                    Id = id,
                    ParameterType = 2,
                    Parameters = ((RolloverParamsDaysBeforeExpration)value).Days.ToString()
                };
            }
            if (value is RolloverParamsDayOfPreviousMonth)
            {
                return new RolloverParamsDataRecord
                {
                    NodeType = type,
                    Id = id,
                    ParameterType = 3,
                    Parameters = ((RolloverParamsDayOfPreviousMonth)value).Day.ToString()
                };
            }
            throw new ArgumentException("value of unknown type");
        }

        static IRolloverParam CreateParam(RolloverParamsDataRecord record)
        {
            if (record != null)
            {
                int days;
                // Unparsable or empty text becomes 0, so a type 2 record with bad text yields zero
                // days before expiration.
                if (!int.TryParse(record.Parameters, out days))
                {
                    days = 0;
                }
                switch (record.ParameterType)
                {
                    case 0:
                        // Code 0 gives null without logging; unknown codes fall through to the
                        // warning below.
                        return null;
                    case 1:
                        return new RolloverParamsFirstDayOfExpirationMonth();
                    case 2:
                        return new RolloverParamsDaysBeforeExpration
                        {
                            Days = days
                        };
                    case 3:
                        return new RolloverParamsDayOfPreviousMonth
                        {
                            Day = days
                        };
                }
            }
            Log.Warning("Cannot create rollover parameters from: {0}", record);
            return null;
        }
    }
}
