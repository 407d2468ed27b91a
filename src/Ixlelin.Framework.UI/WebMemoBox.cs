/*
 * Renders Text, HTML-encoded, inside a textarea.
 */
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    public class WebMemoBox : WebTextBox
    {
        internal override void Render(HtmlTextWriter oWriter, bool blnEditable)
        {
            // A Height of zero or less gives 3 rows, and maxlength appears only for a positive
            // Length; a non-editable box gets readonly and no Events.
            oWriter.Write("<textarea" + Attr("name", Name) + Attr("id", Name) + Attr("rows", (Height > 0 ? Height : 3).ToString())
                + (Length > 0 ? Attr("maxlength", Length.ToString()) : "") + (blnEditable ? Events : " readonly") + ">" + HttpUtility.HtmlEncode(Text) + "</textarea>");
        }
    }
}
