using System.Collections.Generic;

using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The dependent fields of a screen (ZZDEPEND): field NAME is cleared when field DEPEND_NAME changes
    /// </summary>
    public class XDepend
    {
        public string UID_CODE { get; set; } = "";
        public StreamContext Trans { get; set; }
        public List<VContexts> Depends { get; private set; } = new List<VContexts>();

        public void Process()
        {
            Depends = VContexts.Select(Trans, "SELECT NAME, DEPEND_NAME FROM ZZDEPEND WHERE UID_CODE = " + Condition.Literal(UID_CODE));
        }
    }
}
