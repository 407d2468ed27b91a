/*
 * A paged grid over a stored query. OnInit reads the posted page and the signed-on user. Process
 * checks the user's ACCESS right, builds the query with the lookup clauses and the user's
 * data-permission tests, and fills _Wxf with the rows of the current page. Render writes those
 * rows with page links and a hidden page field that the next request posts back. The calls must
 * come in the order AddXWhereClause, OnInit, Process, Render, because each step uses state the one
 * before it set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework.Business;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The grid of query USQL_CODE: a page of PageSize rows of the user's data, each row picked by its PK_DATA
    /// </summary>
    public class WebCellsPanel
    {
        /// <summary>
        /// Each entry is kind, columns and text; the clauses are kept here because the query is
        /// built only in Process.
        /// </summary>
        private List<string[]> _Clauses = new List<string[]>();
        private string _LOGON_ID = "";
        private Wxf _Wxf = new Wxf();
        /// <summary>
        /// True when a row exists after the current page, which decides whether Render writes a
        /// next link.
        /// </summary>
        private bool _More;

        public string ZZMUKI_EDITION { get; set; } = "";
        public string Name { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string USQL_CODE { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public bool IsRender { get; set; }
        public string DbName { get; set; } = "";
        public int PageSize { get; set; }
        public bool WxfLook_Up { get; set; }
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string Pointer_Value { get; set; } = "";

        /// <summary>
        /// The grid's status: its PAGE
        /// </summary>
        public VContexts VIEW_STATUS { get; set; } = new VContexts();

        /// <summary>
        /// The posted page and the signed-on user, whose data rights filter the rows
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            // The value is null when no page was posted; Process turns that into page 1 or more.
            VIEW_STATUS["PAGE"] = objHttpContext.Request[Name + "_PAGE"];
            XLiveManagement oXLiveManagement = XLiveManagement.getInstance();
            oXLiveManagement.DbName = DbName;
            // A request without ZZLiveBlock is looked up with an empty key.
            _LOGON_ID = oXLiveManagement[objHttpContext.Request["ZZLiveBlock"] ?? ""].getValue("LOGON_ID");
        }

        public void AddXWhereClause(string cKind, string cColumns, string cText)
        {
            _Clauses.Add(new[] { cKind, cColumns, cText });
        }

        /// <summary>
        /// The page's rows, for a user with the ACCESS right on the screen
        /// </summary>
        public void Process()
        {
            ZZDocsPermission oDocsPermission = new ZZDocsPermission();
            oDocsPermission.Trans = Trans;
            if (!oDocsPermission.AccessRight(UID_CODE, _LOGON_ID, "ACCESS"))
            {
                // A user without the right gets no rows, and _Wxf stays empty.
                return;
            }
            // A lookup retrieve always starts at page 1; otherwise the posted page is used, but
            // never less than 1.
            int nPage = ZZEventArgs == "RETRIEVE:LOOKUP" ? 1 : Math.Max(1, VIEW_STATUS.getInteger("PAGE"));
            VIEW_STATUS["PAGE"] = nPage.ToString();
            ZZSQLStatement oStatement = new ZZSQLStatement();
            oStatement.Trans = Trans;
            oStatement.UID_CODE = UID_CODE;
            // One row more than the pages so far is fetched, to tell whether a next page exists.
            // Example: page 2 with PageSize 10 gives LIMIT 21, so rows 11 to 20 are shown and row
            // 21 sets _More.
            oStatement.Restrict = nPage * PageSize + 1;
            oStatement.Process(USQL_CODE);
            ZZQLite oQuery = oStatement.oZZQLite;
            foreach (string[] cClause in _Clauses)
            {
                oQuery.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
            }
            ZZDataPermission oPermission = new ZZDataPermission();
            oPermission.Trans = Trans;
            oPermission.ZZLOGON_ID = _LOGON_ID;
            // The data permission is taken from the table of the first query column, and its tests
            // use unqualified ZSECURITY_CODE columns.
            oPermission.TABLE_NAME = oQuery.AttributeMappings[0].TableName;
            oPermission.DataAccessRight();
            Condition oCondition = new Condition();
            oPermission.AccessCondition(oCondition);
            // A user with no security codes adds no test, because an empty condition adds nothing,
            // and so sees every row the query returns.
            oQuery.AddCondition(oCondition);
            oQuery.Make();

            ZZCOLUMN oColumn = new ZZCOLUMN();
            oColumn.Trans = Trans;
            // Each column runs its own ZZCOLUMN query, and PK_COLUMN_BIT is read right after
            // getDefault sets it. ToList runs all of them here, in column order.
            List<AttributeMapping> oKeys = oQuery.AttributeMappings.Where(o => { oColumn.getDefault(o.TableName, o.ColumnName); return oColumn.PK_COLUMN_BIT; }).ToList();
            _Wxf.XDeclareStart();
            // Grid columns are declared in select order, so column i of the query fills the grid
            // column named by mapping i.
            oQuery.AttributeMappings.ForEach(_Wxf.XDeclare);
            _Wxf.XDeclareFinal();
            QueryRows oRows = new QueryRows(Trans);
            oRows.CommandText = oQuery.SQLStatement;
            oRows.Open();
            // Rows are read up to the end of the current page. The MoveNext after the last row of
            // the page reads one more row, which leaves EOF false when another page exists.
            for (int nRow = 0; !oRows.EOF && nRow < nPage * PageSize; nRow++, oRows.MoveNext())
            {
                // Rows of earlier pages are read and skipped, because the SQL has a limit but no
                // offset.
                if (nRow < (nPage - 1) * PageSize)
                {
                    continue;
                }
                _Wxf.AddNew();
                for (int i = 0; i < oQuery.AttributeMappings.Count; i++)
                {
                    // A null column arrives as "", because QueryRows turns DBNull into an empty
                    // string.
                    _Wxf[oQuery.AttributeMappings[i].Name] = oRows[i];
                }
                // Each key column is written as COLUMN=value, encoded with
                // ZZGeneral.Base64Encoder, and the parts are joined by "|". A query with no key
                // columns gives an empty PK_DATA.
                _Wxf.PK_DATA = string.Join("|", oKeys.Select(o => ZZGeneral.Base64Encoder(o.ColumnName + "=" + _Wxf[o.Name])));
                _Wxf.Update();
            }
            _More = !oRows.EOF;
            // Close frees the reader and the command; the connection stays with Trans.
            oRows.Close();
        }

        /// <summary>
        /// In the view statuses of STATUS_CODE: the page's rows under their captions, the one at Pointer_Value marked
        /// </summary>
        internal void Render(HtmlTextWriter oWriter, string cVIEW_STATUS_CODE, ZZCaptions oCaptions)
        {
            // Nothing is written unless IsRender is set and STATUS_CODE lists the current view
            // status.
            if (!IsRender || !AComponent.Listed(STATUS_CODE, cVIEW_STATUS_CODE))
            {
                return;
            }
            int nPage = VIEW_STATUS.getInteger("PAGE");
            // The hidden page field is posted back, and OnInit reads it on the next request.
            oWriter.Write("<input type=\"hidden\"" + AComponent.Attr("name", Name + "_PAGE") + AComponent.Attr("id", Name + "_PAGE") + AComponent.Attr("value", nPage.ToString()) + ">");
            oWriter.Write("<table class=\"ZZGrid\"" + AComponent.Attr("id", Name) + "><tr>");
            foreach (DataColumn oColumn in _Wxf.Table.Columns.Cast<DataColumn>().Where(o => o.ColumnName != "PK_DATA"))
            {
                // The header captions are looked up by screen and by "lbl_" plus the column
                // caption; PK_DATA gets no header.
                oWriter.Write("<th>" + HttpUtility.HtmlEncode(oCaptions.Caption(UID_CODE, "lbl_" + oColumn.Caption)) + "</th>");
            }
            oWriter.Write("</tr>");
            foreach (DataRow oRow in _Wxf.Table.Rows)
            {
                string cKey = (string)oRow["PK_DATA"];
                // The row whose key equals Pointer_Value is marked. In lookup mode, clicking a row
                // posts RETRIEVE:PICKUP with that row's key.
                oWriter.Write("<tr" + (cKey == Pointer_Value ? " class=\"ZZPointer\" style=\"background: #ffe08a\"" : "")
                    + (WxfLook_Up ? AComponent.Attr("onclick", "return ZZPost('RETRIEVE:PICKUP', 'VIEW', '" + cKey + "')") : "") + ">");
                // Stopping one short of the column count leaves out PK_DATA, so this expects
                // PK_DATA to be the last column, as the header loop does.
                for (int i = 0; i < _Wxf.Table.Columns.Count - 1; i++)
                {
                    oWriter.Write("<td>" + HttpUtility.HtmlEncode(Convert.ToString(oRow[i])) + "</td>");
                }
                oWriter.Write("</tr>");
            }
            oWriter.Write("</table>");
            // Sets the hidden page field to {0} and posts a RETRIEVE. Process keeps that page
            // because the event is not RETRIEVE:LOOKUP.
            string cTurn = "document.getElementById('" + Name + "_PAGE').value = '{0}'; return ZZPost('RETRIEVE', 'VIEW', '')";
            // No previous link is written on page 1.
            if (nPage > 1)
            {
                oWriter.Write("<a href=\"#\"" + AComponent.Attr("onclick", string.Format(cTurn, nPage - 1)) + ">&lt;</a> ");
            }
            // _More is set only in Process, so the next link shows only when Process ran earlier
            // in the same request.
            if (_More)
            {
                oWriter.Write("<a href=\"#\"" + AComponent.Attr("onclick", string.Format(cTurn, nPage + 1)) + ">&gt;</a>");
            }
        }
    }
}
