/*
 * A component that reports hidden as its input type.
 */
namespace Ixlelin.Framework.UI
{
    public class WebHideBox : AComponent
    {
        internal override string InputType
        {
            get { return "hidden"; }
        }
    }
}
