/*
 * Holds one department record whose five text properties are mapped to columns of table ZNDEPTBM,
 * along with status, error, security and audit fields that travel with it. The action class in
 * UID02128AU.cs hands this entity to the model's Retrieves, Default, Update, AddNew, Delete and
 * UserDefine calls and reads the returned entity. It accepts that result into the view only when
 * the Exceptions list is empty, or, for retrieval, when DATA_STATUS_CODE reads "Verified".
 */
#region Using Directives

using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;

#endregion

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Business logical object
    /// </summary>
    public class UID02128AE : EntityObject
    {
        #region Properties

        /// <summary>
        /// Each mapped property is a plain get/set over a backing string that starts as "" rather
        /// than null, so code comparing these values with "" works on a fresh entity.
        /// </summary>
        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_CODE")]
        public string DEPT_CODE { get { return _DEPT_CODE; } set { _DEPT_CODE = value; } }
        private string _DEPT_CODE = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_NAME01")]
        public string DEPT_NAME01 { get { return _DEPT_NAME01; } set { _DEPT_NAME01 = value; } }
        private string _DEPT_NAME01 = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_DIR")]
        public string DEPT_DIR { get { return _DEPT_DIR; } set { _DEPT_DIR = value; } }
        private string _DEPT_DIR = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_TEL")]
        public string DEPT_TEL { get { return _DEPT_TEL; } set { _DEPT_TEL = value; } }
        private string _DEPT_TEL = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_RMKS")]
        public string DEPT_RMKS { get { return _DEPT_RMKS; } set { _DEPT_RMKS = value; } }
        private string _DEPT_RMKS = "";

        /// <summary>
        /// Public field that starts empty; the action code treats a count of zero as success and
        /// only then commits and copies the entity into the view.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
        public string DATA_ATVT_CODE { get { return _DATA_ATVT_CODE; } set { _DATA_ATVT_CODE = value; } }
        public string ATVT_CODE { get { return _ATVT_CODE; } set { _ATVT_CODE = value; } }
        public string P_DATA { get { return _P_DATA; } set { _P_DATA = value; } }
        public Wxf Wxf { get { return _Wxf; } set { _Wxf = value; } }
        /// <summary>
        /// Computed on every read as the Base64 encoding of "DEPT_CODE=" plus the current code, so
        /// a code of A01 encodes the text "DEPT_CODE=A01". This has the same key=value shape the
        /// PICKUP branch of OnRetrieve parses with Base64 decoding turned on.
        /// </summary>
        public string PK_DATA { get { return ZZGeneral.Base64Encoder("DEPT_CODE=" + this.DEPT_CODE); } }

        private string _DATA_ATVT_CODE = "";
        /// <summary>
        /// Starts as "Unproven"; OnRetrieve replaces the view's entity only when a result comes
        /// back with "Verified" here.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        private string _ATVT_CODE = "";
        private string _P_DATA = "";
        private Wxf _Wxf = new Wxf();

        private string _USECURITY_CODE1 = "";
        private string _USECURITY_CODE2 = "";
        private string _USECURITY_CODE3 = "";
        private string _USECURITY_CODE4 = "";
        private string _USECURITY_CODE5 = "";
        private string _USECURITY_CODE6 = "";
        /// <summary>
        /// The security codes default to empty strings and the right defaults to 50, not zero.
        /// </summary>
        private int _USECURITY_RIGHT = 50;

        public string USECURITY_CODE1 { get { return _USECURITY_CODE1; } set { _USECURITY_CODE1 = value; } }
        public string USECURITY_CODE2 { get { return _USECURITY_CODE2; } set { _USECURITY_CODE2 = value; } }
        public string USECURITY_CODE3 { get { return _USECURITY_CODE3; } set { _USECURITY_CODE3 = value; } }
        public string USECURITY_CODE4 { get { return _USECURITY_CODE4; } set { _USECURITY_CODE4 = value; } }
        public string USECURITY_CODE5 { get { return _USECURITY_CODE5; } set { _USECURITY_CODE5 = value; } }
        public string USECURITY_CODE6 { get { return _USECURITY_CODE6; } set { _USECURITY_CODE6 = value; } }
        public int USECURITY_RIGHT { get { return _USECURITY_RIGHT; } set { _USECURITY_RIGHT = value; } }

        /// <summary>
        /// The add and change audit values are plain strings, empty by default, and carry no
        /// AttributeMapping, unlike the ZNDEPTBM properties above.
        /// </summary>
        private string _UZADD_DATE = "";
        private string _UZADD_USER = "";
        private string _UZCHG_DATE = "";
        private string _UZCHG_USER = "";
        public string UZADD_DATE { get { return _UZADD_DATE; } set { _UZADD_DATE = value; } }
        public string UZADD_USER { get { return _UZADD_USER; } set { _UZADD_USER = value; } }
        public string UZCHG_DATE { get { return _UZCHG_DATE; } set { _UZCHG_DATE = value; } }
        public string UZCHG_USER { get { return _UZCHG_USER; } set { _UZCHG_USER = value; } }

        #endregion

        public UID02128AE()
        {
        }
    }
}
