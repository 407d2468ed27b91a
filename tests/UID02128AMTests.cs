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

        private static UID02128AE Retrieve(UID02128AM oLogic, string cUDEF_CODE, string cDEPT_CODE)
        {
            XEventArgs oArgs = new XEventArgs();
            oArgs.UDEF_CODE = cUDEF_CODE;
            return oLogic.Retrieves(oArgs, new UID02128AE { DEPT_CODE = cDEPT_CODE });
        }

        private static UID02128AE Lookup(UID02128AM oLogic, string cColumns, string cText)
        {
            XEventArgs oArgs = new XEventArgs();
            oArgs.UDEF_CODE = "LOOKUP";
            oArgs.Data["LOOKUP_DATA"] = cText;
            oArgs.Data["LOOKUP_COLUMN_NAME"] = cColumns;
            return oLogic.Retrieves(oArgs, new UID02128AE());
        }

        private static string Fault(UID02128AE oEntity)
        {
            return string.Join(",", oEntity.Exceptions.Select(o => o.Name + ":" + o.Logistic));
        }

        [Fact]
        public void Search_lists_the_query_rows_that_every_clause_matches_with_their_keys()
        {
            XEventArgs oArgs = new XEventArgs();
            oArgs.Top = 10;
            oArgs.Data["T1"] = "ZNDEPTBM.DEPT_NAME01";
            oArgs.Data["V1"] = "sales";
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            UID02128AE oResult = oLogic.Search(oArgs, new UID02128AE());

            DataTable oRows = oResult.Wxf.Table;
            Assert.Equal(new[] { "D200", "D400" }, oRows.Rows.Cast<DataRow>().Select(o => (string)o["DEPT_CODE"]));
            Assert.Equal(new UID02128AE { DEPT_CODE = "D400" }.PK_DATA, oRows.Rows[1]["PK_DATA"]);
            Assert.Equal("Sales Support", oRows.Rows[1]["DEPT_NAME01"]);

            oArgs.Data["T2"] = "ZNDEPTBM.DEPT_RMKS";
            oArgs.Data["V2"] = "desk";
            oRows = oLogic.Search(oArgs, new UID02128AE()).Wxf.Table;
            Assert.Equal("D400", Assert.Single(oRows.Rows.Cast<DataRow>())["DEPT_CODE"]);
        }

        [Fact]
        public void Retrieves_browse_in_DEPT_CODE_order_and_stop_at_the_ends()
        {
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            Assert.Equal("D100", Retrieve(oLogic, "FIRST", "").DEPT_CODE);
            Assert.Equal("D500", Retrieve(oLogic, "LAST", "").DEPT_CODE);
            Assert.Equal("D300", Retrieve(oLogic, "NEXT", "D200").DEPT_CODE);
            Assert.Equal("D400", oLogic.Retrieves(new XEventArgs { UDEF_CODE = "NEXT" }, new UID02128AE { DEPT_CODE = "D100", P_DATA = "D300" }).DEPT_CODE);
            Assert.Equal("D100", Retrieve(oLogic, "PREV", "D200").DEPT_CODE);
            Assert.Equal("Finance", Retrieve(oLogic, "", "D300").DEPT_NAME01);
            Assert.Equal("Verified", Retrieve(oLogic, "CANCEL", "").DATA_STATUS_CODE);

            UID02128AE oEnd = Retrieve(oLogic, "NEXT", "D500");
            Assert.Equal("DEPT_CODE:DataEOF", Fault(oEnd));
            Assert.Equal("Unproven", oEnd.DATA_STATUS_CODE);
            Assert.Equal("DEPT_CODE:DataBOF", Fault(Retrieve(oLogic, "PREV", "D100")));
        }

        [Fact]
        public void Retrieves_reverse_the_order_when_ZZOrderByAsc_is_NO_and_report_an_empty_table()
        {
            TestDatabase.Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            Assert.Equal("D500", Retrieve(oLogic, "FIRST", "").DEPT_CODE);
            Assert.Equal("D100", Retrieve(oLogic, "NEXT", "D200").DEPT_CODE);
            Assert.Equal("D300", Retrieve(oLogic, "PREV", "D200").DEPT_CODE);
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
            string cAll = ";ZNDEPTBM.DEPT_CODE;ZNDEPTBM.DEPT_NAME01;ZNDEPTBM.DEPT_DIR;ZNDEPTBM.DEPT_TEL;ZNDEPTBM.DEPT_RMKS";
            Assert.Equal("D300", Lookup(oLogic, cAll, "wang").DEPT_CODE);
            Assert.Equal("D500", Lookup(oLogic, cAll, "0500").DEPT_CODE);
            Assert.Equal("Unproven", Lookup(oLogic, cAll, "50%").DATA_STATUS_CODE);
        }

        [Fact]
        public void AddNew_stores_the_row_with_its_stamps_and_refuses_a_missing_or_existing_code()
        {
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            Assert.Equal("DEPT_CODE:DataMiss,DEPT_NAME01:DataMiss", Fault(oLogic.AddNew(new UID02128AE { DEPT_CODE = " " })));
            Assert.Equal("DEPT_CODE:DataExist", Fault(oLogic.AddNew(new UID02128AE { DEPT_CODE = "D200", DEPT_NAME01 = "Again" })));

            UID02128AE oAdded = oLogic.AddNew(new UID02128AE { DEPT_CODE = "D600", DEPT_NAME01 = "Logistics", DEPT_TEL = "02-2700-0600" });
            oLogic.Trans.Commit();
            Assert.Empty(oAdded.Exceptions);
            Assert.Equal("Verified", oAdded.DATA_STATUS_CODE);
            Assert.Equal("ADMIN", oAdded.UZADD_USER);
            Assert.Equal("Logistics|02-2700-0600|ADMIN|50", TestDatabase.Execute("SELECT DEPT_NAME01 || '|' || DEPT_TEL || '|' || ZADD_USER || '|' || ZSECURITY_RIGHT FROM ZNDEPTBM WHERE DEPT_CODE = 'D600'"));
            Assert.Equal(oAdded.UZADD_DATE, Retrieve(TestDatabase.Logic("ADMIN"), "", "D600").UZADD_DATE);
        }

        [Fact]
        public void Writes_not_committed_are_dropped_when_the_context_closes()
        {
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            oLogic.Delete(new UID02128AE { DEPT_CODE = "D100" });
            oLogic.Trans.Close();
            Assert.Equal("1", TestDatabase.Execute("SELECT COUNT(*) FROM ZNDEPTBM WHERE DEPT_CODE = 'D100'"));
        }

        [Fact]
        public void Update_changes_the_row_with_its_stamps_and_reports_an_unknown_code()
        {
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            Assert.Equal("DEPT_CODE:DataNotFd", Fault(oLogic.Update(new UID02128AE { DEPT_CODE = "D900", DEPT_NAME01 = "None" })));
            Assert.Equal("DEPT_NAME01:DataMiss", Fault(oLogic.Update(new UID02128AE { DEPT_CODE = "D300" })));

            UID02128AE oChanged = oLogic.Update(new UID02128AE { DEPT_CODE = "D300", DEPT_NAME01 = "Treasury", DEPT_DIR = "Lee" });
            oLogic.Trans.Commit();
            Assert.Empty(oChanged.Exceptions);
            Assert.Equal("ADMIN", oChanged.UZCHG_USER);
            Assert.NotEqual("", oChanged.UZCHG_DATE);
            Assert.Equal("Treasury|Lee|ADMIN|ADMIN", TestDatabase.Execute("SELECT DEPT_NAME01 || '|' || DEPT_DIR || '|' || ZADD_USER || '|' || ZCHG_USER FROM ZNDEPTBM WHERE DEPT_CODE = 'D300'"));
        }

        [Fact]
        public void Delete_removes_the_row_and_reports_an_unknown_code()
        {
            UID02128AM oLogic = TestDatabase.Logic("ADMIN");
            Assert.Equal("DEPT_CODE:DataNotFd", Fault(oLogic.Delete(new UID02128AE { DEPT_CODE = "D900" })));
            Assert.Empty(oLogic.Delete(new UID02128AE { DEPT_CODE = "D300" }).Exceptions);
            oLogic.Trans.Commit();
            Assert.Equal("0", TestDatabase.Execute("SELECT COUNT(*) FROM ZNDEPTBM WHERE DEPT_CODE = 'D300'"));
        }

        [Fact]
        public void Default_fills_only_the_blank_fields_from_the_screen_defaults()
        {
            UID02128AE oEntity = TestDatabase.Logic("ADMIN").Default(new UID02128AE { DEPT_TEL = "02-1234" });
            Assert.Equal("TBD", oEntity.DEPT_DIR);
            Assert.Equal("02-1234", oEntity.DEPT_TEL);
            Assert.Equal("", oEntity.DEPT_CODE);
        }

        [Fact]
        public void Each_job_refuses_a_user_without_its_right()
        {
            UID02128AM oClerk = TestDatabase.Logic("CLERK");
            Assert.Equal("UID02128A:NotAddnewRight", Fault(oClerk.AddNew(new UID02128AE { DEPT_CODE = "D600", DEPT_NAME01 = "X" })));
            Assert.Equal("UID02128A:NotUpdateRight", Fault(oClerk.Update(new UID02128AE { DEPT_CODE = "D200", DEPT_NAME01 = "X" })));
            Assert.Equal("UID02128A:NotDeleteRight", Fault(oClerk.Delete(new UID02128AE { DEPT_CODE = "D200" })));
            oClerk.Trans.Close();

            UID02128AM oNobody = TestDatabase.Logic("NOBODY");
            Assert.Equal("UID02128A:NotAccessRight", Fault(Retrieve(oNobody, "FIRST", "")));
            Assert.Equal("UID02128A:NotAccessRight", Fault(oNobody.Search(new XEventArgs(), new UID02128AE())));
        }

        [Fact]
        public void A_user_with_security_codes_reaches_only_the_rows_that_carry_them()
        {
            TestDatabase.Execute("INSERT INTO ZZDOCS_RIGHT VALUES ('UID02128A', 'CLERK', 'ADDNEW'), ('UID02128A', 'CLERK', 'UPDATE'), ('UID02128A', 'CLERK', 'DELETE')");
            UID02128AM oClerk = TestDatabase.Logic("CLERK");
            Assert.Equal("D200", Retrieve(oClerk, "FIRST", "").DEPT_CODE);
            Assert.Equal("D400", Retrieve(oClerk, "NEXT", "D200").DEPT_CODE);
            Assert.Equal("DEPT_CODE:DataEOF", Fault(Retrieve(oClerk, "NEXT", "D400")));
            Assert.Equal("Unproven", Retrieve(oClerk, "", "D100").DATA_STATUS_CODE);
            Assert.Equal("Unproven", Lookup(oClerk, ";ZNDEPTBM.DEPT_DIR;ZNDEPTBM.DEPT_RMKS", "chen").DATA_STATUS_CODE);
            Assert.Equal("DEPT_CODE:DataNotFd", Fault(oClerk.Update(new UID02128AE { DEPT_CODE = "D100", DEPT_NAME01 = "X" })));
            Assert.Equal("DEPT_CODE:DataNotFd", Fault(oClerk.Delete(new UID02128AE { DEPT_CODE = "D100" })));
            Assert.Empty(oClerk.Delete(new UID02128AE { DEPT_CODE = "D400" }).Exceptions);

            Assert.Equal("SALES", oClerk.AddNew(new UID02128AE { DEPT_CODE = "D600", DEPT_NAME01 = "Sales North" }).USECURITY_CODE1);
            oClerk.Trans.Commit();
            Assert.Equal("SALES", TestDatabase.Execute("SELECT ZSECURITY_CODE1 FROM ZNDEPTBM WHERE DEPT_CODE = 'D600'"));
        }
    }
}
