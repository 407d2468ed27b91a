/*
 * Collects a screen's components and renders them as two tables: the main fields sorted by Index,
 * then the auth fields in the order they were added. One script is then written for each
 * dependency; it clears the NAME field when the DEPEND_NAME field changes. Components and
 * dependencies are added first, and Render writes everything, with Layout doing the row and cell
 * grouping for both tables.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The fields of a screen in Index order, then its security and audit captions
    /// </summary>
    public class XForm
    {
        private List<AComponent> _AuthObjects = new List<AComponent>();
        private List<VContexts> _Depends = new List<VContexts>();

        public string UID_CODE { get; set; } = "";
        public string DbName { get; set; } = "";

        internal List<AComponent> Objects { get; private set; } = new List<AComponent>();

        public void AddObject(AComponent oComponent)
        {
            Objects.Add(oComponent);
        }

        public void AuthObject(AComponent oComponent)
        {
            _AuthObjects.Add(oComponent);
        }

        public void AddXDepend(List<VContexts> oDepends)
        {
            _Depends.AddRange(oDepends);
        }

        internal void Render(HtmlTextWriter oWriter, string cVIEW_STATUS_CODE)
        {
            // OrderBy is stable, so components with equal Index keep the order in which they were
            // added.
            Layout(oWriter, Objects.OrderBy(o => o.Index).ToList(), cVIEW_STATUS_CODE, "ZZXForm");
            Layout(oWriter, _AuthObjects, cVIEW_STATUS_CODE, "ZZAuth");
            foreach (VContexts oDepend in _Depends)
            {
                // NAME and DEPEND_NAME must each be the id of a rendered field for the listener to
                // attach.
                oWriter.Write("<script>document.getElementById('" + oDepend["DEPEND_NAME"] + "').addEventListener('change', function () { document.getElementById('"
                    + oDepend["NAME"] + "').value = ''; });</script>");
            }
        }

        /// <summary>
        /// A table: NEW_LINE starts a row, NEW_CELL a captioned cell; HIDDEN fields are hidden inputs
        /// </summary>
        private static void Layout(HtmlTextWriter oWriter, List<AComponent> oComponents, string cVIEW_STATUS_CODE, string cClass)
        {
            // Hidden components are written before the table, non-editable and without captions.
            foreach (AComponent oComponent in oComponents.Where(o => o.Hidden))
            {
                oComponent.Render(oWriter, false);
            }
            oWriter.Write("<table class=\"" + cClass + "\">");
            // These flags track whether a tr or a td is open, so that each is closed before a new
            // one starts and again at the end.
            bool blnRow = false;
            bool blnCell = false;
            foreach (AComponent oComponent in oComponents.Where(o => !o.Hidden))
            {
                string cCaption = "<label" + AComponent.Attr("for", oComponent.Name) + ">" + HttpUtility.HtmlEncode(oComponent.Caption) + (oComponent.Compulsory ? " *" : "") + "</label>";
                // The first visible component always opens a row, even without NEW_LINE.
                if (oComponent.NEW_LINE || !blnRow)
                {
                    oWriter.Write((blnCell ? "</td>" : "") + (blnRow ? "</tr>" : "") + "<tr" + (oComponent.LINE_REVEAL ? " style=\"border-top: 1px solid\"" : "") + ">");
                    blnRow = true;
                    blnCell = false;
                }
                // A component starts a captioned cell on NEW_CELL or at the start of a row, and
                // otherwise joins the open cell with its caption inline. For example, A
                // (NEW_LINE), B, C (NEW_CELL) gives one row with a cell holding A and B, then a
                // cell holding C.
                if (oComponent.NEW_CELL || !blnCell)
                {
                    oWriter.Write((blnCell ? "</td>" : "") + "<th>" + cCaption + "</th><td" + AComponent.Attr("colspan", oComponent.COLSPAN.ToString())
                        + AComponent.Attr("rowspan", oComponent.ROWSPAN.ToString()) + ">");
                    blnCell = true;
                }
                else
                {
                    oWriter.Write(" " + cCaption + " ");
                }
                oComponent.Render(oWriter, oComponent.Editable(cVIEW_STATUS_CODE));
            }
            // Closes whatever is still open; with no visible components only the empty table tags
            // are written.
            oWriter.Write((blnCell ? "</td>" : "") + (blnRow ? "</tr>" : "") + "</table>");
        }
    }
}
