using System.Collections.Generic;
using System.Linq;

using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// A query with the clauses added to it: AND-ed together
    /// </summary>
    public class ZZQLite
    {
        private string _FROM_TEXT;
        private string _ORDER_TEXT;
        private int _Restrict;
        private List<string> _Where = new List<string>();

        internal ZZQLite(string cFROM_TEXT, string cORDER_TEXT, int nRestrict)
        {
            _FROM_TEXT = cFROM_TEXT;
            _ORDER_TEXT = cORDER_TEXT;
            _Restrict = nRestrict;
        }

        public List<AttributeMapping> AttributeMappings { get; private set; } = new List<AttributeMapping>();

        public string SQLStatement { get; private set; } = "";

        /// <summary>
        /// The column holds the text; with ZZLOOKUP_ANY_COLUMN, any column of the ";" list; blank columns add nothing
        /// </summary>
        public void AddXWhereClause(string cKind, string cColumns, string cText)
        {
            List<string> cTests = (cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new[] { cColumns })
                .Where(c => c.Trim() != "").Select(c => Condition.Holds(c, cText)).ToList();
            if (cTests.Count > 0)
            {
                _Where.Add("(" + string.Join(" OR ", cTests) + ")");
            }
        }

        /// <summary>
        /// The tests of a condition, such as the data permission's
        /// </summary>
        internal void AddCondition(Condition oCondition)
        {
            string cTests = oCondition.ToSql();
            if (cTests != "")
            {
                _Where.Add("(" + cTests + ")");
            }
        }

        public void Make()
        {
            SQLStatement = "SELECT " + string.Join(", ", AttributeMappings.Select(o => Condition.Column(o.TableName + "." + o.ColumnName)))
                + " FROM " + _FROM_TEXT
                + (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where) : "")
                + (_ORDER_TEXT != "" ? " ORDER BY " + _ORDER_TEXT : "")
                + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
        }
    }
}
