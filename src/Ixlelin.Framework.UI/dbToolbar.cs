namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The toolbar of a screen: the buttons of its sets, of every class
    /// </summary>
    public class dbToolbar : ZZBTNS
    {
    }
}
