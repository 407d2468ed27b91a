/*
 * The ASP.NET handler base of a screen, with session state available. ProcessRequest calls OnInit,
 * then Process, then Render on the response. Process splits the posted event into an action and a
 * code and dispatches it to one of the abstract handlers. OnInit is expected to set ZZEventArgs
 * and ZZVIEW_STATUS_CODE, because Process reads both.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The class the web server calls for a screen: a request runs OnInit, Process, then Render on the response
    /// </summary>
    public abstract class BaseAction : IHttpHandler, IRequiresSessionState
    {
        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string ZZVIEW_STATUS_CODE { get; set; } = "";

        public bool IsReusable
        {
            // False makes ASP.NET create a new handler for each request, so the properties never
            // carry state from one request to the next.
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            OnInit(objHttpContext);
            Process();
            HtmlTextWriter oWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            Render(oWriter);
            // Flushing pushes the buffered HTML into the response output.
            oWriter.Flush();
        }

        public abstract void OnInit(HttpContext objHttpContext);
        public abstract void Render(HtmlTextWriter objTextWriter);
        public abstract void OnRetrieve(string cDefined_Code);
        public abstract void OnDefault();
        public abstract void OnUpdate();
        public abstract void OnAddNew();
        public abstract void OnDelete();
        public abstract void OnUserDef(string cAction_Code, string cDefined_Code);

        /// <summary>
        /// The posted event, "ACTION" or "ACTION:CODE", turned into its call
        /// </summary>
        public virtual void Process()
        {
            // Only the first colon splits the event. Example: "RETRIEVE:LOOKUP" gives action
            // RETRIEVE and code LOOKUP, and "A:B:C" gives action A and code "B:C".
            int nAt = ZZEventArgs.IndexOf(':');
            string cAction = nAt < 0 ? ZZEventArgs : ZZEventArgs.Substring(0, nAt);
            string cCode = nAt < 0 ? "" : ZZEventArgs.Substring(nAt + 1);
            switch (cAction)
            {
                // No event, as on the first request, is handled as a retrieve with an empty code.
                case "":
                case "RETRIEVE":
                    OnRetrieve(cCode);
                    break;
                case "DEFAULT":
                    OnDefault();
                    break;
                case "SAVE":
                    // SAVE runs OnAddNew or OnUpdate according to the view status; in any other
                    // status it does nothing.
                    if (ZZVIEW_STATUS_CODE == "ADDNEW") { OnAddNew(); }
                    else if (ZZVIEW_STATUS_CODE == "UPDATE") { OnUpdate(); }
                    break;
                case "DELETE":
                    OnDelete();
                    break;
                default:
                    // Any action not named above goes to OnUserDef with its code.
                    OnUserDef(cAction, cCode);
                    break;
            }
        }
    }
}
