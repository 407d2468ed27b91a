/*
 * Wraps string.IsNullOrEmpty, so null and "" both count as empty.
 */
namespace Ixlelin.Framework.Util
{
    public static class Util
    {
        public static bool IsNullOrEmpty(string cText)
        {
            return string.IsNullOrEmpty(cText);
        }
    }
}
