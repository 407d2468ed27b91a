/*
 * Loads a stored query by its code into a new ZZQLite. Its FROM and ORDER BY text comes from
 * ZZUSQL, and its select columns come from ZZUSQL_COLUMN.
 */
using System.Linq;

using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Loads a named query (ZZUSQL and its columns ZZUSQL_COLUMN) into oZZQLite
    /// </summary>
    public class ZZSQLStatement : BLogic
    {
        public string UID_CODE { get; set; } = "";

        /// <summary>
        /// Rows the query returns at most; 0: all
        /// </summary>
        public int Restrict { get; set; }

        /// <summary>
        /// Null until Process has run.
        /// </summary>
        public ZZQLite oZZQLite { get; private set; }

        public void Process(string cUSQL_CODE)
        {
            // First throws when no ZZUSQL row has the code.
            VContexts oQuery = VContexts.Select(Trans, "SELECT FROM_TEXT, ORDER_TEXT FROM ZZUSQL WHERE USQL_CODE = " + Condition.Literal(cUSQL_CODE)).First();
            // Restrict is read only here, so it must be set before Process.
            oZZQLite = new ZZQLite(oQuery.getValue("FROM_TEXT"), oQuery.getValue("ORDER_TEXT"), Restrict);
            // ORDINAL sets the order of the select list. WebCellsPanel relies on that order when
            // it reads column i of each row.
            foreach (VContexts oColumn in VContexts.Select(Trans, "SELECT NAME, TABLE_NAME, COLUMN_NAME FROM ZZUSQL_COLUMN WHERE USQL_CODE = "
                + Condition.Literal(cUSQL_CODE) + " ORDER BY ORDINAL"))
            {
                // Name becomes the column name of the grid row, while TableName and ColumnName
                // become the quoted "TABLE"."COLUMN" in the SELECT.
                oZZQLite.AttributeMappings.Add(new AttributeMapping { Name = oColumn.getValue("NAME"), TableName = oColumn.getValue("TABLE_NAME"), ColumnName = oColumn.getValue("COLUMN_NAME") });
            }
        }
    }
}
