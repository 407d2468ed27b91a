/*
 * Loads a record's buttons into XWebBTNS from ZZBTNS, filtered by the BTNS_CODE sets, by
 * DATA_STATUS_CODE and optionally by BTN_CLASS_CODE. Trans and the codes must be set before
 * Process.
 */
using System.Linq;

using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The buttons of the ";" listed sets of BTNS_CODE (ZZBTNS) for the record's DATA_STATUS_CODE
    /// </summary>
    public class ZZBTNS
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string BTN_CLASS_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string DATA_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public WebBTNS XWebBTNS { get; private set; } = new WebBTNS();

        public void Process()
        {
            XWebBTNS = new WebBTNS();
            // BTNS_CODE "A;B" gives one literal per code in the IN list. Rows with an empty
            // DATA_STATUS_CODE apply to any status, an empty BTN_CLASS_CODE adds no class filter,
            // and the rows follow ORDINAL.
            XWebBTNS.Buttons = VContexts.Select(Trans, "SELECT CAPTION, EVENT_ARGS, EVENT_STATUS, VIEW_STATUS_CODE FROM ZZBTNS WHERE BTNS_CODE IN ("
                + string.Join(", ", BTNS_CODE.Split(';').Select(Condition.Literal)) + ") AND DATA_STATUS_CODE IN ('', " + Condition.Literal(DATA_STATUS_CODE) + ")"
                + (BTN_CLASS_CODE != "" ? " AND BTN_CLASS_CODE = " + Condition.Literal(BTN_CLASS_CODE) : "") + " ORDER BY ORDINAL");
        }
    }
}
