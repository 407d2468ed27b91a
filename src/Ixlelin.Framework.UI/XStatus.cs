using System.Web;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The page's status values, read from the request and written back into the page
    /// </summary>
    public class XStatus : VContexts
    {
        internal static readonly string[] Names = { "ZZLiveBlock", "LOGON_LANG", "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts",
            "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "IsPostBack", "ZZXUID_CODE", "ZZUSQL_CODE" };

        /// <summary>
        /// The event's values, written back blank so that a re-post repeats nothing
        /// </summary>
        internal static readonly string[] EventNames = { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" };

        public void OnInit(HttpContext objHttpContext)
        {
            foreach (string cName in Names)
            {
                this[cName] = objHttpContext.Request[cName];
            }
        }
    }
}
