using System.Linq;

using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// YES/NO settings (ZZSETTING): the user's own, else the one for everyone (LOGON_ID '')
    /// </summary>
    public class ZZSetting : BLogic
    {
        public bool getBoolean(string cSETTING_CODE, string cDefault)
        {
            VContexts oSetting = VContexts.Select(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = " + Condition.Literal(cSETTING_CODE)
                + " AND LOGON_ID IN ('', " + Condition.Literal(ZZLOGON_ID) + ") ORDER BY LOGON_ID DESC").FirstOrDefault();
            return (oSetting == null ? cDefault : oSetting.getValue("SETTING_VALUE")) == "YES";
        }
    }
}
