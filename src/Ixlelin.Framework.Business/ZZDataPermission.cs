using System.Linq;

using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The security codes of a user on a table (ZZDATA_RIGHT): a user with codes reaches only the rows that carry them
    /// </summary>
    public class ZZDataPermission : BLogic
    {
        public string TABLE_NAME { get; set; } = "";

        /// <summary>
        /// SECURITY_CODE1..6 and SECURITY_RIGHT of the user on TABLE_NAME
        /// </summary>
        public VContexts ACCESS_AUTH { get; private set; } = new VContexts();

        public void DataAccessRight()
        {
            ACCESS_AUTH = VContexts.Select(Trans, "SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT"
                + " FROM ZZDATA_RIGHT WHERE LOGON_ID = " + Condition.Literal(ZZLOGON_ID) + " AND TABLE_NAME = " + Condition.Literal(TABLE_NAME))
                .FirstOrDefault() ?? new VContexts();
        }

        public void AccessCondition(Condition oCondition)
        {
            for (int i = 1; i <= 6; i++)
            {
                string cCode = ACCESS_AUTH.getValue("SECURITY_CODE" + i);
                if (cCode != "")
                {
                    oCondition.Equals("ZSECURITY_CODE" + i, cCode);
                }
            }
        }

        public void UpdateCondition(Condition oCondition)
        {
            AccessCondition(oCondition);
        }

        public void DeleteCondition(Condition oCondition)
        {
            AccessCondition(oCondition);
        }
    }
}
