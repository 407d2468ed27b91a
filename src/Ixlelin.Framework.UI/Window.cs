/*
 * Builds a screen's whole HTML page around the components handed to it, and first copies the
 * posted request values into those components. The Add methods register the panels, lookup, form,
 * optional grid and toolbars before OnInit or Render runs. OnInit writes the posted values into
 * the form fields, the lookup text and the lookup's option. Render writes the head with a ZZPost
 * script, the hidden status fields and the tab, then the toolbars, the exceptions, the lookup, the
 * form and the grid, in that order. It then closes Trans, so Render must be the last use of the
 * context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The page of a screen: one HTML form that posts back to itself
    /// </summary>
    public class Window
    {
        private WebPanels _Panels = new WebPanels();
        private WebLookup _Lookup = new WebLookup();
        private XForm _Form = new XForm();
        /// <summary>
        /// Null until AddWxfPanel is called. The other components start with defaults, so Render
        /// still works when their Add method is never called.
        /// </summary>
        private WebCellsPanel _Grid;
        private List<WebBTNS> _ToolBars = new List<WebBTNS>();

        public StreamContext Trans { get; set; }
        public string ZZLiveBlock { get; set; } = "";
        public string LOGON_LANG { get; set; } = "";
        public string DbName { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public XStatus WindowsStatus { get; set; } = new XStatus();
        public string UID_CODE { get; set; } = "";
        public string Template { get; set; } = "";
        public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

        /// <summary>
        /// Replaces the current panels. AddToolBar, by contrast, appends, and toolbars render in
        /// the order they were added.
        /// </summary>
        public void AddPanels(WebPanels oPanels)
        {
            _Panels = oPanels;
        }

        public void AddLookUp(WebLookup oLookup)
        {
            _Lookup = oLookup;
        }

        public void AddWebForm(XForm oForm)
        {
            _Form = oForm;
        }

        public void AddWxfPanel(WebCellsPanel oGrid)
        {
            _Grid = oGrid;
        }

        public void AddToolBar(WebBTNS oToolBar)
        {
            _ToolBars.Add(oToolBar);
        }

        /// <summary>
        /// The posted values into the form's fields (a DEFAULT event starts a blank record), the lookup and its option
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            HttpRequest oRequest = objHttpContext.Request;
            if (oRequest["ZZEventArgs"] != "DEFAULT")
            {
                // Only fields whose name appears in the request are overwritten; a field absent
                // from the post keeps its current text.
                foreach (AComponent oComponent in _Form.Objects.Where(o => oRequest[o.Name] != null))
                {
                    oComponent.Text = oRequest[oComponent.Name];
                }
            }
            // An absent lookup text or option becomes "" rather than null.
            _Lookup.Text = oRequest[WebLookup.TextName] ?? "";
            _Lookup.XWebOption.Text = oRequest[_Lookup.XWebOption.Name] ?? "";
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            // A blank status falls back to "VIEW". The same status goes to every toolbar, the form
            // and the grid.
            string cStatus = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;
            ZZCaptions oCaptions = new ZZCaptions();
            oCaptions.DbName = DbName;
            oCaptions.LoadCaption();
            // The caption is HTML-encoded once and used in both the title and the tab.
            string cTitle = HttpUtility.HtmlEncode(oCaptions.Caption(UID_CODE, "lbl_" + UID_CODE));
            // ZZPost fills the three hidden event fields and submits the form. The tab link uses
            // it to post RETRIEVE:ACTIVETAB in VIEW status.
            objTextWriter.Write("<!DOCTYPE html><html" + AComponent.Attr("lang", LOGON_LANG) + "><head><meta charset=\"utf-8\"><title>" + cTitle + "</title>"
                + "<script>function ZZPost(cArgs, cStatus, cOpts) { var f = document.getElementById('ZZForm'); f.elements['ZZEventArgs'].value = cArgs;"
                + " f.elements['ZZEventStatus'].value = cStatus; f.elements['ZZEventOpts'].value = cOpts; f.submit(); return false; }</script></head><body>"
                + "<form id=\"ZZForm\" method=\"post\"" + AComponent.Attr("action", UID_CODE + ".aspx") + ">");
            foreach (string cName in XStatus.Names)
            {
                // Event fields are written blank and IsPostBack is always "YES"; every other name
                // echoes WindowsStatus. For example, a posted ZZEventArgs of "NEXT" comes back as
                // "".
                string cValue = XStatus.EventNames.Contains(cName) ? "" : cName == "IsPostBack" ? "YES" : WindowsStatus[cName];
                objTextWriter.Write("<input type=\"hidden\"" + AComponent.Attr("name", cName) + AComponent.Attr("value", cValue) + ">");
            }
            objTextWriter.Write("<div class=\"ZZTab\"><a href=\"#\" onclick=\"return ZZPost('RETRIEVE:ACTIVETAB', 'VIEW', '')\">" + cTitle + "</a></div>");
            foreach (WebBTNS oToolBar in _ToolBars)
            {
                oToolBar.Render(objTextWriter, cStatus);
            }
            foreach (LogisticException oException in Exceptions)
            {
                // Each exception shows the caption of "lbl_" plus its field name, then its rule
                // code, all HTML-encoded.
                objTextWriter.Write("<p class=\"ZZException\">" + HttpUtility.HtmlEncode(oCaptions.Caption(UID_CODE, "lbl_" + oException.Name) + ": " + oException.Logistic) + "</p>");
            }
            _Lookup.Render(objTextWriter);
            _Form.Render(objTextWriter, cStatus);
            if (_Grid != null)
            {
                _Grid.Render(objTextWriter, cStatus, oCaptions);
            }
            objTextWriter.Write("</form></body></html>");
            // Closed only after the whole page is written. The tests check that writes not
            // committed do not reach the table after Close.
            Trans.Close();
        }
    }
}
