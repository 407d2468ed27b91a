using System;
using System.Collections.Generic;
using System.Linq;

namespace Dot.StreamObject
{
    /// <summary>
    /// What StreamContext retrieves of an entity type: its conditions, order and count
    /// </summary>
    public class CriteriaRetrieve
    {
        private List<Condition> _Conditions = new List<Condition>();
        private List<string> _OrderBy = new List<string>();

        public CriteriaRetrieve(Type oEntityType)
        {
            EntityType = oEntityType;
        }

        internal Type EntityType { get; private set; }

        /// <summary>
        /// Rows retrieved at most; 0: all
        /// </summary>
        public int Top { get; set; }

        public Condition NewCondition()
        {
            Condition oCondition = new Condition();
            _Conditions.Add(oCondition);
            return oCondition;
        }

        public void OrderBy(string cColumn, bool blnAscending)
        {
            _OrderBy.Add(Condition.Column(cColumn) + (blnAscending ? " ASC" : " DESC"));
        }

        /// <summary>
        /// The WHERE, ORDER BY and LIMIT of the query
        /// </summary>
        internal string ToSql()
        {
            List<string> cTests = _Conditions.Select(o => o.ToSql()).Where(c => c != "").ToList();
            return (cTests.Count > 0 ? " WHERE " + string.Join(" AND ", cTests) : "")
                + (_OrderBy.Count > 0 ? " ORDER BY " + string.Join(", ", _OrderBy) : "")
                + (Top > 0 ? " LIMIT " + Top : "");
        }
    }
}
