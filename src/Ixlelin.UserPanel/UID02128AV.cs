/*
 * Builds one entry screen that pairs a single-record edit form with a paged grid, a lookup filter
 * and toolbars, then renders them through a Window. OnInit reads request status values, creates
 * the StreamContext that nearly every helper shares, and adds the panels, lookup, fixed fields,
 * ZZCDF-driven fields, permission-gated captions and the grid to the window. setValue copies
 * control text into the UID02128AE entity and getValue copies the entity back into the controls
 * and a panel value. Render builds three toolbars, sends the view status back, turns the lookup
 * text into a grid where clause, processes the grid and writes the window's HTML. OnInit has to
 * run before Render, because Trans, oXForm and the dbTab panels are only set there.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;

using Dot.StreamObject;

using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// Keeps every control, helper and status value for the screen in fields; OnInit fills them and
    /// Render reads them again, so both methods depend on the same instance.
    /// </summary>
    public class UID02128AV
    {
        #region 變數宣告	

        /// <summary>
        /// Source name passed to every ZZTrace call in this class.
        /// </summary>
        private const string ZFILE_NAME = "UID02128AV";
        /// <summary>
        /// Passed to _WebCellsPanel.ZZMUKI_EDITION in OnInit.
        /// </summary>
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Null until OnInit creates it; every fixed, ZZCDF and caption control is added to it
        /// there.
        /// </summary>
        private XForm oXForm;

        /// <summary>
        /// OnInit replaces this instance with the panels built by dbTab, so a getValue call made
        /// before OnInit writes to an object that is then discarded.
        /// </summary>
        WebPanels objWebPanels = new WebPanels();
        XEventArgs objXEventArgs = new XEventArgs();
        /// <summary>
        /// Gets Trans in OnInit and decides whether the twelve audit and security captions join the
        /// form.
        /// </summary>
        ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Request status bag; its indexer is read after _STATUS_DATA.OnInit, setValue checks its
        /// "IsPostBack" entry, and Render hands the whole bag to the window.
        /// </summary>
        XStatus _STATUS_DATA = new XStatus();
        WebLookup _WebLookup = new WebLookup();
        WebOption _WebOption = new WebOption();
        Window oWindow = new Window();
        WebBTNS objWebBTNS = new WebBTNS();
        WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		
		/// <summary>
		/// Read-only captions: getValue fills their Text, but they are added to the form only when
		/// the SECURITY_CODE access check in OnInit passes.
		/// </summary>
		WebCaption objZNDEPTBM_USECURITY_CODE1 = new WebCaption();
		WebCaption objZNDEPTBM_USECURITY_CODE2 = new WebCaption();
		WebCaption objZNDEPTBM_USECURITY_CODE3 = new WebCaption();
		WebCaption objZNDEPTBM_USECURITY_CODE4 = new WebCaption();
		WebCaption objZNDEPTBM_USECURITY_CODE5 = new WebCaption();
		WebCaption objZNDEPTBM_USECURITY_CODE6 = new WebCaption();
		WebCaption objZNDEPTBM_UZADD_DATE = new WebCaption();
		WebCaption objZNDEPTBM_UZADD_USER = new WebCaption();
		WebCaption objZNDEPTBM_UZCHG_DATE = new WebCaption();
		WebCaption objZNDEPTBM_UZCHG_USER = new WebCaption();
		WebCaption objZNDEPTBM_USECURITY_RIGHT = new WebCaption();
		WebCaption objZNDEPTBM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Hidden box added to the form with STATUS_CODE "HIDDEN" whatever the permission check
		/// returns.
		/// </summary>
		WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();

		/// <summary>
		/// Shows the fixed screen code; it goes through AuthObject outside the permission block, so
		/// it is added on every OnInit.
		/// </summary>
		WebCaption objZNDEPTBM_XUID_CODE = new WebCaption();
		
		/// <summary>
		/// Collects the components built from ZZCDF rows in OnInit, in the order the rows are
		/// enumerated.
		/// </summary>
		List<AComponent> _ZZCDFElect = new List<AComponent>();

        /// <summary>
        /// Public so callers can add exceptions; Render passes this list to the window just before
        /// rendering.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        private string _ATVT_CODE = "";
        /// <summary>
        /// Set again at the start of OnInit, and used as the key for captions, permissions, panels,
        /// toolbars and the grid.
        /// </summary>
        private string UID_CODE = "UID02128A";	//Y
        private string _DbName = "";
        private string _DATA_STATUS_CODE = "NONE";
        private string _LOGON_LANG = "";
        /// <summary>
        /// Key into XLiveManagement, used to read LOGON_ID and, as a fallback, LOGON_LANG.
        /// </summary>
        private string _ZZLiveBlock = "";				//Y
        private string _ZZEventOpts = "";				//Y
        private string _ZZVIEW_STATUS_CODE = "";		//Y
        private string _ZZVIEW_STAGEU_CODE = "";		//Y
        private string _ZZEventStatus = "";				//Y
        private string _ZZEventStage = "";				//Y
        private string _ZZEventArgs = "";				//Y
        /// <summary>
        /// Read from the live block in OnInit and passed to the SECURITY_CODE access check.
        /// </summary>
        private string _ZZLOGON_ID = "";				//Y(For use this edition)

        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// Record exchanged with the controls by setValue and getValue; Render also reads its
        /// DATA_STATUS_CODE and PK_DATA.
        /// </summary>
        private UID02128AE _UID02128AEntity = new UID02128AE();

        /// <summary>
        /// Null until OnInit creates it from DbName; the converter, permission check, tab, window,
        /// lookup, settings, toolbars and grid all get this same instance.
        /// </summary>
        private StreamContext Trans;

		/// <summary>
		/// Editable fields; their length, required flag, status list and caption are set in OnInit.
		/// </summary>
		WebTextBox objZNDEPTBM_DEPT_CODE = new WebTextBox();
		WebTextBox objZNDEPTBM_DEPT_NAME01 = new WebTextBox();
		WebTextBox objZNDEPTBM_DEPT_DIR = new WebTextBox();
		WebTextBox objZNDEPTBM_DEPT_TEL = new WebTextBox();
		WebMemoBox objZNDEPTBM_DEPT_RMKS = new WebMemoBox();

        #endregion

        #region UDF	

        /// <summary>
        /// Copies the five editable control values into the entity through _Convert.ToString.
        /// </summary>
        public void setValue()
        {
			_UID02128AEntity.DEPT_CODE = _Convert.ToString(this.objZNDEPTBM_DEPT_CODE.Text);
            
            // On a first request (empty IsPostBack), a non-empty "lnk_ZNDEPTBM_DEPT_CODE" request
            // value overrides the text box: with that value "A01" and an empty box, DEPT_CODE
            // becomes "A01"; on a postback the box value is kept.
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ZNDEPTBM_DEPT_CODE") != "")
                {
                    _UID02128AEntity.DEPT_CODE = ZZGeneral.XRequest("lnk_ZNDEPTBM_DEPT_CODE");
                }
            }
			_UID02128AEntity.DEPT_NAME01 = _Convert.ToString(this.objZNDEPTBM_DEPT_NAME01.Text);
			_UID02128AEntity.DEPT_DIR = _Convert.ToString(this.objZNDEPTBM_DEPT_DIR.Text);
			_UID02128AEntity.DEPT_TEL = _Convert.ToString(this.objZNDEPTBM_DEPT_TEL.Text);
			_UID02128AEntity.DEPT_RMKS = _Convert.ToString(this.objZNDEPTBM_DEPT_RMKS.Text);
        }
        /// <summary>
        /// Copies the entity into the controls. The five DEPT fields pass through
        /// _Convert.ToString, and the caption fields get their values directly, so caption Text is
        /// set even when the permission check kept those captions off the form.
        /// </summary>
        public void getValue()
        {
            // Also publishes DEPT_CODE as panel value XDEPT_CODE; this reaches the window's panels
            // only after OnInit has replaced objWebPanels.
            objWebPanels["UID02128A", "XDEPT_CODE"] = _Convert.ToString(_UID02128AEntity.DEPT_CODE);
			this.objZNDEPTBM_DEPT_CODE.Text =  _Convert.ToString(_UID02128AEntity.DEPT_CODE);
			this.objZNDEPTBM_DEPT_NAME01.Text =  _Convert.ToString(_UID02128AEntity.DEPT_NAME01);
			this.objZNDEPTBM_DEPT_DIR.Text =  _Convert.ToString(_UID02128AEntity.DEPT_DIR);
			this.objZNDEPTBM_DEPT_TEL.Text =  _Convert.ToString(_UID02128AEntity.DEPT_TEL);
			this.objZNDEPTBM_DEPT_RMKS.Text =  _Convert.ToString(_UID02128AEntity.DEPT_RMKS);
			this.objZNDEPTBM_USECURITY_CODE1.Text =  _UID02128AEntity.USECURITY_CODE1;
			this.objZNDEPTBM_USECURITY_CODE2.Text =  _UID02128AEntity.USECURITY_CODE2;
			this.objZNDEPTBM_USECURITY_CODE3.Text =  _UID02128AEntity.USECURITY_CODE3;
			this.objZNDEPTBM_USECURITY_CODE4.Text =  _UID02128AEntity.USECURITY_CODE4;
			this.objZNDEPTBM_USECURITY_CODE5.Text =  _UID02128AEntity.USECURITY_CODE5;
			this.objZNDEPTBM_USECURITY_CODE6.Text =  _UID02128AEntity.USECURITY_CODE6;
			this.objZNDEPTBM_USECURITY_RIGHT.Text =  _UID02128AEntity.USECURITY_RIGHT.ToString();
			this.objZNDEPTBM_UZADD_DATE.Text =  _UID02128AEntity.UZADD_DATE;
			this.objZNDEPTBM_UZADD_USER.Text =  _UID02128AEntity.UZADD_USER;
			this.objZNDEPTBM_UZCHG_DATE.Text =  _UID02128AEntity.UZCHG_DATE;
			this.objZNDEPTBM_UZCHG_USER.Text =  _UID02128AEntity.UZCHG_USER;
        }

        #endregion

        #region OnInit
        /// <summary>
        /// Each step depends on earlier ones: DbName, then status, then Trans, then live-block
        /// values, then captions, then controls, then the window. Reordering leaves helpers with an
        /// empty DbName or a null Trans.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            UID_CODE = "UID02128A";
            // Overwrites any DbName a caller set earlier; the StreamContext, live management,
            // captions, lookup, form, grid and window all take this value.
            DbName = ZZGeneral.DbName();
            // Loads the status bag before any indexer read, then records the screen and query
            // codes in it.
            _STATUS_DATA.OnInit(objHttpContext);
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID02128A";

            // Copies the status values into properties, so values set on these properties before
            // OnInit are replaced.
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];

            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            //---------------------------------------------------------------------

            Trans = new StreamContext(DbName);
            ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

            // LOGON_ID always comes from the live block. LOGON_LANG comes from there only when the
            // status bag left it empty, so a status value takes precedence.
            XLiveManagement oXLiveManagement = XLiveManagement.getInstance();
            oXLiveManagement.DbName = DbName;
            ZZLOGON_ID = oXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
            if (LOGON_LANG == "")
            {
                LOGON_LANG = oXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
            }

            // The converter gets the live block and Trans here, before setValue or getValue use
            // it.
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = this.Trans;

            // Replaces the field-initialised instance. LoadCaption is called a few lines below,
            // before the first Caption lookup.
            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;

            _DocsPermission.Trans = Trans;

            // dbTab builds the panels for UID_CODE, and those panels replace objWebPanels before
            // the window receives them.
            dbTab oTab = new dbTab();
            oTab.UID_CODE = UID_CODE;
            oTab.Trans = Trans;
            oTab.Create();
            objWebPanels = oTab.Panels;

            oWindow.AddPanels(objWebPanels);
            oWindow.Trans = Trans;
            oWindow.ZZLiveBlock = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;

            // Reads ZZLOOKUP_ANY_COLUMN with "YES" as the default value.
            ZZSetting oZZSetting = new ZZSetting();
            oZZSetting.Trans = this.Trans;

            _Captions.LoadCaption();


            // Field selector for the lookup. With the any-column setting on, an extra
            // ZZLOOKUP_ANY_COLUMN entry comes first and the statuses become HIDDEN; with it off,
            // STATUS_CODE stays VIEW and VIEW_STAGEU_CODE is never set.
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";
            bool blnAnyColumns = oZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
            if (blnAnyColumns)
            {
                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                _WebOption.STATUS_CODE = "HIDDEN";
                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }
			// The keys "ZNDEPTBM.<field>" must match the list that Render builds for the
			// any-column filter.
			_WebOption.Add("ZNDEPTBM.DEPT_CODE", _Captions.Caption(UID_CODE, "lbl_DEPT_CODE"));
			_WebOption.Add("ZNDEPTBM.DEPT_NAME01", _Captions.Caption(UID_CODE, "lbl_DEPT_NAME01"));
			_WebOption.Add("ZNDEPTBM.DEPT_DIR", _Captions.Caption(UID_CODE, "lbl_DEPT_DIR"));
			_WebOption.Add("ZNDEPTBM.DEPT_TEL", _Captions.Caption(UID_CODE, "lbl_DEPT_TEL"));
			_WebOption.Add("ZNDEPTBM.DEPT_RMKS", _Captions.Caption(UID_CODE, "lbl_DEPT_RMKS"));

            // XWebOption ties the selector to the lookup; Render reads both Text values to build
            // the grid filter.
            _WebLookup.UGET_CODE = "QDD02128A";	//Change Special
            _WebLookup.Trans = Trans;
            _WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;

            oWindow.AddLookUp(_WebLookup);

            XOption oXOption = new XOption();
            oXOption.UID_CODE = UID_CODE;
            oXOption.Trans = Trans;

            // Processed only after every control has been added to the form.
            XDepend oXDepend = new XDepend();
            oXDepend.UID_CODE = UID_CODE;
            oXDepend.Trans = Trans;

            // Processed just before the loop that turns its rows into extra form fields.
            ZZCDF oZZCDF = new ZZCDF();
            oZZCDF.UID_CODE = UID_CODE;
            oZZCDF.Trans = Trans;

            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;
			
			// Eight characters and required; its STATUS_CODE lists only ADDNEW, while the other
			// four fields list ADDNEW,UPDATE.
			objZNDEPTBM_DEPT_CODE.Name = "Txt_ZNDEPTBM_DEPT_CODE";
			objZNDEPTBM_DEPT_CODE.OnBlurEvents = "";
			objZNDEPTBM_DEPT_CODE.Length = 8;
			objZNDEPTBM_DEPT_CODE.Height = 0;
			objZNDEPTBM_DEPT_CODE.Decimal_Point = 0;
			objZNDEPTBM_DEPT_CODE.STATUS_CODE = "ADDNEW";
			objZNDEPTBM_DEPT_CODE.Compulsory = true;
			objZNDEPTBM_DEPT_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_DEPT_CODE");
			objZNDEPTBM_DEPT_CODE.COLSPAN = 1;
			objZNDEPTBM_DEPT_CODE.ROWSPAN = 1;
			objZNDEPTBM_DEPT_CODE.Index = 102000;
			objZNDEPTBM_DEPT_CODE.NEW_LINE = true;
			objZNDEPTBM_DEPT_CODE.NEW_CELL = true;
			objZNDEPTBM_DEPT_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objZNDEPTBM_DEPT_CODE);
			
			// NAME01 is the other required field; DIR, TEL and RMKS set Compulsory to false.
			objZNDEPTBM_DEPT_NAME01.Name = "Txt_ZNDEPTBM_DEPT_NAME01";
			objZNDEPTBM_DEPT_NAME01.OnBlurEvents = "";
			objZNDEPTBM_DEPT_NAME01.Length = 40;
			objZNDEPTBM_DEPT_NAME01.Height = 0;
			objZNDEPTBM_DEPT_NAME01.Decimal_Point = 0;
			objZNDEPTBM_DEPT_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
			objZNDEPTBM_DEPT_NAME01.Compulsory = true;
			objZNDEPTBM_DEPT_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_DEPT_NAME01");
			objZNDEPTBM_DEPT_NAME01.COLSPAN = 1;
			objZNDEPTBM_DEPT_NAME01.ROWSPAN = 1;
			objZNDEPTBM_DEPT_NAME01.Index = 103000;
			objZNDEPTBM_DEPT_NAME01.NEW_LINE = true;
			objZNDEPTBM_DEPT_NAME01.NEW_CELL = true;
			objZNDEPTBM_DEPT_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(objZNDEPTBM_DEPT_NAME01);
			
			objZNDEPTBM_DEPT_DIR.Name = "Txt_ZNDEPTBM_DEPT_DIR";
			objZNDEPTBM_DEPT_DIR.OnBlurEvents = "";
			objZNDEPTBM_DEPT_DIR.Length = 20;
			objZNDEPTBM_DEPT_DIR.Height = 0;
			objZNDEPTBM_DEPT_DIR.Decimal_Point = 0;
			objZNDEPTBM_DEPT_DIR.STATUS_CODE = "ADDNEW,UPDATE";
			objZNDEPTBM_DEPT_DIR.Compulsory = false;
			objZNDEPTBM_DEPT_DIR.Caption = _Captions.Caption(UID_CODE, "lbl_DEPT_DIR");
			objZNDEPTBM_DEPT_DIR.COLSPAN = 1;
			objZNDEPTBM_DEPT_DIR.ROWSPAN = 1;
			// Fixed Index values run 102000, 103000, 107000, 108000, 109000; the hidden box below
			// uses 102002, which lies numerically between the first two.
			objZNDEPTBM_DEPT_DIR.Index = 107000;
			objZNDEPTBM_DEPT_DIR.NEW_LINE = true;
			objZNDEPTBM_DEPT_DIR.NEW_CELL = true;
			objZNDEPTBM_DEPT_DIR.LINE_REVEAL = false;
            oXForm.AddObject(objZNDEPTBM_DEPT_DIR);
			
			objZNDEPTBM_DEPT_TEL.Name = "Txt_ZNDEPTBM_DEPT_TEL";
			objZNDEPTBM_DEPT_TEL.OnBlurEvents = "";
			objZNDEPTBM_DEPT_TEL.Length = 20;
			objZNDEPTBM_DEPT_TEL.Height = 0;
			objZNDEPTBM_DEPT_TEL.Decimal_Point = 0;
			objZNDEPTBM_DEPT_TEL.STATUS_CODE = "ADDNEW,UPDATE";
			objZNDEPTBM_DEPT_TEL.Compulsory = false;
			objZNDEPTBM_DEPT_TEL.Caption = _Captions.Caption(UID_CODE, "lbl_DEPT_TEL");
			objZNDEPTBM_DEPT_TEL.COLSPAN = 1;
			objZNDEPTBM_DEPT_TEL.ROWSPAN = 1;
			objZNDEPTBM_DEPT_TEL.Index = 108000;
			objZNDEPTBM_DEPT_TEL.NEW_LINE = true;
			objZNDEPTBM_DEPT_TEL.NEW_CELL = true;
			objZNDEPTBM_DEPT_TEL.LINE_REVEAL = false;
            oXForm.AddObject(objZNDEPTBM_DEPT_TEL);
			
			// The only memo box, with the longest length at 60.
			objZNDEPTBM_DEPT_RMKS.Name = "Txt_ZNDEPTBM_DEPT_RMKS";
			objZNDEPTBM_DEPT_RMKS.OnBlurEvents = "";
			objZNDEPTBM_DEPT_RMKS.Length = 60;
			objZNDEPTBM_DEPT_RMKS.Height = 0;
			objZNDEPTBM_DEPT_RMKS.Decimal_Point = 0;
			objZNDEPTBM_DEPT_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
			objZNDEPTBM_DEPT_RMKS.Compulsory = false;
			objZNDEPTBM_DEPT_RMKS.Caption = _Captions.Caption(UID_CODE, "lbl_DEPT_RMKS");
			objZNDEPTBM_DEPT_RMKS.COLSPAN = 1;
			objZNDEPTBM_DEPT_RMKS.ROWSPAN = 1;
			objZNDEPTBM_DEPT_RMKS.Index = 109000;
			objZNDEPTBM_DEPT_RMKS.NEW_LINE = true;
			objZNDEPTBM_DEPT_RMKS.NEW_CELL = true;
			objZNDEPTBM_DEPT_RMKS.LINE_REVEAL = false;
            oXForm.AddObject(objZNDEPTBM_DEPT_RMKS);

            // Each ZZCDF row becomes one control chosen by CDF_TP_CODE: "D" gives WebDateBox, "L"
            // WebCheckBox, "N" WebFloatBox, and any other value, including empty, gives
            // WebTextBox.
            oZZCDF.Process();
            foreach (VContexts oVContexts in oZZCDF.ZZCDFS)
            {
                AComponent oAComponent;
                if (oVContexts.getValue("CDF_TP_CODE") == "D")
                {
                    oAComponent = new WebDateBox();
                }
                else if (oVContexts.getValue("CDF_TP_CODE") == "L")
                {
                    oAComponent = new WebCheckBox();
                }
                else if (oVContexts.getValue("CDF_TP_CODE") == "N")
                {
                    oAComponent = new WebFloatBox();
                }
                else
                {
                    oAComponent = new WebTextBox();
                }
                // A row with CDF_CODE "X1" produces the control name "Txt_CDF_X1".
                oAComponent.Name = "Txt_CDF_" + oVContexts.getValue("CDF_CODE");
                oAComponent.Length = oVContexts.getInteger("CDF_LENGTH");
                oAComponent.Height = 1;
                oAComponent.Decimal_Point = oVContexts.getInteger("DECIMAL_POINT");
                oAComponent.STATUS_CODE = oVContexts.getValue("STATUS_CODE");
                // A nullable column gives an optional field, and a non-nullable column a required
                // one.
                oAComponent.Compulsory = !oVContexts.getBoolean("COLUMN_NULLABLE");
                // A non-empty LABEL_ID is looked up through the caption table; otherwise the row's
                // CDF_NAME01 is used as the caption unchanged.
                if (oVContexts.getValue("LABEL_ID") != "")
                {
                    oAComponent.Caption = _Captions.Caption(UID_CODE, oVContexts.getValue("LABEL_ID"));
                }
                else
                {
                    oAComponent.Caption = oVContexts.getValue("CDF_NAME01");
                }
                oAComponent.COLSPAN = 1;
                oAComponent.ROWSPAN = 1;
                // Unlike the fixed fields, placement comes from the row's ORDINAL.
                oAComponent.Index = oVContexts.getInteger("ORDINAL");
                oAComponent.NEW_LINE = true;
                oAComponent.NEW_CELL = true;
                oAComponent.LINE_REVEAL = false;
                
                _ZZCDFElect.Add(oAComponent);
                oXForm.AddObject(oAComponent);
            }

            // When the user lacks the SECURITY_CODE right, none of these twelve captions are added
            // to the form. NEW_LINE is set true on the first of each pair, and USTAGE_CODE sets it
            // false explicitly.
            if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
			{
				this.objZNDEPTBM_USECURITY_CODE1.NEW_LINE = true;
				this.objZNDEPTBM_USECURITY_CODE1.Name = "Txt_ZNDEPTBM_USECURITY_CODE1";
				this.objZNDEPTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				this.oXForm.AuthObject(this.objZNDEPTBM_USECURITY_CODE1);

				this.objZNDEPTBM_USECURITY_CODE2.Name = "Txt_ZNDEPTBM_USECURITY_CODE2";
				this.objZNDEPTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				this.oXForm.AuthObject(this.objZNDEPTBM_USECURITY_CODE2);

				this.objZNDEPTBM_USECURITY_CODE3.NEW_LINE = true;
				this.objZNDEPTBM_USECURITY_CODE3.Name = "Txt_ZNDEPTBM_USECURITY_CODE3";
				this.objZNDEPTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				this.oXForm.AuthObject(this.objZNDEPTBM_USECURITY_CODE3);

				this.objZNDEPTBM_USECURITY_CODE4.Name = "Txt_ZNDEPTBM_USECURITY_CODE4";
				this.objZNDEPTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				this.oXForm.AuthObject(this.objZNDEPTBM_USECURITY_CODE4);

				this.objZNDEPTBM_USECURITY_CODE5.NEW_LINE = true;
				this.objZNDEPTBM_USECURITY_CODE5.Name = "Txt_ZNDEPTBM_USECURITY_CODE5";
				this.objZNDEPTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				this.oXForm.AuthObject(this.objZNDEPTBM_USECURITY_CODE5);

				this.objZNDEPTBM_USECURITY_CODE6.Name = "Txt_ZNDEPTBM_USECURITY_CODE6";
				this.objZNDEPTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				this.oXForm.AuthObject(this.objZNDEPTBM_USECURITY_CODE6);

				this.objZNDEPTBM_USECURITY_RIGHT.NEW_LINE = true;
				this.objZNDEPTBM_USECURITY_RIGHT.Name = "Txt_ZNDEPTBM_USECURITY_RIGHT";
				this.objZNDEPTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				this.oXForm.AuthObject(this.objZNDEPTBM_USECURITY_RIGHT);

				this.objZNDEPTBM_USTAGE_CODE.NEW_LINE = false;
				this.objZNDEPTBM_USTAGE_CODE.Name = "Txt_ZNDEPTBM_USTAGE_CODE";
				this.objZNDEPTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				this.oXForm.AuthObject(this.objZNDEPTBM_USTAGE_CODE);

				this.objZNDEPTBM_UZADD_DATE.NEW_LINE = true;
				this.objZNDEPTBM_UZADD_DATE.Name = "Txt_ZNDEPTBM_UZADD_DATE";
				this.objZNDEPTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				this.oXForm.AuthObject(this.objZNDEPTBM_UZADD_DATE);

				this.objZNDEPTBM_UZADD_USER.Name = "Txt_ZNDEPTBM_UZADD_USER";
				this.objZNDEPTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				this.oXForm.AuthObject(this.objZNDEPTBM_UZADD_USER);

				this.objZNDEPTBM_UZCHG_DATE.NEW_LINE = true;
				this.objZNDEPTBM_UZCHG_DATE.Name = "Txt_ZNDEPTBM_UZCHG_DATE";
				this.objZNDEPTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				this.oXForm.AuthObject(this.objZNDEPTBM_UZCHG_DATE);

				this.objZNDEPTBM_UZCHG_USER.Name = "Txt_ZNDEPTBM_UZCHG_USER";
				this.objZNDEPTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				this.oXForm.AuthObject(this.objZNDEPTBM_UZCHG_USER);
			}
			
			// Added with AddObject rather than AuthObject, so it does not depend on the permission
			// check.
			objDATA_VFS_UXDIR_CODE.Name  = "Txt_DATA_VFS_UXDIR_CODE" ;
			objDATA_VFS_UXDIR_CODE.Caption  = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL  = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE  = true;
			objDATA_VFS_UXDIR_CODE.Index  = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE  = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);			

			// Its text is fixed to the screen code rather than filled from the entity.
			objZNDEPTBM_XUID_CODE.NEW_LINE = true;
			objZNDEPTBM_XUID_CODE.Name = "Txt_ZNDEPTBM_XUID_CODE";			
			objZNDEPTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objZNDEPTBM_XUID_CODE.Text = "UID02128A";	//Change Special
			this.oXForm.AuthObject(this.objZNDEPTBM_XUID_CODE);
			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");
						
			// Dependencies are attached after every fixed, ZZCDF and caption control is on the
			// form.
			oXDepend.Process();
			oXForm.AddXDepend(oXDepend.Depends);
			
			// The form goes to the window only after all of its controls are in place.
			oWindow.AddWebForm(oXForm);

            // Grid over query QID02128A, the same code stored in ZZUSQL_CODE, showing 15 rows a
            // page. The USQL_CODE test below always passes because the code is set to a constant
            // here.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            _WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID02128A";	//Change Special (confirm)
            _WebCellsPanel.STATUS_CODE = "VIEW";	//Change Special (confirm)
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.DbName = DbName;
            _WebCellsPanel.PageSize = 15;
            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
            if (_WebCellsPanel.USQL_CODE != "")
            {
                oWindow.AddWxfPanel(_WebCellsPanel);
            }

            oWindow.DbName = DbName;
            // The window is initialised last, after the panels, lookup, form and grid have been
            // added to it.
            oWindow.OnInit(objHttpContext);
        }
        #endregion

        #region Render
        /// <summary>
        /// Depends on OnInit: it uses Trans, oWindow, _WebCellsPanel and the dbTab panels set up
        /// there.
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter)
        {
            // Sends the grid's view status and the current stage to the screen's panel.
            objWebPanels.setValue("UID02128A", "view_status", _WebCellsPanel.VIEW_STATUS);
            objWebPanels["UID02128A", "stage"] = ZZVIEW_STAGEU_CODE;

            // Builds three button sets, BASIC, FUNS and PRINT, each aware of the entity's
            // DATA_STATUS_CODE, and adds them to the window in that order.
            dbToolbar oWebToolbar = new dbToolbar();
            oWebToolbar.BTNS_CODE = "BASIC;";
            oWebToolbar.UID_CODE = UID_CODE;
            oWebToolbar.Trans = this.Trans;
            oWebToolbar.DATA_STATUS_CODE = _UID02128AEntity.DATA_STATUS_CODE;
            oWebToolbar.Process();
            objWebBTNS = oWebToolbar.XWebBTNS;

            ZZBTNS oZZBTNS_FUN = new ZZBTNS();
            oZZBTNS_FUN.BTNS_CODE = "UID02128A_FUNS;Basic_VFS";
            oZZBTNS_FUN.UID_CODE = UID_CODE;
            oZZBTNS_FUN.BTN_CLASS_CODE = "FUNS";
            oZZBTNS_FUN.Trans = Trans;
            oZZBTNS_FUN.DATA_STATUS_CODE = _UID02128AEntity.DATA_STATUS_CODE;
            oZZBTNS_FUN.Process();

            ZZBTNS oZZBTNS_PRINT = new ZZBTNS();
            oZZBTNS_PRINT.BTNS_CODE = "ADVANCE;UID02128A";
            oZZBTNS_PRINT.UID_CODE = UID_CODE;
            oZZBTNS_PRINT.BTN_CLASS_CODE = "PRINT";
            oZZBTNS_PRINT.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            oZZBTNS_PRINT.Trans = this.Trans;
            oZZBTNS_PRINT.DATA_STATUS_CODE = _UID02128AEntity.DATA_STATUS_CODE;
            oZZBTNS_PRINT.Process();
            oWindow.AddToolBar(objWebBTNS);
            oWindow.AddToolBar(oZZBTNS_FUN.XWebBTNS);
            oWindow.AddToolBar(oZZBTNS_PRINT.XWebBTNS);

			// The stage caption shows the current view stage on every render.
			this.objZNDEPTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
            
            // Writes back the same two status keys that OnInit read, with any change made between
            // OnInit and Render.
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

            _WebCellsPanel.Trans = this.Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

            _WebCellsPanel.ZZEventArgs = ZZEventArgs;
            
            // Tells the grid which record is current, using the entity's PK_DATA.
            _WebCellsPanel.Pointer_Value = _UID02128AEntity.PK_DATA;
            if (_WebCellsPanel.USQL_CODE != "")
            {
                // Filters the grid only when both a field choice and lookup text are present. With
                // option "ZNDEPTBM.DEPT_TEL" and lookup "123", the last branch calls
                // AddXWhereClause("", "ZNDEPTBM.DEPT_TEL", "123").
                if (_WebOption.Text != "" && _WebLookup.Text != "")
                {
                    // Produces ";ZNDEPTBM.DEPT_CODE;ZNDEPTBM.DEPT_NAME01;..." with a leading
                    // separator; it is used when the chosen option is exactly ZZLOOKUP_ANY_COLUMN.
                    string strWebOption = "";
					strWebOption += ";ZNDEPTBM.DEPT_CODE";
					strWebOption += ";ZNDEPTBM.DEPT_NAME01";
					strWebOption += ";ZNDEPTBM.DEPT_DIR";
					strWebOption += ";ZNDEPTBM.DEPT_TEL";
					strWebOption += ";ZNDEPTBM.DEPT_RMKS";

                    ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text); 
                    // Option text that already holds a ";" is taken as a ready-made column list
                    // and searched as any-column.
                    if (_WebOption.Text.IndexOf(";") >= 0)
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                    }
                    else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", strWebOption, _WebLookup.Text);
                    }
                    else
                    {
                        _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                    }
                }
            }
			
			// Runs after Pointer_Value and any where clause are set, so both take effect on this
			// render.
			_WebCellsPanel.Process(); 

            // The window receives the status bag, fixed screen code, empty template, Trans and
            // exceptions before it writes the HTML.
            oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = "UID02128A";
            oWindow.Template = "";
            oWindow.Trans = this.Trans;

            oWindow.Exceptions = Exceptions;
            oWindow.Render(objTextWriter);
        }
        #endregion

        #region Property
        /// <summary>
        /// Replacing the entity changes what setValue fills, what getValue shows and what Render
        /// uses for DATA_STATUS_CODE and PK_DATA.
        /// </summary>
        public UID02128AE Entity
        {
            get
            {
                return _UID02128AEntity;
            }
            set
            {
                _UID02128AEntity = value;
            }
        }
        /// <summary>
        /// Lookup search text; Render uses it only when ZZWebOption is also non-empty.
        /// </summary>
        public string ZZLookup
        {
            get { return _WebLookup.Text; }
            set { _WebLookup.Text = value; }
        }
        /// <summary>
        /// Chosen lookup field: ZZLOOKUP_ANY_COLUMN, one "ZNDEPTBM.&lt;field&gt;" key, or a
        /// ";"-separated list.
        /// </summary>
        public string ZZWebOption
        {
            get { return _WebOption.Text; }
            set { _WebOption.Text = value; }
        }

        /// <summary>
        /// Read-only; the grid is created with the instance and configured in OnInit and Render.
        /// </summary>
        public WebCellsPanel ZZWebCellsPanel
        {
            get
            {
                return _WebCellsPanel;
            }
        }
        /// <summary>
        /// OnInit overwrites this with the dbTab panels and hands them to the window; a value set
        /// later receives the writes from getValue and Render but is not passed to the window here.
        /// </summary>
        public WebPanels ZZPanels
        {
            get
            {
                return objWebPanels;
            }
            set
            {
                objWebPanels = value;
            }
        }
        /// <summary>
        /// OnInit overwrites this with ZZGeneral.DbName(), so set it after OnInit for it to stick.
        /// </summary>
        public string DbName
        {
            get
            {
                return _DbName;
            }
            set
            {
                _DbName = value;
            }
        }
        /// <summary>
        /// OnInit overwrites this from the status bag before using it as the live-block key.
        /// </summary>
        public string ZZLiveBlock
        {
            get
            {
                return _ZZLiveBlock;
            }
            set
            {
                _ZZLiveBlock = value;
            }
        }
        /// <summary>
        /// OnInit overwrites this from the live block; the permission check uses it.
        /// </summary>
        public string ZZLOGON_ID
        {
            get
            {
                return _ZZLOGON_ID;
            }
            set
            {
                _ZZLOGON_ID = value;
            }
        }
        public string ZZEventOpts
        {
            get
            {
                return _ZZEventOpts;
            }
            set
            {
                _ZZEventOpts = value;
            }
        }
        /// <summary>
        /// OnInit loads this from the status bag; Render writes it back and passes it to the window
        /// and grid, so setting it between the two calls changes the rendered view.
        /// </summary>
        public string ZZVIEW_STATUS_CODE
        {
            get
            {
                return _ZZVIEW_STATUS_CODE;
            }
            set
            {
                _ZZVIEW_STATUS_CODE = value;
            }
        }
        /// <summary>
        /// Follows the same round trip as ZZVIEW_STATUS_CODE, and also feeds the stage caption, the
        /// panel stage value and the PRINT buttons.
        /// </summary>
        public string ZZVIEW_STAGEU_CODE
        {
            get
            {
                return _ZZVIEW_STAGEU_CODE;
            }
            set
            {
                _ZZVIEW_STAGEU_CODE = value;
            }
        }
        public string ZZEventStatus
        {
            get
            {
                return _ZZEventStatus;
            }
            set
            {
                _ZZEventStatus = value;
            }
        }
        public string ZZEventStage
        {
            get
            {
                return _ZZEventStage;
            }
            set
            {
                _ZZEventStage = value;
            }
        }
        /// <summary>
        /// OnInit loads this from the status bag; Render passes it to the grid.
        /// </summary>
        public string ZZEventArgs
        {
            get
            {
                return _ZZEventArgs;
            }
            set
            {
                _ZZEventArgs = value;
            }
        }
        /// <summary>
        /// OnInit loads this from the status bag and falls back to the live block when that is
        /// empty; the window receives it during OnInit.
        /// </summary>
        public string LOGON_LANG
        {
            get
            {
                return _LOGON_LANG;
            }
            set
            {
                _LOGON_LANG = value;
            }
        }
        public string ATVT_CODE
        {
            get
            {
                return _ATVT_CODE;
            }
            set
            {
                _ATVT_CODE = value;
            }
        }
        public string DATA_STATUS_CODE
        {
            get
            {
                return _DATA_STATUS_CODE;
            }
            set
            {
                _DATA_STATUS_CODE = value;
            }
        }

        #endregion
    }
}
