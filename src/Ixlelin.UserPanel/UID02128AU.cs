/*
 * Drives one page request for the department entity: OnInit loads the view from the HttpContext
 * and copies its database name, event arguments and status onto the base action. Process opens a
 * writable StreamContext, shares it with the model, then runs base.Process, and the handlers
 * commit through that same Trans. Each handler passes the view's Entity to one model call and
 * replaces the view's entity, status and stage only on success. It always copies the returned
 * Exceptions to the view. Render pulls values back out of the view before writing HTML.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;

#endregion

namespace Ixlelin.UserPanel
{
	public class UID02128AUI : BaseAction
	{
        #region Private member variables

        /// <summary>
        /// Tag passed to every ZZTrace call in this class, so all log lines from here share one
        /// name.
        /// </summary>
        private const string ZFILE_NAME = "UID02128AC";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// One instance shared by all handlers; OnRetrieve and OnUserDef set fields on it, and
        /// OnDelete's call to OnRetrieve("NEXT") overwrites UDEF_CODE.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();
        private UID02128AM _UID02128AM = new UID02128AM();

        private WebLookup objWebLookup = new WebLookup();
        private WebOption objWebOption = new WebOption();
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();

		private ZZCaptions _Captions = new ZZCaptions();

        /// <summary>
        /// The view is both the source of the entity, lookup options and panel state and the place
        /// where results and exceptions are written back.
        /// </summary>
        private UID02128AV _UID02128AV = new UID02128AV();

        #endregion

        #region Constructor

        public UID02128AUI()
		{

		}

        #endregion

        #region Business methods

        /// <summary>
        /// 資料查詢
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            // Set before branching so the model's Retrieves sees which mode was asked for.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            UID02128AE loEntity = _UID02128AV.Entity;

            if (cDefined_Code == "LOOKUP")
            {
                if (_UID02128AV.ZZWebOption != "")
                {
                    // A specific column was chosen, so it is sent as the lookup column, and the
                    // lookup text and column are saved in ZZPanels under "UID02128A" for the
                    // ACTIVETAB branch to restore.
                    if (_UID02128AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02128AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02128AV.ZZWebOption;

                        _UID02128AV.ZZPanels["UID02128A", "lookup"] = _UID02128AV.ZZLookup;
                        _UID02128AV.ZZPanels["UID02128A", "column"] = _UID02128AV.ZZWebOption;
                    }
                    else
                    {
                        // Builds a list with a leading separator:
                        // ";ZNDEPTBM.DEPT_CODE;ZNDEPTBM.DEPT_NAME01;ZNDEPTBM.DEPT_DIR;ZNDEPTBM.DEPT_TEL;ZNDEPTBM.DEPT_RMKS".
                        // The panel stores the marker "ZZLOOKUP_ANY_COLUMN" rather than this list,
                        // so a restored option comes back into this branch.
                        string lcLookupColumnName = "";
                        lcLookupColumnName += ";ZNDEPTBM.DEPT_CODE";
                        lcLookupColumnName += ";ZNDEPTBM.DEPT_NAME01";
                        lcLookupColumnName += ";ZNDEPTBM.DEPT_DIR";
                        lcLookupColumnName += ";ZNDEPTBM.DEPT_TEL";
                        lcLookupColumnName += ";ZNDEPTBM.DEPT_RMKS";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02128AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = lcLookupColumnName;

                        _UID02128AV.ZZPanels["UID02128A", "lookup"] = _UID02128AV.ZZLookup;
                        _UID02128AV.ZZPanels["UID02128A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    // With no option chosen, the search defaults to DEPT_CODE. The saved column is
                    // the empty option, so after ACTIVETAB restores it, the next LOOKUP lands here
                    // again.
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02128AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "DEPT_CODE";

                    _UID02128AV.ZZPanels["UID02128A", "lookup"] = _UID02128AV.ZZLookup;
                    _UID02128AV.ZZPanels["UID02128A", "column"] = _UID02128AV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // ZZEventOpts is split on '|' into pairs split on '=', with Base64 decoding
                // enabled. Only DEPT_CODE is taken, and it becomes the key on the entity that
                // Retrieves looks up.
                Spliter lpSpliter = new Spliter(_UID02128AV.ZZEventOpts);
                lpSpliter.Separator = '|';
                lpSpliter.Separatorb = '=';
                lpSpliter.DecodeBase64 = true;
                lpSpliter.Split();

                loEntity.DEPT_CODE = lpSpliter["DEPT_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup text and column saved by the LOOKUP branch, together with
                // the stage, view status and department code kept under the same "UID02128A" panel
                // key.
                _UID02128AV.ZZLookup = _UID02128AV.ZZPanels["UID02128A", "lookup"];
                _UID02128AV.ZZWebOption = _UID02128AV.ZZPanels["UID02128A", "column"];
                _UID02128AV.ZZEventStage = _UID02128AV.ZZPanels["UID02128A", "stage"];
                _UID02128AV.ZZWebCellsPanel.VIEW_STATUS = _UID02128AV.ZZPanels.getVContexts("UID02128A", "view_status");
                loEntity.DEPT_CODE = _UID02128AV.ZZPanels["UID02128A", "XDEPT_CODE"];
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // Any other code, such as "NEXT" from OnDelete, skips the branches above and reaches
            // Retrieves with the entity unchanged.
            UID02128AE loResults = _UID02128AM.Retrieves(_XEventArgs, loEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + loResults.DATA_STATUS_CODE);

            // These trace lines only log the status, each exception and the count; they change no
            // state.
            foreach (LogisticException loEx in loResults.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + loEx.Name + " - " + loEx.Logistic + " - " + loEx.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + loResults.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, loResults.DEPT_CODE);

            // In either mode the view takes the result, status and stage only when the model
            // marked it "Verified"; otherwise the view keeps its previous entity.
            if (cDefined_Code == "LOOKUP")
            {
                if (loResults.DATA_STATUS_CODE == "Verified")
                {
                    _UID02128AV.Entity = loResults;
                    _UID02128AV.ZZVIEW_STATUS_CODE = _UID02128AV.ZZEventStatus;
                    _UID02128AV.ZZVIEW_STAGEU_CODE = _UID02128AV.ZZEventStage;
                }
            }
            else
            {
                if (loResults.DATA_STATUS_CODE == "Verified")
                {
                    _UID02128AV.Entity = loResults;
                    _UID02128AV.ZZVIEW_STATUS_CODE = _UID02128AV.ZZEventStatus;
                    _UID02128AV.ZZVIEW_STAGEU_CODE = _UID02128AV.ZZEventStage;
                }
            }

            // Copied whether or not the retrieval was verified, so the view shows exactly the
            // messages from this call.
            _UID02128AV.Exceptions = loResults.Exceptions;
        }

        /// <summary>
        /// 存檔前事件
        /// </summary>
        public override void OnDefault()
        {
            UID02128AE loEntity = _UID02128AV.Entity;
            // The commit happens before the view is updated, and only when Default returned no
            // exceptions. On failure the view's entity is not replaced.
            UID02128AE loResults = _UID02128AM.Default(loEntity);

            if (loResults.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02128AV.Entity = loResults;
                _UID02128AV.ZZVIEW_STATUS_CODE = _UID02128AV.ZZEventStatus;
                _UID02128AV.ZZVIEW_STAGEU_CODE = _UID02128AV.ZZEventStage;
            }

            _UID02128AV.Exceptions = loResults.Exceptions;
        }

        /// <summary>
        /// 資料存檔
        /// </summary>
        public override void OnUpdate()
        {
            UID02128AE loEntity = _UID02128AV.Entity;
            // Same pattern as OnDefault: commit and take the result only when Update reports no
            // exceptions, after logging the status and each exception.
            UID02128AE loResults = _UID02128AM.Update(loEntity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + loResults.DATA_STATUS_CODE);

            foreach (LogisticException loEx in loResults.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + loEx.Name + " - " + loEx.Logistic + " - " + loEx.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + loResults.Exceptions.Count);

            if (loResults.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02128AV.Entity = loResults;
                _UID02128AV.ZZVIEW_STATUS_CODE = _UID02128AV.ZZEventStatus;
                _UID02128AV.ZZVIEW_STAGEU_CODE = _UID02128AV.ZZEventStage;
            }

            _UID02128AV.Exceptions = loResults.Exceptions;
        }

        /// <summary>
        /// 新增資料
        /// </summary>
        public override void OnAddNew()
        {
            UID02128AE loEntity = _UID02128AV.Entity;
            // Commits and accepts the model's result only when AddNew returns no exceptions.
            UID02128AE loResults = _UID02128AM.AddNew(loEntity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + loResults.DATA_STATUS_CODE);

            foreach (LogisticException loEx in loResults.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + loEx.Name + " - " + loEx.Logistic + " - " + loEx.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + loResults.Exceptions.Count);

            if (loResults.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02128AV.Entity = loResults;
                _UID02128AV.ZZVIEW_STATUS_CODE = _UID02128AV.ZZEventStatus;
                _UID02128AV.ZZVIEW_STAGEU_CODE = _UID02128AV.ZZEventStage;
            }

            _UID02128AV.Exceptions = loResults.Exceptions;
        }

        /// <summary>
        /// 資料刪除
        /// </summary>
        public override void OnDelete()
        {
            UID02128AE loEntity = _UID02128AV.Entity;
            // After a successful delete is committed, OnRetrieve("NEXT") loads another record into
            // the view. The last line then overwrites the view's exceptions with the delete's own
            // empty list, discarding any the retrieval set.
            UID02128AE loResults = _UID02128AM.Delete(loEntity);

            if (loResults.Exceptions.Count == 0)
            {
                Trans.Commit();

                OnRetrieve("NEXT");
                _UID02128AV.ZZVIEW_STATUS_CODE = _UID02128AV.ZZEventStatus;
                _UID02128AV.ZZVIEW_STAGEU_CODE = _UID02128AV.ZZEventStage;
            }

            _UID02128AV.Exceptions = loResults.Exceptions;
        }

        /// <summary>
        /// 自定義事件
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            // Fills the shared event arguments with the action, defined code, current view status
            // and the sender "UID02128A" before calling the model. Unlike the other handlers, this
            // method does not call Trans.Commit.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02128AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02128A";

            UID02128AE loEntity = _UID02128AV.Entity;
            UID02128AE loResults = _UID02128AM.UserDefine(_XEventArgs, loEntity);
            
            if (loResults.Exceptions.Count == 0)
            {
                _UID02128AV.Entity = loResults;
                _UID02128AV.ZZVIEW_STATUS_CODE = _UID02128AV.ZZEventStatus;
                _UID02128AV.ZZVIEW_STAGEU_CODE = _UID02128AV.ZZEventStage;

                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }

            _UID02128AV.Exceptions = loResults.Exceptions;
        }

        public override void Process()
        {
            try
            {
                // A new writable StreamContext is made on each call. The model must receive Trans
                // and ZZLiveBlock before Initialize, and the handlers run by base.Process use the
                // same Trans.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02128AM.Trans = Trans;
                _UID02128AM.ZZLiveBlock = _UID02128AV.ZZLiveBlock;
                _UID02128AM.Initialize();

                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException oLe)
            {
                // A LogisticException goes to the view as-is and the transaction is rolled back. A
                // failure during rollback is logged, not rethrown.
                _UID02128AV.Exceptions.Add(oLe);

                ZZTrace.Error(ZFILE_NAME, oLe);

                try
                {
                    Trans.RollBack();
                }
                catch (Exception ex)
                {
                    ZZTrace.Error(ZFILE_NAME, ex);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped as a LogisticException carrying its message, so
                // the view gets one uniform list; a rollback failure here is silently ignored.
                _UID02128AV.Exceptions.Add(new LogisticException("UID02128A", ex.Message, ""));

                ZZTrace.Error(ZFILE_NAME, ex);

                try
                {
                    Trans.RollBack();
                }
                catch (Exception) { }
            }
            finally
            {
                // Runs on every path, so the context opened above is closed whether the handlers
                // succeeded, failed or rolled back.
                Trans.Close();

                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        public override void OnInit(HttpContext objHttpContext)
        {
            // Must run first, because the database name, event arguments, status and logon id
            // copied next are all read from the view after it has initialised.
            _UID02128AV.OnInit(objHttpContext);

            this.DbName = _UID02128AV.DbName;
            this.ZZEventArgs = _UID02128AV.ZZEventArgs;
            this.ZZVIEW_STATUS_CODE = _UID02128AV.ZZVIEW_STATUS_CODE;
                       
            _UID02128AM.ZZLOGON_ID = _UID02128AV.ZZLOGON_ID;

            // Called last, once the base action and model have their settings.
            _UID02128AV.setValue();
        }

        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue runs before Render so the view writes its current values.
            _UID02128AV.getValue();
            _UID02128AV.Render(objTextWriter);
        }

        #endregion
    }
}
