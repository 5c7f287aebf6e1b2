/*
 * Builds and parses the string keys that name indicator outputs. A key is an abbreviation, then
 * optionally '8' and a copy id, then '.' and an item abbreviation. Extension methods on Indicator
 * produce full keys (with the indicator's CopyId) or base keys (without it). Those on Line, Column
 * and string split a key back into its parts through TryParseFormatKey. Parsing fails only on a
 * null key: the non-Try wrappers turn that into an exception, while BelongsTo returns false. For
 * example, indicator ABC with copy 2 and item X gives ABC82.X, which parses back to ABC, 2 and X.
 */
using System;
using Utility;
using Utility.Helpers;
using Utility.Logging;

namespace DataModel
{
    public static class IndicatorAbbreviationsHelper
    {
        /// <summary>
        /// Separators are not escaped and the parser splits at their first occurrences, so
        /// abbreviations must not contain them if keys are to round-trip.
        /// </summary>
        const char SplitIndicatorAndCopy = '8';
        const char SplitIndicatorAndItem = '.';

        public static string FullAbbreviation(this Indicator indicator, IndicatorItem indicatorItem)
        {
            return FormatKey(indicator, indicator.CopyId, indicatorItem.Abbreviation);
        }

        public static string FullAbbreviation(this Indicator indicator, string itemAbbreviation)
        {
            return FormatKey(indicator, indicator.CopyId, itemAbbreviation);
        }

        public static string BaseAbbreviation(this Indicator indicator, IndicatorItem indicatorItem)
        {
            return FormatKey(indicator, null, indicatorItem.Abbreviation);
        }

        public static string BaseAbbreviation(this Indicator indicator, string itemAbbreviation)
        {
            return FormatKey(indicator, null, itemAbbreviation);
        }

        public static string FullAbbreviation(this Indicator indicator)
        {
            // Key without an item part, e.g. ABC82, or just ABC when CopyId is null.
            return FormatKey(indicator.Abbreviation, indicator.CopyId);
        }

        public static string BaseAbbreviation(this Indicator indicator)
        {
            return FormatKey(indicator.Abbreviation, null);
        }

        public static bool BelongsTo(this Line line, Indicator indicator)
        {
            if (line == null || indicator == null)
            {
                return false;
            }
            // Matches on the parsed abbreviation and copy id; the item part is ignored.
            return BelongsTo(line.ItemKey, indicator);
        }

        public static bool BelongsTo(this Column column, Indicator indicator)
        {
            if (column == null || indicator == null)
            {
                return false;
            }
            return BelongsTo(column.ItemKey, indicator);
        }

        public static string ItemAbbreviation(this Line line)
        {
            string indicatorAbbreviation, copyId, indicatorItemAbbreviation;
            ParseFormatKey(line.ItemKey, out indicatorAbbreviation, out copyId, out indicatorItemAbbreviation);
            return indicatorItemAbbreviation;
        }

        public static string ItemAbbreviation(this Column column)
        {
            string indicatorAbbreviation, copyId, indicatorItemAbbreviation;
            ParseFormatKey(column.ItemKey, out indicatorAbbreviation, out copyId, out indicatorItemAbbreviation);
            return indicatorItemAbbreviation;
        }

        public static string AsBaseIndicatorAbbreviation(this string fullKey)
        {
            string indicatorAbbreviation, copyId, indicatorItemAbbreviation;
            ParseFormatKey(fullKey, out indicatorAbbreviation, out copyId, out indicatorItemAbbreviation);
            return indicatorAbbreviation;
        }

        public static string AsIndicatorCopyId(this string fullKey)
        {
            string indicatorAbbreviation, copyId, indicatorItemAbbreviation;
            ParseFormatKey(fullKey, out indicatorAbbreviation, out copyId, out indicatorItemAbbreviation);
            return copyId;
        }

        public static string AsFullIndicatorAbbreviation(this string fullKey)
        {
            string indicatorAbbreviation, copyId, indicatorItemAbbreviation;
            ParseFormatKey(fullKey, out indicatorAbbreviation, out copyId, out indicatorItemAbbreviation);
            // Rebuilds the key without its item part, e.g. ABC82.X becomes ABC82.
            return FormatKey(indicatorAbbreviation, copyId);
        }

        public static string AsIndicatorItemAbbreviation(this string fullKey)
        {
            string indicatorAbbreviation, copyId, indicatorItemAbbreviation;
            ParseFormatKey(fullKey, out indicatorAbbreviation, out copyId, out indicatorItemAbbreviation);
            return indicatorItemAbbreviation;
        }

        /// <summary>
        /// Both parts must match exactly. A base indicator with a null CopyId only matches keys
        /// without a copy part, and ABC82.X does not belong to copy 3.
        /// </summary>
        public static bool BelongsTo(string itemKey, Indicator indicator)
        {
            string indicatorAbbreviation, copyId, indicatorItemAbbreviation;

            return TryParseFormatKey(itemKey, out indicatorAbbreviation, out copyId,
                                  out indicatorItemAbbreviation) &&
                   indicator.Abbreviation == indicatorAbbreviation &&
                   indicator.CopyId == copyId;
        }

        static string FormatKey(Indicator indicator, string copyId, string indicatorItemAbbreviation)
        {
            return string.Format(
                "{0}{1}{2}",
                FormatKey(indicator.Abbreviation, copyId),
                SplitIndicatorAndItem,
                indicatorItemAbbreviation);
        }

        static string FormatKey(string indicatorAbbreviation, string copyId)
        {
            if (copyId == null)
            {
                // A null copy id gives the abbreviation alone, with no separator; an empty copy id
                // still adds the separator.
                return string.Format("{0}", indicatorAbbreviation);
            }
            return string.Format("{0}{1}{2}", indicatorAbbreviation, SplitIndicatorAndCopy, copyId);
        }

        static bool TryParseFormatKey(string fullKey, out string indicatorAbbreviation, out string copyId,
                                      out string indicatorItemAbbreviation)
        {
            copyId = null;
            indicatorAbbreviation = fullKey;
            // Defaults returned for a null key: abbreviation, item and copy id are all null.
            indicatorItemAbbreviation = indicatorAbbreviation;

            bool result = false;
            if (fullKey != null)
            {
                // Only the first two '.'-separated parts are used; anything after a second '.' is
                // dropped.
                var splittedKey = fullKey.Split(SplitIndicatorAndItem);

                if (splittedKey.Length > 1)
                {
                    indicatorItemAbbreviation = splittedKey[1];
                    result = TryParseIndicatorAbbr(splittedKey[0], out indicatorAbbreviation, out copyId);
                }
                else
                {
                    result = TryParseIndicatorAbbr(splittedKey[0], out indicatorAbbreviation, out copyId);
                    // A key with no item part reuses the indicator abbreviation as the item, e.g.
                    // ABC82 gives item ABC.
                    indicatorItemAbbreviation = indicatorAbbreviation;
                }
            }
            return result;
        }

        static bool TryParseIndicatorAbbr(string collectionKey, out string indicatorAbbreviation, out string copyId)
        {
            copyId = null;
            indicatorAbbreviation = collectionKey;

            if (collectionKey == null)
            {
                return false;
            }

            // The abbreviation is the text before the first '8'.
            var collectionSplittedKey = indicatorAbbreviation.Split(SplitIndicatorAndCopy);
            indicatorAbbreviation = collectionSplittedKey[0];

            if (collectionSplittedKey.Length > 1)
            {
                // The copy id is everything after the first '8', taken by Substring so later '8's
                // stay in it, e.g. A8B8C gives A and B8C.
                copyId = collectionKey.Substring(indicatorAbbreviation.Length + 1);
            }
            return true;
        }

        static void ParseFormatKey(string itemKey, out string indicatorAbbreviation, out string copyId,
                                   out string indicatorItemAbbreviation)
        {
            if (!TryParseFormatKey(itemKey, out indicatorAbbreviation, out copyId,
                                   out indicatorItemAbbreviation))
            {
                // Only reached for a null key, since parsing otherwise always succeeds.
                throw new Exception(string.Format("Cannot parse  {0}", itemKey));
            }
        }
    }
}
