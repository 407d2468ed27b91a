/*
 * Holds value and caption pairs and renders them as a select, or as one hidden input when
 * STATUS_CODE is HIDDEN. Options must be added with Add before Render for them to appear.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A choice of values: a list, or one hidden value (the first added) when STATUS_CODE is HIDDEN
    /// </summary>
    public class WebOption
    {
        /// <summary>
        /// Each entry is {value, caption} in insertion order; duplicate values are kept.
        /// </summary>
        private List<string[]> _Options = new List<string[]>();

        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";

        public void Add(string cValue, string cCaption)
        {
            _Options.Add(new[] { cValue, cCaption });
        }

        internal void Render(HtmlTextWriter oWriter)
        {
            // An empty Text falls back to the first option's value, so options A and B with Text
            // "" select A; with no options the value stays empty.
            string cValue = Text != "" || _Options.Count == 0 ? Text : _Options[0][0];
            if (STATUS_CODE == "HIDDEN")
            {
                oWriter.Write("<input type=\"hidden\"" + AComponent.Attr("name", Name) + AComponent.Attr("id", Name) + AComponent.Attr("value", cValue) + ">");
                return;
            }
            oWriter.Write("<select" + AComponent.Attr("name", Name) + AComponent.Attr("id", Name) + ">");
            foreach (string[] cOption in _Options)
            {
                // Only options whose value equals cValue are marked selected; captions are
                // HTML-encoded here, while values go through Attr.
                oWriter.Write("<option" + AComponent.Attr("value", cOption[0]) + (cOption[0] == cValue ? " selected" : "") + ">" + HttpUtility.HtmlEncode(cOption[1]) + "</option>");
            }
            oWriter.Write("</select>");
        }
    }
}
