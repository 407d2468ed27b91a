/*
 * A string dictionary in which absent keys read as "" and null writes store "". It adds typed
 * readers and Select, which turns each query row into one VContexts keyed by column name.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>
    /// Named values, "" when absent
    /// </summary>
    public class VContexts
    {
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public string this[string cKey]
        {
            get { return getValue(cKey); }
            set { _Values[cKey] = value ?? ""; }
        }

        public int Count
        {
            get { return _Values.Count; }
        }

        public string getValue(string cKey)
        {
            string cValue;
            return _Values.TryGetValue(cKey, out cValue) ? cValue : "";
        }

        public int getInteger(string cKey)
        {
            int nValue;
            // An absent or unparsable value gives 0, since TryParse leaves 0 on failure.
            int.TryParse(getValue(cKey), out nValue);
            return nValue;
        }

        public bool getBoolean(string cKey)
        {
            string cValue = getValue(cKey);
            // Only exactly YES or 1 is true; yes, Yes and true read as false.
            return cValue == "YES" || cValue == "1";
        }

        /// <summary>
        /// The rows of a query, each by its column names
        /// </summary>
        internal static List<VContexts> Select(StreamContext oTrans, string cText)
        {
            List<VContexts> oRows = new List<VContexts>();
            // The command and reader are disposed even if reading throws; oTrans is not closed
            // here and remains the caller's to close.
            using (DbCommand oCommand = oTrans.Command(cText))
            using (DbDataReader oReader = oCommand.ExecuteReader())
            {
                while (oReader.Read())
                {
                    VContexts oRow = new VContexts();
                    for (int i = 0; i < oReader.FieldCount; i++)
                    {
                        // Values are converted with the invariant culture, so 1.5 stays 1.5 and
                        // DBNull becomes ""; a repeated column name keeps its last value.
                        oRow[oReader.GetName(i)] = Convert.ToString(oReader.GetValue(i), CultureInfo.InvariantCulture);
                    }
                    oRows.Add(oRow);
                }
            }
            return oRows;
        }
    }
}
