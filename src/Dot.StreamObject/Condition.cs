/*
 * Builds the WHERE text of a query from column names and values. Each test method quotes its
 * column and value into one SQL comparison and keeps it in a list. NewCondition hangs a child
 * Condition under this one, and ToSql joins the tests with the children's text, which is nested in
 * parentheses. The static helpers Column, Literal and Holds are shared with CriteriaRetrieve,
 * StreamContext and the business classes, which splice their output straight into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Dot.StreamObject
{
    /// <summary>
    /// The tests of a query: its own tests are AND-ed, its children are OR-ed together and AND-ed with them
    /// </summary>
    public class Condition
    {
        private List<string> _Tests = new List<string>();
        private List<Condition> _Children = new List<Condition>();

        public void Equals(string cColumn, string cValue)
        {
            _Tests.Add(Column(cColumn) + " = " + Literal(cValue));
        }

        public void GreaterThan(string cColumn, string cValue)
        {
            _Tests.Add(Column(cColumn) + " > " + Literal(cValue));
        }

        public void LessThan(string cColumn, string cValue)
        {
            _Tests.Add(Column(cColumn) + " < " + Literal(cValue));
        }

        /// <summary>
        /// The column holds the text; a blank column adds nothing
        /// </summary>
        public void Expression(string cColumn, string cText)
        {
            // Only a column that is blank after trimming is skipped; an empty cText still adds a
            // test, and that test matches any non-null value, because the pattern becomes '%%'.
            if (cColumn.Trim() != "")
            {
                _Tests.Add(Holds(cColumn, cText));
            }
        }

        public Condition NewCondition()
        {
            Condition oCondition = new Condition();
            // The child is kept before it is returned, so tests added to it later still show in
            // this condition's ToSql.
            _Children.Add(oCondition);
            return oCondition;
        }

        internal string ToSql()
        {
            List<string> cTests = new List<string>(_Tests);
            // A child whose text comes out empty is dropped, so an empty child cannot leave a bare
            // "()" inside the OR group.
            List<string> cChildren = _Children.Select(o => o.ToSql()).Where(c => c != "").ToList();
            if (cChildren.Count > 0)
            {
                // Example: tests A and B with children x and y give A AND B AND ((x) OR (y)); with
                // no tests and no non-empty children the result is "".
                cTests.Add("((" + string.Join(") OR (", cChildren) + "))");
            }
            return string.Join(" AND ", cTests);
        }

        #region SQL text

        /// <summary>
        /// A column, "TABLE.COLUMN" or "COLUMN", as quoted identifiers
        /// </summary>
        internal static string Column(string cColumn)
        {
            // Each dot-separated part is quoted on its own and any embedded double quote is
            // doubled, so " T.C " becomes "T"."C".
            return string.Join(".", cColumn.Trim().Split('.').Select(c => "\"" + c.Replace("\"", "\"\"") + "\""));
        }

        internal static string Literal(object oValue)
        {
            // Single quotes are doubled inside the literal. The invariant culture keeps numbers
            // and dates the same on every server, and Convert.ToString turns null into an empty
            // string, which gives ''.
            return "'" + Convert.ToString(oValue, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }

        internal static string Holds(string cColumn, string cText)
        {
            // The backslash is escaped first; otherwise the backslashes added before % and _ would
            // be doubled as well. Example: 5%_a becomes 5\%\_a and the test is LIKE '%5\%\_a%'
            // ESCAPE '\'.
            string cPattern = cText.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
            return Column(cColumn) + " LIKE " + Literal("%" + cPattern + "%") + " ESCAPE '\\'";
        }

        #endregion
    }
}
