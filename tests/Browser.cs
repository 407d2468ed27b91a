/*
 * Drives the screen's page in-process, the way a browser would. Open builds an HttpContext with
 * the query, attaches the one shared session and runs ProcessRequest, then keeps the HTML it
 * wrote. Press, the indexer and Grid all read that last HTML, so Open must run first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;

using Ixlelin.UserPanel;

namespace Ixlelin.Tests
{
    /// <summary>
    /// Requests UID02128A.aspx through UID02128AUI.ProcessRequest in one ASP.NET session, posting back the page's own inputs as a browser does
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// One session container serves every request, so session state carries from one Open to
        /// the next.
        /// </summary>
        private HttpSessionStateContainer _Session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(),
            20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);

        public string Html { get; private set; } = "";

        public string Open(string cQuery)
        {
            StringWriter oWriter = new StringWriter();
            // Field values travel in the query string, which the request's indexer reads.
            HttpContext oContext = new HttpContext(new HttpRequest("UID02128A.aspx", "http://127.0.0.1/UID02128A.aspx", cQuery), new HttpResponse(oWriter));
            SessionStateUtility.AddHttpSessionStateToContext(oContext, _Session);
            // Set so that code reading HttpContext.Current, such as ZZGeneral.XRequest, sees this
            // request.
            HttpContext.Current = oContext;
            new UID02128AUI().ProcessRequest(oContext);
            Html = oWriter.ToString();
            return Html;
        }

        /// <summary>
        /// What a button does: the event into the page's hidden fields, then the form posted with the fields given ("name=value") changed
        /// </summary>
        public string Press(string cArgs, string cStatus, string cOpts = "", params string[] cFields)
        {
            Dictionary<string, string> oValues = Inputs();
            oValues["ZZEventArgs"] = cArgs;
            oValues["ZZEventStatus"] = cStatus;
            oValues["ZZEventOpts"] = cOpts;
            foreach (string cField in cFields)
            {
                // Splits at the first '=' only, so "DEPT_NAME01=A=B" sets DEPT_NAME01 to "A=B".
                // Each field must contain '='.
                oValues[cField.Substring(0, cField.IndexOf('='))] = cField.Substring(cField.IndexOf('=') + 1);
            }
            // Every input of the page is sent again, with keys and values URL-encoded.
            return Open(string.Join("&", oValues.Select(o => HttpUtility.UrlEncode(o.Key) + "=" + HttpUtility.UrlEncode(o.Value))));
        }

        public string this[string cName]
        {
            // A name the page does not contain throws, as a Dictionary lookup does.
            get { return Inputs()[cName]; }
        }

        public Dictionary<string, string> Inputs()
        {
            Dictionary<string, string> oValues = new Dictionary<string, string>();
            // Three patterns: non-checkbox inputs with attributes in the order type, name,
            // optional id, value; textareas with their text; and selects with their selected
            // option. Only one pattern matches each time, so joining the groups yields that
            // match's name and value. A later duplicate name overwrites an earlier one.
            foreach (Match oMatch in Regex.Matches(Html, "<input type=\"(?!checkbox)[^\"]*\" name=\"([^\"]*)\"(?: id=\"[^\"]*\")? value=\"([^\"]*)\"|<textarea name=\"([^\"]*)\"[^>]*>([^<]*)<"
                + "|<select name=\"([^\"]*)\".*?<option value=\"([^\"]*)\" selected", RegexOptions.Singleline))
            {
                string cName = oMatch.Groups[1].Value + oMatch.Groups[3].Value + oMatch.Groups[5].Value;
                oValues[cName] = HttpUtility.HtmlDecode(oMatch.Groups[2].Value + oMatch.Groups[4].Value + oMatch.Groups[6].Value);
            }
            return oValues;
        }

        /// <summary>
        /// The DEPT_CODE of each row of the grid
        /// </summary>
        public string[] Grid()
        {
            // Returns the first cell of each row whose tag holds a ZZPost('RETRIEVE:PICKUP' call,
            // in page order, read from the decoded HTML.
            return Regex.Matches(HttpUtility.HtmlDecode(Html), "<tr[^>]*ZZPost\\('RETRIEVE:PICKUP'[^>]*><td>([^<]*)<").Cast<Match>().Select(o => o.Groups[1].Value).ToArray();
        }
    }
}
