using System.Linq;

using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The column dictionary (ZZCOLUMN)
    /// </summary>
    public class ZZCOLUMN : BLogic
    {
        /// <summary>
        /// True when the loaded column is part of its table's key
        /// </summary>
        public bool PK_COLUMN_BIT { get; private set; }

        public void getDefault(string cTABLE_NAME, string cCOLUMN_NAME)
        {
            VContexts oColumn = VContexts.Select(Trans, "SELECT PK_COLUMN_BIT FROM ZZCOLUMN WHERE TABLE_NAME = " + Condition.Literal(cTABLE_NAME)
                + " AND COLUMN_NAME = " + Condition.Literal(cCOLUMN_NAME)).FirstOrDefault();
            PK_COLUMN_BIT = oColumn != null && oColumn.getBoolean("PK_COLUMN_BIT");
        }
    }
}
