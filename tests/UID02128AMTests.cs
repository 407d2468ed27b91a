/*
 * Tests the UID02128AM business logic against a fresh database, which the constructor builds
 * before each test. The helpers wrap Retrieves for navigation and lookup, and flatten a result's
 * exceptions into "Name:Logistic" text. The assertions rely on the shipped rows D100 to D500.
 */
using System.Data;
using System.Linq;

using Ixlelin.Framework;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    public class UID02128AMTests
    {
        public UID02128AMTests()
        {
            TestDatabase.Create();
        }

        /// <summary>
        /// The UDEF_CODE names the step, such as FIRST, NEXT, PREV or LAST, taken from the given
        /// DEPT_CODE.
        /// </summary>
        private static UID02128AE Retrieve(UID02128AM oLogic, string cUDEF_CODE, string cDEPT_CODE)
        {
            XEventArgs oArgs = new XEventArgs();
            oArgs.UDEF_CODE = cUDEF_CODE;
            return oLogic.Retrieves(oArgs, new UID02128AE { DEPT_CODE = cDEPT_CODE });
        }

        /// <summary>
        /// A lookup passes its text and column list in Data under LOOKUP_DATA and
        /// LOOKUP_COLUMN_NAME.
        /// </summary>
        private static UID02128AE Lookup(UID02128AM oLogic, string cColumns, string cText)
        {
            XEventArgs oArgs = new XEventArgs();
            oArgs.UDEF_CODE = "LOOKUP";
            oArgs.Data["LOOKUP_DATA"] = cText;
            oArgs.Data["LOOKUP_COLUMN_NAME"] = cColumns;
            return oLogic.Retrieves(oArgs, new UID02128AE());
        }

        /// <summary>
        /// Returns "" when there are no exceptions, else text such as "DEPT_CODE:DataNotFd".
        /// </summary>
        private static string Fault(UID02128AE oEntity)
        {
            return string.Join(",", oEntity.Exceptions.Select(o => o.Name + ":" + o.Logistic));
        }

        [Fact]
        public void Search_lists_the_query_rows_that_every_clause_matches_with_their_keys()
        {
            // Adds the 20 rows E10 to E29, named "Team 10" to "Team 29". None of them holds
            // "sales", so they matter only to the unfiltered count.
            TestDatabase.Execute("WITH RECURSIVE N(I) AS (SELECT 10 UNION ALL SELECT I + 1 FROM N WHERE I < 29) INSERT INTO ZNDEPTBM (DEPT_CODE, DEPT_NAME01) SELECT 'E' || I, 'Team ' || I FROM N");
            XEventArgs oArgs = new XEventArgs();
            oArgs.Top = 10;
            // Each T/V pair is a column and the text that column must hold.
            oArgs.Data["T1"] = "ZNDEPTBM.DEPT_NAME01";
            oArgs.Data["V1"] = "sales";
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            UID02128AE oResult = oLogic.Search(oArgs, new UID02128AE());

            DataTable oRows = oResult.Wxf.Table;
            Assert.Equal(new[] { "D200", "D400" }, oRows.Rows.Cast<DataRow>().Select(o => (string)o["DEPT_CODE"]));
            // Compared with the PK_DATA that a new entity derives from DEPT_CODE alone, so the
            // test does not depend on its format.
            Assert.Equal(new UID02128AE { DEPT_CODE = "D400" }.PK_DATA, oRows.Rows[1]["PK_DATA"]);
            Assert.Equal("Sales Support", oRows.Rows[1]["DEPT_NAME01"]);

            // The second clause is AND-ed with the first, which leaves only D400.
            oArgs.Data["T2"] = "ZNDEPTBM.DEPT_RMKS";
            oArgs.Data["V2"] = "desk";
            oRows = oLogic.Search(oArgs, new UID02128AE()).Wxf.Table;
            Assert.Equal("D400", Assert.Single(oRows.Rows.Cast<DataRow>())["DEPT_CODE"]);
            Assert.Equal(12, oLogic.Search(new XEventArgs { Top = 11 }, new UID02128AE()).Wxf.Table.Rows.Count);
            oLogic.Trans.Close();

            // oArgs still holds both clauses; a user without the access right is refused before
            // any search runs.
            Assert.Equal("UID02128A:NotAccessRight", Fault(TestDatabase.Logic("NOBODY").Search(oArgs, new UID02128AE())));
        }

        [Fact]
        public void Retrieves_reverse_the_order_when_ZZOrderByAsc_is_NO_and_report_an_empty_table()
        {
            // The setting is changed for every row of the code, so ADMIN reads NO. In descending
            // order, FIRST gives D500, NEXT after D200 gives D100, and PREV before D200 gives
            // D300.
            TestDatabase.Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            Assert.Equal("D500", Retrieve(oLogic, "FIRST", "").DEPT_CODE);
            Assert.Equal("D100", Retrieve(oLogic, "NEXT", "D200").DEPT_CODE);
            Assert.Equal("D300", Retrieve(oLogic, "PREV", "D200").DEPT_CODE);
            // NEXT steps from P_DATA (D300), not from DEPT_CODE (D500). Descending, the row after
            // D300 is D200.
            Assert.Equal("D200", oLogic.Retrieves(new XEventArgs { UDEF_CODE = "NEXT" }, new UID02128AE { DEPT_CODE = "D500", P_DATA = "D300" }).DEPT_CODE);
            oLogic.Trans.Close();

            TestDatabase.Execute("DELETE FROM ZNDEPTBM");
            Assert.Equal("DEPT_CODE:DataBlank", Fault(Retrieve(TestDatabase.Logic("ADMIN"), "LAST", "")));
        }

        [Fact]
        public void Lookup_matches_one_column_or_any_column_of_the_list()
        {
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            Assert.Equal("D400", Lookup(oLogic, "DEPT_RMKS", "desk").DEPT_CODE);
            Assert.Equal("Unproven", Lookup(oLogic, "DEPT_DIR", "desk").DATA_STATUS_CODE);
            // The list starts with ';', so its first entry is blank; matches still come from the
            // named columns.
            string cAll = ";ZNDEPTBM.DEPT_CODE;ZNDEPTBM.DEPT_NAME01;ZNDEPTBM.DEPT_DIR;ZNDEPTBM.DEPT_TEL;ZNDEPTBM.DEPT_RMKS";
            Assert.Equal("D300", Lookup(oLogic, cAll, "wang").DEPT_CODE);
            Assert.Equal("D500", Lookup(oLogic, cAll, "0500").DEPT_CODE);
            // If '%' acted as a wildcard, D500, whose code holds "50", would match; nothing
            // matches, so the '%' is matched as plain text.
            Assert.Equal("Unproven", Lookup(oLogic, cAll, "50%").DATA_STATUS_CODE);
        }

        [Fact]
        public void Writes_not_committed_are_dropped_when_the_context_closes()
        {
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            // The delete is never committed.
            oLogic.Delete(new UID02128AE { DEPT_CODE = "D100" });
            oLogic.Trans.Close();
            Assert.Equal("1", TestDatabase.Execute("SELECT COUNT(*) FROM ZNDEPTBM WHERE DEPT_CODE = 'D100'"));
        }

        [Fact]
        public void Update_and_Delete_report_a_code_not_found()
        {
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            // An absent code gives DataNotFd, while an entity with no code at all gives DataMiss.
            Assert.Equal("DEPT_CODE:DataNotFd", Fault(oLogic.Update(new UID02128AE { DEPT_CODE = "D900", DEPT_NAME01 = "None" })));
            Assert.Equal("DEPT_CODE:DataNotFd", Fault(oLogic.Delete(new UID02128AE { DEPT_CODE = "D900" })));
            Assert.Equal("DEPT_CODE:DataMiss", Fault(oLogic.Delete(new UID02128AE())));
        }

        [Fact]
        public void A_user_with_security_codes_reaches_only_the_rows_that_carry_them()
        {
            // The assertions below show that CLERK reaches only D200 and D400.
            TestDatabase.Execute("INSERT INTO ZZDOCS_RIGHT VALUES ('UID02128A', 'CLERK', 'ADDNEW'), ('UID02128A', 'CLERK', 'UPDATE'), ('UID02128A', 'CLERK', 'DELETE')");
            UID02128AM oClerk = TestDatabase.Logic("CLERK");
            Assert.Equal("D200", Retrieve(oClerk, "FIRST", "").DEPT_CODE);
            Assert.Equal("D400", Retrieve(oClerk, "NEXT", "D200").DEPT_CODE);
            Assert.Equal("DEPT_CODE:DataEOF", Fault(Retrieve(oClerk, "NEXT", "D400")));
            // Retrieving a row out of reach gives the Unproven status rather than an exception.
            Assert.Equal("Unproven", Retrieve(oClerk, "", "D100").DATA_STATUS_CODE);
            Assert.Equal("Unproven", Lookup(oClerk, ";ZNDEPTBM.DEPT_DIR;ZNDEPTBM.DEPT_RMKS", "chen").DATA_STATUS_CODE);
            // A row out of reach reports DataNotFd, exactly as an absent row does.
            Assert.Equal("DEPT_CODE:DataNotFd", Fault(oClerk.Update(new UID02128AE { DEPT_CODE = "D100", DEPT_NAME01 = "X" })));
            Assert.Equal("DEPT_CODE:DataNotFd", Fault(oClerk.Delete(new UID02128AE { DEPT_CODE = "D100" })));
            Assert.Empty(oClerk.Delete(new UID02128AE { DEPT_CODE = "D400" }).Exceptions);

            // AddNew stamps the clerk's security code "SALES" on the new row, and the committed
            // row holds it in ZSECURITY_CODE1.
            Assert.Equal("SALES", oClerk.AddNew(new UID02128AE { DEPT_CODE = "D600", DEPT_NAME01 = "Sales North" }).USECURITY_CODE1);
            oClerk.Trans.Commit();
            Assert.Equal("SALES", TestDatabase.Execute("SELECT ZSECURITY_CODE1 FROM ZNDEPTBM WHERE DEPT_CODE = 'D600'"));
        }
    }
}
