namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The key library of a screen's documents; the department master keys its rows by DEPT_CODE alone
    /// </summary>
    public class ZZHDKeyLib : BLogic
    {
    }
}
