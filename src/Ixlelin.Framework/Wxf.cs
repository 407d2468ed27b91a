/*
 * Builds a grid's DataTable in a fixed order: XDeclareStart resets it, XDeclare adds columns, and
 * XDeclareFinal adds PK_DATA. Each row is then started with AddNew, filled through the indexer and
 * PK_DATA, and appended by Update.
 */
using System.Data;

using Dot.StreamObject;

namespace Ixlelin.Framework
{
    /// <summary>
    /// The rows of a query for a grid: its declared columns and PK_DATA, the key of each row
    /// </summary>
    public class Wxf
    {
        private DataRow _Row;

        public DataTable Table { get; private set; } = new DataTable("Wxf");

        public object this[string cName]
        {
            get { return _Row[cName]; }
            set { _Row[cName] = value; }
        }

        public string PK_DATA
        {
            // PK_DATA must be set before it is read, because an unset cell holds DBNull and this
            // cast rejects it.
            get { return (string)_Row["PK_DATA"]; }
            set { _Row["PK_DATA"] = value; }
        }

        public void XDeclareStart()
        {
            Table = new DataTable("Wxf");
        }

        public void XDeclare(AttributeMapping oMapping)
        {
            // The mapping's Name names the column, and its ColumnName becomes the caption.
            Table.Columns.Add(oMapping.Name).Caption = oMapping.ColumnName;
        }

        public void XDeclareFinal()
        {
            Table.Columns.Add("PK_DATA");
        }

        public void AddNew()
        {
            _Row = Table.NewRow();
        }

        public void Update()
        {
            Table.Rows.Add(_Row);
        }
    }
}
