using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The rights of a user on a screen (ZZDOCS_RIGHT): ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE
    /// </summary>
    public class ZZDocsPermission : BLogic
    {
        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
        {
            return VContexts.Select(Trans, "SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = " + Condition.Literal(cUID_CODE)
                + " AND LOGON_ID = " + Condition.Literal(cLOGON_ID) + " AND RIGHT_CODE = " + Condition.Literal(cRIGHT_CODE)).Count > 0;
        }
    }
}
