using System.Linq;

using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The default values of a screen's columns (ZZDEFAULT)
    /// </summary>
    public class ZZDefault : BLogic
    {
        public string UID_CODE { get; set; } = "";

        /// <summary>
        /// The value, or the screen's default for the column where the value is blank
        /// </summary>
        public string getDefault(string cCOLUMN_NAME, string cValue)
        {
            if (!string.IsNullOrEmpty(cValue))
            {
                return cValue;
            }
            VContexts oDefault = VContexts.Select(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = " + Condition.Literal(UID_CODE)
                + " AND COLUMN_NAME = " + Condition.Literal(cCOLUMN_NAME)).FirstOrDefault();
            return oDefault == null ? cValue : oDefault.getValue("DEFAULT_VALUE");
        }
    }
}
