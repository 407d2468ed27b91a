/*
 * Process replaces ZZCDFS with the screen's custom field definitions from ZZCDF for UID_CODE,
 * ordered by ORDINAL, one row per field keyed by column name; Trans must be set first.
 */
using System.Collections.Generic;

using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The custom fields of a screen (ZZCDF)
    /// </summary>
    public class ZZCDF
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public List<VContexts> ZZCDFS { get; private set; } = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = VContexts.Select(Trans, "SELECT CDF_TP_CODE, CDF_CODE, CDF_LENGTH, DECIMAL_POINT, STATUS_CODE, COLUMN_NULLABLE, LABEL_ID, CDF_NAME01, ORDINAL"
                + " FROM ZZCDF WHERE UID_CODE = " + Condition.Literal(UID_CODE) + " ORDER BY ORDINAL");
        }
    }
}
