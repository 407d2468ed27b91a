/*
 * Renders a checkbox that posts YES when ticked. It shows as checked only when Text is exactly
 * YES, and a non-editable box cancels its click.
 */
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Text "YES" when checked
    /// </summary>
    public class WebCheckBox : AComponent
    {
        internal override void Render(HtmlTextWriter oWriter, bool blnEditable)
        {
            oWriter.Write("<input type=\"checkbox\"" + Attr("name", Name) + Attr("id", Name) + " value=\"YES\""
                + (Text == "YES" ? " checked" : "") + (blnEditable ? "" : " onclick=\"return false\"") + ">");
        }
    }
}
