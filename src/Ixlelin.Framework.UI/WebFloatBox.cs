/*
 * A number box whose step follows Decimal_Point.
 */
namespace Ixlelin.Framework.UI
{
    public class WebFloatBox : WebTextBox
    {
        internal override string InputType
        {
            get { return "number"; }
        }

        internal override string Events
        {
            // Decimal_Point 2 gives step 0.01; zero or less gives step 1.
            get { return Attr("step", Decimal_Point > 0 ? "0." + new string('0', Decimal_Point - 1) + "1" : "1") + base.Events; }
        }
    }
}
