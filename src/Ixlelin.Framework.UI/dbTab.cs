/*
 * Create fetches the screen's WebPanels from the ASP.NET session under "dbTab." plus UID_CODE and
 * stores a new one on first use, so panel values persist across the session's requests.
 */
using System.Web;

using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A screen's tab: its panels live in the ASP.NET session
    /// </summary>
    public class dbTab
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebPanels Panels { get; private set; }

        public void Create()
        {
            string cKey = "dbTab." + UID_CODE;
            Panels = HttpContext.Current.Session[cKey] as WebPanels;
            if (Panels == null)
            {
                Panels = new WebPanels();
                HttpContext.Current.Session[cKey] = Panels;
            }
        }
    }
}
