/*
 * Renders a lookup block: the WebOption choice, a text input holding Text, and a button that calls
 * ZZPost with RETRIEVE:LOOKUP.
 */
using System.Web.UI;

using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The lookup: its option (the column), its text and a button that posts RETRIEVE:LOOKUP
    /// </summary>
    public class WebLookup
    {
        /// <summary>
        /// Serves as both the name and the id of the input, so the posted lookup text is always
        /// read back under this one key.
        /// </summary>
        internal const string TextName = "Txt_Quick_Data";

        public string Text { get; set; } = "";
        public string UGET_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public WebOption XWebOption { get; set; } = new WebOption();

        internal void Render(HtmlTextWriter oWriter)
        {
            oWriter.Write("<div class=\"ZZLookup\">");
            XWebOption.Render(oWriter);
            oWriter.Write("<input type=\"text\"" + AComponent.Attr("name", TextName) + AComponent.Attr("id", TextName) + AComponent.Attr("value", Text)
                + "><button type=\"button\" onclick=\"return ZZPost('RETRIEVE:LOOKUP', 'VIEW', '')\">Lookup</button></div>");
        }
    }
}
