/*
 * Holds one row of table ZNDEPTBM. Every property carries an AttributeMapping that names that
 * table and its own column, which is how StreamContext finds the table, the column list and the
 * values. StreamContext does not read the key from here; it gets the key columns from the database
 * at run time.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// A row of ZNDEPTBM, the department master; DEPT_CODE is its key
    /// </summary>
    public class ZNDEPTBMEntity : EntityObject
    {
        #region Properties

        /// <summary>
        /// Every property must name the same TableName, because StreamContext takes the table from
        /// the first mapped property.
        /// </summary>
        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_CODE")]
        public string DEPT_CODE { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_NAME01")]
        public string DEPT_NAME01 { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_DIR")]
        public string DEPT_DIR { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_TEL")]
        public string DEPT_TEL { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "DEPT_RMKS")]
        public string DEPT_RMKS { get; set; } = "";

        /// <summary>
        /// StreamContext leaves a null date unset, so it stays DateTime.MinValue; values from the
        /// database are converted with Convert.ChangeType.
        /// </summary>
        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE { get; set; }

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZADD_USER")]
        public string ZADD_USER { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE { get; set; }

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER { get; set; } = "";

        /// <summary>
        /// ZZDataPermission.AccessCondition tests columns named ZSECURITY_CODE1 to ZSECURITY_CODE6,
        /// which are these six columns.
        /// </summary>
        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1 { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2 { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3 { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4 { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5 { get; set; } = "";

        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6 { get; set; } = "";

        /// <summary>
        /// An int column: a null leaves 0.
        /// </summary>
        [AttributeMapping(TableName = "ZNDEPTBM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT { get; set; }

        #endregion
    }
}
