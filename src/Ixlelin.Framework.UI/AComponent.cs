/*
 * Base of a form field that writes itself as an HTML input. Listed decides from a comma list
 * whether the field is editable in the current view status. Hidden fields and read-only fields
 * still write an input, so their values are posted. Subclasses change the input type, the script
 * events or the whole markup by overriding the virtual members.
 */
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A field of a form: editable in the view statuses of STATUS_CODE, not shown when HIDDEN
    /// </summary>
    public abstract class AComponent
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string Caption { get; set; } = "";
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public string STATUS_CODE { get; set; } = "";
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; } = 1;
        public int ROWSPAN { get; set; } = 1;
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; } = true;
        public bool LINE_REVEAL { get; set; }

        internal bool Hidden
        {
            // A HIDDEN field is written as a hidden input and is still posted.
            get { return STATUS_CODE == "HIDDEN"; }
        }

        internal bool Editable(string cVIEW_STATUS_CODE)
        {
            return Listed(STATUS_CODE, cVIEW_STATUS_CODE);
        }

        /// <summary>
        /// True when the "," list of view statuses holds the one given
        /// </summary>
        internal static bool Listed(string cList, string cVIEW_STATUS_CODE)
        {
            // The commas on both sides make only whole entries match. Example: "VIEW,UPDATE" holds
            // UPDATE, because ",VIEW,UPDATE," contains ",UPDATE,", but "ADDNEW" does not hold ADD.
            return ("," + cList + ",").Contains("," + cVIEW_STATUS_CODE + ",");
        }

        /// <summary>
        /// Its input; a read-only one is still posted
        /// </summary>
        internal virtual void Render(HtmlTextWriter oWriter, bool blnEditable)
        {
            // Read-only fields get the readonly attribute rather than disabled, because browsers
            // post readonly inputs and drop disabled ones. Script events are added only when the
            // field is editable, and a positive Length sets both maxlength and size.
            oWriter.Write("<input type=\"" + (Hidden ? "hidden" : InputType) + "\"" + Attr("name", Name) + Attr("id", Name) + Attr("value", Text)
                + (Length > 0 ? Attr("maxlength", Length.ToString()) + Attr("size", Length.ToString()) : "") + (blnEditable ? Events : " readonly") + ">");
        }

        internal virtual string InputType
        {
            get { return "text"; }
        }

        internal virtual string Events
        {
            get { return ""; }
        }

        internal static string Attr(string cName, string cValue)
        {
            // The value is encoded for a double-quoted attribute.
            return " " + cName + "=\"" + HttpUtility.HtmlAttributeEncode(cValue) + "\"";
        }
    }
}
