/*
 * A process-wide singleton that reads a live block's LOGON_ID and LOGON_LANG from ZZLIVE, opening
 * a StreamContext on DbName and closing it on each read.
 */
using System.Linq;

using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The signed-on sessions (ZZLIVE); an unknown live block has no LOGON_ID
    /// </summary>
    public class XLiveManagement
    {
        private static readonly XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public string DbName { get; set; } = "";

        public VContexts this[string cLiveBlock]
        {
            get
            {
                StreamContext oTrans = new StreamContext(DbName);
                try
                {
                    // An unknown block gives an empty VContexts, so LOGON_ID reads as ""; when
                    // several rows match, the first one returned is used.
                    return VContexts.Select(oTrans, "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = " + Condition.Literal(cLiveBlock)).FirstOrDefault() ?? new VContexts();
                }
                finally
                {
                    oTrans.Close();
                }
            }
        }
    }
}
