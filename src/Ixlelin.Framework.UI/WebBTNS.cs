/*
 * Writes a toolbar row with one button for each row of Buttons whose VIEW_STATUS_CODE lists the
 * current view status. Each button posts its EVENT_ARGS and EVENT_STATUS through ZZPost.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// Buttons, each shown in the view statuses of its VIEW_STATUS_CODE; a button posts its event
    /// </summary>
    public class WebBTNS
    {
        internal List<VContexts> Buttons { get; set; } = new List<VContexts>();

        internal void Render(HtmlTextWriter oWriter, string cVIEW_STATUS_CODE)
        {
            oWriter.Write("<table class=\"ZZToolbar\"><tr>");
            foreach (VContexts oButton in Buttons.Where(o => AComponent.Listed(o["VIEW_STATUS_CODE"], cVIEW_STATUS_CODE)))
            {
                // The third ZZPost argument is left empty here; the grid puts a row's PK_DATA in
                // that place.
                oWriter.Write("<td><button type=\"button\"" + AComponent.Attr("onclick", "return ZZPost('" + oButton["EVENT_ARGS"] + "', '" + oButton["EVENT_STATUS"] + "', '')")
                    + ">" + HttpUtility.HtmlEncode(oButton["CAPTION"]) + "</button></td>");
            }
            oWriter.Write("</tr></table>");
        }
    }
}
