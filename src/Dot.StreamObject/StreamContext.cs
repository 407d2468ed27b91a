using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Dot.StreamObject
{
    /// <summary>
    /// A connection to the database that the site's config names; a writeable one holds its writes together until Commit
    /// </summary>
    public class StreamContext
    {
        private string _DbName;
        private DbConnection _Connection;
        private DbTransaction _Transaction;

        public StreamContext(string cDbName)
        {
            _DbName = cDbName;
        }

        public bool Writeable { get; set; }

        #region Entities

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria) where T : EntityObject
        {
            // Every row found is turned into a new instance of the criteria's entity type, then
            // cast to T.
            return Select(oCriteria.EntityType, oCriteria.ToSql(), null).Cast<T>().ToList();
        }

        /// <summary>
        /// The first entity that the criteria find, or null
        /// </summary>
        public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria)
        {
            // Top is set on the caller's criteria object, so it is still 1 after the call.
            oCriteria.Top = 1;
            return Select(oCriteria.EntityType, oCriteria.ToSql(), null).FirstOrDefault();
        }

        /// <summary>
        /// Fills the entity by its key; Verified when the row exists
        /// </summary>
        public void RetrieveEntity(EntityObject oEntity)
        {
            // All rows found fill the same object, and Verified is set only when at least one row
            // was read; otherwise the entity is left as it was.
            Select(oEntity.GetType(), KeyWhere(oEntity), oEntity);
        }

        /// <summary>
        /// Inserts a new entity, updates a Verified one
        /// </summary>
        public void SaveChanges(EntityObject oEntity)
        {
            string cTable = Condition.Column(Table(oEntity.GetType()));
            List<PropertyInfo> oColumns = Columns(oEntity.GetType());
            List<string> cNames = oColumns.Select(o => Condition.Column(Mapping(o).ColumnName)).ToList();
            // Example with mapped columns A and B: a Verified entity gives UPDATE "T" SET "A" =
            // @p0, "B" = @p1 WHERE followed by the key tests; a new one gives INSERT INTO "T"
            // ("A", "B") VALUES (@p0, @p1). The key columns are set in UPDATE too.
            string cText = oEntity.Verified
                ? "UPDATE " + cTable + " SET " + string.Join(", ", cNames.Select((c, i) => c + " = @p" + i)) + KeyWhere(oEntity)
                : "INSERT INTO " + cTable + " (" + string.Join(", ", cNames) + ") VALUES (" + string.Join(", ", cNames.Select((c, i) => "@p" + i)) + ")";
            using (DbCommand oCommand = Command(cText))
            {
                for (int i = 0; i < oColumns.Count; i++)
                {
                    DbParameter oParameter = oCommand.CreateParameter();
                    oParameter.ParameterName = "@p" + i;
                    // The parameter names follow the index of oColumns, which is the order used
                    // for cNames above. A null property is sent as DBNull.
                    oParameter.Value = oColumns[i].GetValue(oEntity) ?? DBNull.Value;
                    oCommand.Parameters.Add(oParameter);
                }
                oCommand.ExecuteNonQuery();
            }
            // After an insert the entity counts as stored, so the next SaveChanges on it runs an
            // UPDATE.
            oEntity.Verified = true;
        }

        public void DeleteEntity(EntityObject oEntity)
        {
            using (DbCommand oCommand = Command("DELETE FROM " + Condition.Column(Table(oEntity.GetType())) + KeyWhere(oEntity)))
            {
                oCommand.ExecuteNonQuery();
            }
            // Clearing Verified makes a later SaveChanges insert the row again.
            oEntity.Verified = false;
        }

        #endregion

        #region Transaction

        public void Commit()
        {
            if (_Transaction != null)
            {
                _Transaction.Commit();
                // Clearing the field lets the next command in a writeable context begin a new
                // transaction.
                _Transaction = null;
            }
        }

        public void RollBack()
        {
            if (_Transaction != null)
            {
                _Transaction.Rollback();
                _Transaction = null;
            }
        }

        /// <summary>
        /// Drops what was not committed and closes the connection
        /// </summary>
        public void Close()
        {
            // Uncommitted writes are rolled back before the connection closes; a later Command
            // opens a new connection.
            RollBack();
            if (_Connection != null)
            {
                _Connection.Close();
                _Connection = null;
            }
        }

        /// <summary>
        /// A command on the open connection, in the transaction of a writeable context
        /// </summary>
        internal DbCommand Command(string cText)
        {
            if (_Connection == null)
            {
                ConnectionStringSettings oSettings = ConfigurationManager.ConnectionStrings[_DbName];
                if (oSettings == null)
                {
                    // Thrown when the config has no connection string of that name.
                    throw new ConfigurationErrorsException("No connection string named '" + _DbName + "'");
                }
                _Connection = DbProviderFactories.GetFactory(oSettings.ProviderName).CreateConnection();
                _Connection.ConnectionString = oSettings.ConnectionString;
                _Connection.Open();
            }
            // Only the first command of a writeable context begins the transaction. Setting
            // Writeable after that has no effect until Commit or RollBack clears it.
            if (Writeable && _Transaction == null)
            {
                _Transaction = _Connection.BeginTransaction();
            }
            DbCommand oCommand = _Connection.CreateCommand();
            // In a read-only context _Transaction is null here, so the command runs outside any
            // transaction.
            oCommand.Transaction = _Transaction;
            oCommand.CommandText = cText;
            return oCommand;
        }

        #endregion

        #region Mapping

        private List<EntityObject> Select(Type oType, string cTail, EntityObject oInto)
        {
            List<EntityObject> oResult = new List<EntityObject>();
            List<PropertyInfo> oColumns = Columns(oType);
            // The SELECT lists the columns in the order of oColumns, so reader column i matches
            // property i below.
            string cText = "SELECT " + string.Join(", ", oColumns.Select(o => Condition.Column(Mapping(o).ColumnName)))
                + " FROM " + Condition.Column(Table(oType)) + cTail;
            using (DbCommand oCommand = Command(cText))
            using (DbDataReader oReader = oCommand.ExecuteReader())
            {
                while (oReader.Read())
                {
                    // With oInto given, no instance is created and each row overwrites the same
                    // entity; otherwise the type needs a parameterless constructor.
                    EntityObject oEntity = oInto ?? (EntityObject)Activator.CreateInstance(oType);
                    for (int i = 0; i < oColumns.Count; i++)
                    {
                        object oValue = oReader.GetValue(i);
                        // A null column leaves the property at its initial value, such as "" for
                        // the entity's string properties.
                        if (!(oValue is DBNull))
                        {
                            oColumns[i].SetValue(oEntity, Convert.ChangeType(oValue, oColumns[i].PropertyType, CultureInfo.InvariantCulture));
                        }
                    }
                    oEntity.Verified = true;
                    oResult.Add(oEntity);
                }
            }
            return oResult;
        }

        /// <summary>
        /// " WHERE" the primary key of the entity's table equals the entity's
        /// </summary>
        private string KeyWhere(EntityObject oEntity)
        {
            List<PropertyInfo> oColumns = Columns(oEntity.GetType());
            List<string> cTests = new List<string>();
            using (DbCommand oCommand = Command("PRAGMA table_info(" + Condition.Column(Table(oEntity.GetType())) + ")"))
            using (DbDataReader oReader = oCommand.ExecuteReader())
            {
                while (oReader.Read())
                {
                    // The pk field of table_info is 0 for a non-key column and the column's
                    // position in the key otherwise.
                    if (Convert.ToInt32(oReader["pk"]) > 0)
                    {
                        string cColumn = Convert.ToString(oReader["name"]);
                        // Throws when a key column has no property mapped to it.
                        PropertyInfo oKey = oColumns.First(o => Mapping(o).ColumnName == cColumn);
                        // Key values are written as quoted literals, not as parameters, so they
                        // can join the @p parameters of SaveChanges.
                        cTests.Add(Condition.Column(cColumn) + " = " + Condition.Literal(oKey.GetValue(oEntity)));
                    }
                }
            }
            return " WHERE " + string.Join(" AND ", cTests);
        }

        private static AttributeMapping Mapping(PropertyInfo oProperty)
        {
            return (AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping));
        }

        private static List<PropertyInfo> Columns(Type oType)
        {
            return oType.GetProperties().Where(o => Mapping(o) != null).ToList();
        }

        private static string Table(Type oType)
        {
            // The table name comes from the first mapped property, so every mapped property of a
            // type should name the same table; a type with no mapped property throws here.
            return Mapping(Columns(oType)[0]).TableName;
        }

        #endregion
    }
}
