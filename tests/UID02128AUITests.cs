/*
 * Runs the department screen end to end through a Browser that opens it with a query string, then
 * presses toolbar events that post back the last page. Each test works on a fresh TestDatabase and
 * asserts on the returned HTML, the field values and grid codes of the last page, and on the rows
 * in the database. The LB-ADMIN session has full rights, LB-CLERK has access only, and NONE has no
 * access.
 */
using System.Text.RegularExpressions;
using System.Web;

using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    /// <summary>
    /// The jobs of the screen, run as a user runs them: through the handler, posting back the page
    /// </summary>
    public class UID02128AUITests
    {
        /// <summary>
        /// Input names of the code and first-name fields, used both to read the last page and to
        /// post values back.
        /// </summary>
        private const string DEPT_CODE = "Txt_ZNDEPTBM_DEPT_CODE";
        private const string DEPT_NAME01 = "Txt_ZNDEPTBM_DEPT_NAME01";
        /// <summary>
        /// Holds the last page returned, so the indexer and Grid read whatever the latest Open or
        /// Press produced.
        /// </summary>
        private Browser oBrowser = new Browser();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a newly created
        /// database and an empty Browser.
        /// </summary>
        public UID02128AUITests()
        {
            TestDatabase.Create();
        }

        [Fact]
        public void Opens_on_the_first_department_with_its_toolbar_grid_and_security_block()
        {
            string cHtml = oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            Assert.Equal("D100", oBrowser[DEPT_CODE]);
            Assert.Equal("Management", oBrowser[DEPT_NAME01]);
            Assert.Matches(">First<.*>Previous<.*>Next<.*>Last<.*>Add<.*>Edit<.*>Delete<", cHtml);
            Assert.DoesNotContain(">Save<", cHtml);
            // In VIEW mode the code field is rendered readonly with a length limit of 8.
            Assert.Contains("name=\"" + DEPT_CODE + "\" id=\"" + DEPT_CODE + "\" value=\"D100\" maxlength=\"8\" size=\"8\" readonly>", cHtml);
            Assert.Equal(new[] { "D100", "D200", "D300", "D400", "D500" }, oBrowser.Grid());
            // The grid row of the shown department carries the ZZPointer class.
            Assert.Matches("<tr class=\"ZZPointer\"[^>]*><td>D100<", cHtml);
            Assert.Contains(">Department name *</label>", cHtml);
            Assert.Contains(">Security code 1</label>", cHtml);
            // The page carries IsPostBack=YES, which later presses post back along with the other
            // fields.
            Assert.Equal("YES", oBrowser["IsPostBack"]);
        }

        [Fact]
        public void Browses_first_previous_next_last_with_the_messages_past_the_ends()
        {
            oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            oBrowser.Press("RETRIEVE:NEXT", "VIEW");
            Assert.Equal("D200", oBrowser[DEPT_CODE]);
            oBrowser.Press("RETRIEVE:PREV", "VIEW");
            Assert.Equal("D100", oBrowser[DEPT_CODE]);
            // Going before the first row reports DataBOF and leaves the record on D100, not on an
            // empty one.
            Assert.Contains("Department code: DataBOF", oBrowser.Press("RETRIEVE:PREV", "VIEW"));
            Assert.Equal("D100", oBrowser[DEPT_CODE]);
            oBrowser.Press("RETRIEVE:LAST", "VIEW");
            Assert.Equal("D500", oBrowser[DEPT_CODE]);
            // Going past D500 reports DataEOF in the same way.
            Assert.Contains("Department code: DataEOF", oBrowser.Press("RETRIEVE:NEXT", "VIEW"));
            oBrowser.Press("RETRIEVE:FIRST", "VIEW");
            Assert.Equal("D100", oBrowser[DEPT_CODE]);
        }

        [Fact]
        public void Picks_a_row_of_the_grid()
        {
            oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            // The page is HTML-decoded so the quotes around the ZZPost arguments match the
            // pattern; the third argument of the D300 row is the key that PICKUP needs.
            string cKey = Regex.Match(HttpUtility.HtmlDecode(oBrowser.Html), "ZZPost\\('RETRIEVE:PICKUP', 'VIEW', '([^']*)'\\)\"><td>D300<").Groups[1].Value;
            Assert.Matches("<tr class=\"ZZPointer\"[^>]*><td>D300<", oBrowser.Press("RETRIEVE:PICKUP", "VIEW", cKey));
            Assert.Equal("Finance", oBrowser[DEPT_NAME01]);
        }

        [Fact]
        public void Looks_up_by_text_in_any_column_or_in_the_column_chosen()
        {
            oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", oBrowser["Txt_Quick_Field"]);
            // With any-column lookup on, "wang" matches only D300, even though its name is
            // Finance, so the search goes beyond code and name.
            oBrowser.Press("RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Data=wang");
            Assert.Equal("D300", oBrowser[DEPT_CODE]);
            Assert.Equal(new[] { "D300" }, oBrowser.Grid());

            // Switching the setting off makes the page offer a column choice, so the next lookup
            // has to name DEPT_RMKS itself.
            TestDatabase.Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
            Assert.Contains("<select name=\"Txt_Quick_Field\"", oBrowser.Open("ZZLiveBlock=LB-ADMIN"));
            oBrowser.Press("RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Field=ZNDEPTBM.DEPT_RMKS", "Txt_Quick_Data=desk");
            Assert.Equal("D400", oBrowser[DEPT_CODE]);
            Assert.Equal(new[] { "D400" }, oBrowser.Grid());
        }

        [Fact]
        public void Adds_a_department_after_refusing_a_blank_name_and_an_existing_code()
        {
            oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            string cHtml = oBrowser.Press("DEFAULT", "ADDNEW");
            Assert.Equal("ADDNEW", oBrowser["ZZVIEW_STATUS_CODE"]);
            Assert.Equal("", oBrowser[DEPT_CODE]);
            Assert.Empty(oBrowser.Grid());
            Assert.Equal("TBD", oBrowser["Txt_ZNDEPTBM_DEPT_DIR"]);
            Assert.Matches(">Save<.*>Cancel<", cHtml);
            Assert.DoesNotContain("<table class=\"ZZGrid\"", cHtml);

            // A save without a name is refused with DataMiss, and the screen stays in ADDNEW so
            // the user can correct it.
            Assert.Contains("Department name: DataMiss", oBrowser.Press("SAVE", "VIEW", "", DEPT_CODE + "=D600"));
            Assert.Equal("ADDNEW", oBrowser["ZZVIEW_STATUS_CODE"]);
            // D200 already exists, so the same save with a name is refused with DataExist.
            Assert.Contains("Department code: DataExist", oBrowser.Press("SAVE", "VIEW", "", DEPT_CODE + "=D200", DEPT_NAME01 + "=Logistics"));
            oBrowser.Press("SAVE", "VIEW", "", DEPT_CODE + "=D600", DEPT_NAME01 + "=Logistics");
            Assert.Equal("VIEW", oBrowser["ZZVIEW_STATUS_CODE"]);
            // The new row keeps the TBD default and records ADMIN, the user of the LB-ADMIN
            // session, as its adding user.
            Assert.Equal("Logistics|TBD|ADMIN", TestDatabase.Execute("SELECT DEPT_NAME01 || '|' || DEPT_DIR || '|' || ZADD_USER FROM ZNDEPTBM WHERE DEPT_CODE = 'D600'"));
        }

        [Fact]
        public void Shows_a_database_error_and_stays_in_the_addition()
        {
            // The trigger aborts every insert into ZNDEPTBM, which makes the next save fail inside
            // the database.
            TestDatabase.Execute("CREATE TRIGGER FAIL_INSERT BEFORE INSERT ON ZNDEPTBM BEGIN SELECT RAISE(ABORT, 'database is full'); END");
            oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            oBrowser.Press("DEFAULT", "ADDNEW");
            // The database message appears in a ZZException element after the screen title, and
            // the unsaved entry stays in ADDNEW.
            Assert.Matches("class=\"ZZException\">事業部主檔: [^<]*database is full", oBrowser.Press("SAVE", "VIEW", "", DEPT_CODE + "=D600", DEPT_NAME01 + "=Logistics"));
            Assert.Equal("ADDNEW", oBrowser["ZZVIEW_STATUS_CODE"]);
        }

        [Fact]
        public void Edits_and_saves_a_department()
        {
            oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            // In UPDATE mode the name field is editable, with no readonly and a length limit of
            // 40.
            Assert.Contains("name=\"" + DEPT_NAME01 + "\" id=\"" + DEPT_NAME01 + "\" value=\"Management\" maxlength=\"40\" size=\"40\">", oBrowser.Press("RETRIEVE", "UPDATE"));
            Assert.Equal("UPDATE", oBrowser["ZZVIEW_STATUS_CODE"]);
            oBrowser.Press("SAVE", "VIEW", "", DEPT_NAME01 + "=Board");
            Assert.Equal("VIEW", oBrowser["ZZVIEW_STATUS_CODE"]);
            // The change is stored under D100 with ADMIN as the changing user.
            Assert.Equal("Board|ADMIN", TestDatabase.Execute("SELECT DEPT_NAME01 || '|' || ZCHG_USER FROM ZNDEPTBM WHERE DEPT_CODE = 'D100'"));
        }

        [Fact]
        public void Opens_the_department_of_lnk_ZNDEPTBM_DEPT_CODE()
        {
            // lnk_ZNDEPTBM_DEPT_CODE opens on that department instead of on the first one.
            oBrowser.Open("ZZLiveBlock=LB-ADMIN&lnk_ZNDEPTBM_DEPT_CODE=D300");
            Assert.Equal("Finance", oBrowser[DEPT_NAME01]);
        }

        [Fact]
        public void Deletes_a_department_and_shows_the_next()
        {
            oBrowser.Open("ZZLiveBlock=LB-ADMIN&lnk_ZNDEPTBM_DEPT_CODE=D300");
            oBrowser.Press("DELETE", "VIEW");
            // After D300 is deleted the screen moves on to D400, the next code.
            Assert.Equal("D400", oBrowser[DEPT_CODE]);
            Assert.Equal("0", TestDatabase.Execute("SELECT COUNT(*) FROM ZNDEPTBM WHERE DEPT_CODE = 'D300'"));
        }

        [Fact]
        public void Cancels_an_addition()
        {
            oBrowser.Open("ZZLiveBlock=LB-ADMIN&lnk_ZNDEPTBM_DEPT_CODE=D300");
            oBrowser.Press("DEFAULT", "ADDNEW");
            oBrowser.Press("RETRIEVE:CANCEL", "VIEW", "", DEPT_CODE + "=D700");
            Assert.Equal("VIEW", oBrowser["ZZVIEW_STATUS_CODE"]);
            // Cancel drops the typed D700 and returns to D100, the first department, not to D300
            // where the addition began.
            Assert.Equal("D100", oBrowser[DEPT_CODE]);
        }

        [Fact]
        public void ActiveTab_brings_back_the_lookup_and_department_on_a_later_request()
        {
            oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            oBrowser.Press("RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Data=wang");
            // ACTIVETAB restores the lookup text, the found department and the filtered grid from
            // the earlier request.
            oBrowser.Open("ZZLiveBlock=LB-ADMIN&ZZEventArgs=RETRIEVE:ACTIVETAB&ZZEventStatus=VIEW");
            Assert.Equal("D300", oBrowser[DEPT_CODE]);
            Assert.Equal("wang", oBrowser["Txt_Quick_Data"]);
            Assert.Equal(new[] { "D300" }, oBrowser.Grid());

            // A lookup sent in the query string also counts as the remembered one. After it is
            // restored, a new search for Finance still finds D300, so the restored D400 text does
            // not stick.
            oBrowser.Open("ZZLiveBlock=LB-ADMIN&ZZEventArgs=RETRIEVE:LOOKUP&ZZEventStatus=VIEW&Txt_Quick_Data=D400");
            oBrowser.Open("ZZLiveBlock=LB-ADMIN&ZZEventArgs=RETRIEVE:ACTIVETAB&ZZEventStatus=VIEW");
            oBrowser.Press("RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Data=Finance");
            Assert.Equal("D300", oBrowser[DEPT_CODE]);
        }

        [Fact]
        public void The_grid_shows_PageSize_rows_a_page_and_ActiveTab_brings_back_its_page()
        {
            // This adds E10 through E29, 20 rows, to the five D rows. With 15 rows a page, page 1
            // holds D100–D500 and E10–E19, so page 2 starts at E20 and ends at E29.
            TestDatabase.Execute("WITH RECURSIVE N(I) AS (SELECT 10 UNION ALL SELECT I + 1 FROM N WHERE I < 29) INSERT INTO ZNDEPTBM (DEPT_CODE, DEPT_NAME01) SELECT 'E' || I, 'Team ' || I FROM N");
            oBrowser.Open("ZZLiveBlock=LB-ADMIN");
            Assert.Equal(15, oBrowser.Grid().Length);
            // Wxf_PAGE selects the grid page to retrieve.
            oBrowser.Press("RETRIEVE", "VIEW", "", "Wxf_PAGE=2");
            Assert.Equal("E20", oBrowser.Grid()[0]);
            oBrowser.Open("ZZLiveBlock=LB-ADMIN&ZZEventArgs=RETRIEVE:ACTIVETAB&ZZEventStatus=VIEW");
            // ACTIVETAB returns to page 2 with its ten rows, not to page 1.
            Assert.Equal(new[] { "E20", "E21", "E22", "E23", "E24", "E25", "E26", "E27", "E28", "E29" }, oBrowser.Grid());
        }

        [Fact]
        public void Shows_the_function_and_print_buttons_and_runs_a_user_defined_action()
        {
            // One row adds a PRINT:A4 button and the other a COPY button for this screen. Both
            // appear after Delete, in the order Copy, Print.
            TestDatabase.Execute("INSERT INTO ZZBTNS VALUES ('ADVANCE', 1, 'PRINT', 'Print', 'PRINT:A4', 'VIEW', 'VIEW', ''), ('UID02128A_FUNS', 1, 'FUNS', 'Copy', 'COPY', 'VIEW', 'VIEW', '')");
            Assert.Matches(">Delete<.*>Copy<.*>Print<", oBrowser.Open("ZZLiveBlock=LB-ADMIN&lnk_ZNDEPTBM_DEPT_CODE=D300"));
            // The print event runs without an exception and keeps the current department.
            string cHtml = oBrowser.Press("PRINT:A4", "VIEW");
            Assert.Equal("D300", oBrowser[DEPT_CODE]);
            Assert.DoesNotContain("ZZException", cHtml);
        }

        [Fact]
        public void Shows_a_custom_field()
        {
            TestDatabase.Execute("INSERT INTO ZZCDF (UID_CODE, CDF_CODE, CDF_TP_CODE, CDF_LENGTH, CDF_NAME01, ORDINAL) VALUES ('UID02128A', 'BUDGET', 'N', 12, 'Budget', 110000)");
            // A custom field of type N is rendered as a number input, labelled with its name and
            // named Txt_CDF_ plus its code.
            Assert.Matches("<th><label for=\"Txt_CDF_BUDGET\">Budget</label></th><td[^>]*><input type=\"number\" name=\"Txt_CDF_BUDGET\"", oBrowser.Open("ZZLiveBlock=LB-ADMIN"));
        }

        [Fact]
        public void An_access_only_user_sees_the_rows_of_their_security_code_and_is_refused_changes()
        {
            string cHtml = oBrowser.Open("ZZLiveBlock=LB-CLERK");
            Assert.Equal("D200", oBrowser[DEPT_CODE]);
            // The clerk sees only D200 and D400, starts on D200, and gets no security-code field.
            Assert.Equal(new[] { "D200", "D400" }, oBrowser.Grid());
            Assert.DoesNotContain("Security code 1", cHtml);
            oBrowser.Press("DEFAULT", "ADDNEW");
            // Saving is refused by right, not by validation: NotAddnewRight for the addition.
            Assert.Contains("事業部主檔: NotAddnewRight", oBrowser.Press("SAVE", "VIEW", "", DEPT_CODE + "=D600", DEPT_NAME01 + "=Sales North"));
            oBrowser.Open("ZZLiveBlock=LB-CLERK");
            oBrowser.Press("RETRIEVE", "UPDATE");
            // The update and the delete that follow are refused with NotUpdateRight and
            // NotDeleteRight.
            Assert.Contains("事業部主檔: NotUpdateRight", oBrowser.Press("SAVE", "VIEW", "", DEPT_NAME01 + "=Sales West"));
            Assert.Contains("事業部主檔: NotDeleteRight", oBrowser.Press("DELETE", "VIEW"));
            // Five rows whose names do not end in West means nothing changed. An added D600 would
            // make six, "Sales West" would drop one, and a delete would leave four.
            Assert.Equal("5", TestDatabase.Execute("SELECT COUNT(*) FROM ZNDEPTBM WHERE DEPT_NAME01 NOT LIKE '%West'"));
        }

        [Fact]
        public void An_unknown_session_has_no_access()
        {
            // An unknown session is refused access and gets neither a department nor grid rows.
            Assert.Contains("事業部主檔: NotAccessRight", oBrowser.Open("ZZLiveBlock=NONE"));
            Assert.Equal("", oBrowser[DEPT_CODE]);
            Assert.Empty(oBrowser.Grid());
        }
    }
}
