/*
 * A text input that adds onblur only when OnBlurEvents is set.
 */
namespace Ixlelin.Framework.UI
{
    public class WebTextBox : AComponent
    {
        public string OnBlurEvents { get; set; } = "";

        internal override string Events
        {
            get { return OnBlurEvents == "" ? "" : Attr("onblur", OnBlurEvents); }
        }
    }
}
