using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The option lists of a screen
    /// </summary>
    public class XOption
    {
        /// <summary>
        /// Starts empty rather than null; Trans has no default.
        /// </summary>
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
    }
}
