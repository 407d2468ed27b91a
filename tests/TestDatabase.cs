using System;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Web;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.UserPanel;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    /// <summary>
    /// A new database made from the shipped SQL file for each test; the test assembly's config names it
    /// </summary>
    public static class TestDatabase
    {
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The test assembly's config; System.Web puts its own config system in on first use, which outside a hosted site reads none, so this one is put back
        /// </summary>
        static TestDatabase()
        {
            // Points the AppDomain at the test config before anything reads configuration.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", Path.Combine(Folder, "Ixlelin.Tests.dll.config"));
            // Forces ConfigurationManager to load the test config so its config system exists to
            // be saved.
            ZZGeneral.DbName();
            // A private field of ConfigurationManager. If it is not found, GetField returns null
            // and the next line throws.
            FieldInfo oField = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
            object oConfigSystem = oField.GetValue(null);
            // The first System.Web use, which replaces the config system. The saved one is put
            // back right after.
            new HttpRequest("", "http://127.0.0.1/", "");
            oField.SetValue(null, oConfigSystem);
        }

        public static void Create()
        {
            // A new folder per call, named by 32 hex digits, so runs never share a database.
            string cDirectory = Path.Combine(Path.GetTempPath(), "ixlelin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cDirectory);
            // A connection string with |DataDirectory| resolves to this new folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", cDirectory);
            Execute(File.ReadAllText(Path.Combine(Folder, "Ixlelin.sql")));
        }

        /// <summary>
        /// Runs SQL on the database; the first value it returns
        /// </summary>
        public static string Execute(string cSQL)
        {
            // The connection string is looked up under the same name ZZGeneral.DbName() gives the
            // page.
            ConnectionStringSettings oSettings = ConfigurationManager.ConnectionStrings[ZZGeneral.DbName()];
            using (DbConnection oConnection = DbProviderFactories.GetFactory(oSettings.ProviderName).CreateConnection())
            {
                oConnection.ConnectionString = oSettings.ConnectionString;
                oConnection.Open();
                using (DbCommand oCommand = oConnection.CreateCommand())
                {
                    oCommand.CommandText = cSQL;
                    using (DbDataReader oReader = oCommand.ExecuteReader())
                    {
                        // Null when the first result set has no rows. The remaining result sets
                        // are read through so every statement of a multi-statement script runs
                        // before the connection closes.
                        string cValue = oReader.Read() ? Convert.ToString(oReader.GetValue(0)) : null;
                        while (oReader.NextResult()) { }
                        return cValue;
                    }
                }
            }
        }

        /// <summary>
        /// UID02128AM wired as UID02128AUI.Process wires it
        /// </summary>
        public static UID02128AM Logic(string cLOGON_ID)
        {
            // Runs with a writeable context and live block "LB-" plus the logon, e.g. "A1" gives
            // "LB-A1". Initialize is called only after every field is set.
            UID02128AM oLogic = new UID02128AM();
            oLogic.Trans = new StreamContext(ZZGeneral.DbName());
            oLogic.Trans.Writeable = true;
            oLogic.ZZLiveBlock = "LB-" + cLOGON_ID;
            oLogic.ZZLOGON_ID = cLOGON_ID;
            oLogic.Initialize();
            return oLogic;
        }
    }
}
