/*
 * A text box whose input type is HTML date.
 */
namespace Ixlelin.Framework.UI
{
    public class WebDateBox : WebTextBox
    {
        internal override string InputType
        {
            get { return "date"; }
        }
    }
}
