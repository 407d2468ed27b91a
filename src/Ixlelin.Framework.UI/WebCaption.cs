/*
 * A field shown as plain text rather than as an input.
 */
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A text shown, not edited
    /// </summary>
    public class WebCaption : AComponent
    {
        internal override void Render(HtmlTextWriter oWriter, bool blnEditable)
        {
            // blnEditable is ignored and no input is written, so a caption is never posted back.
            oWriter.Write("<span" + Attr("id", Name) + ">" + HttpUtility.HtmlEncode(Text) + "</span>");
        }
    }
}
