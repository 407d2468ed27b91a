/*
 * Walks the rows of a SQL text on the context's connection. Open runs the command and reads the
 * first row. The caller reads columns through the indexer while EOF is false and calls MoveNext.
 * Close then frees the reader and the command but leaves the connection to the context.
 */
using System;
using System.Data.Common;

namespace Dot.StreamObject
{
    /// <summary>
    /// The rows of a query read one by one
    /// </summary>
    public class QueryRows
    {
        private StreamContext _Trans;
        private DbCommand _Command;
        private DbDataReader _Reader;
        private int _Count;

        public QueryRows(StreamContext oTrans)
        {
            _Trans = oTrans;
        }

        public string CommandText { get; set; } = "";

        /// <summary>
        /// Rows read at most; 0: all
        /// </summary>
        public int Top { get; set; }

        public bool EOF { get; private set; } = true;

        public object this[int nColumn]
        {
            get
            {
                object oValue = _Reader.GetValue(nColumn);
                // A database null comes back as an empty string, not as null.
                return oValue is DBNull ? "" : oValue;
            }
        }

        public void Open()
        {
            _Command = _Trans.Command(CommandText);
            _Reader = _Command.ExecuteReader();
            _Count = 0;
            MoveNext();
        }

        public void MoveNext()
        {
            // The Top test comes first, so once Top rows have been read the reader is not
            // advanced. With Top 2, the third call sets EOF without reading.
            EOF = (Top > 0 && _Count >= Top) || !_Reader.Read();
            _Count++;
        }

        public void Close()
        {
            _Reader.Close();
            _Command.Dispose();
        }
    }
}
