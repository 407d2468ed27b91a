/*
 * Business logic for department master records held in the ZNDEPTBM table, serving the screen code
 * UID02128A: validation, defaulting, list search, one-record navigation, insert, update and
 * delete. Initialize must run before the other methods, because it hands the inherited
 * transaction, live block and logon ID to the helper objects and loads data access rights for
 * ZNDEPTBM. Every public operation except Verify, Default and UserDefine first checks the document
 * right for UID02128A with a matching action. On failure it adds a LogisticException to the entity
 * and returns the entity at once. Problems found here are reported only as entries in the entity's
 * Exceptions list, which callers must inspect. Retrieves, AddNew and Update copy the audit and
 * security columns back onto the entity and set DATA_STATUS_CODE to "Verified" on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel {
/// <summary>
/// 事業部主檔 UID02128AM
/// </summary>
public class UID02128AM : BLogic {
	/// <summary>
	/// Tag used on every ZZTrace.Debug call in this class.
	/// </summary>
	private const string ZFILE_NAME = "UID02128AM";
	private const string IXLELIN_EDITION = "MIN";
	/// <summary>
	/// objRetrieveEntity and objCondition are shared fields, reassigned by Retrieves, Update and
	/// Delete, so they only hold the query built by the most recent call.
	/// </summary>
	private CriteriaRetrieve objRetrieveEntity;
	private List<EntityObject> objEntityContainer;
	private Condition objCondition;
	private ZZDefault objDefault = new ZZDefault();
	private ZZDataPermission _DataPermission = new ZZDataPermission();
	private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
	private ZZSetting _Setting = new ZZSetting();
	private XConvert _Convert = new XConvert();
	/// <summary>
	/// Tags the defaults helper with the screen code before any Default call uses it.
	/// </summary>
	public UID02128AM() {
		objDefault.UID_CODE = "UID02128A";
	}
	public void Initialize() {
		objDefault.ZZLiveBlock = ZZLiveBlock;
		objDefault.Trans = Trans;
		objDefault.ZZLOGON_ID = ZZLOGON_ID;
		_Convert.ZZLiveBlock = ZZLiveBlock;
		_Convert.Trans = Trans;
		_DataPermission.ZZLiveBlock = ZZLiveBlock;
		_DataPermission.Trans = Trans;
		_DataPermission.TABLE_NAME = "ZNDEPTBM";
		_DataPermission.ZZLOGON_ID = ZZLOGON_ID;
		// Runs only after the table name, transaction and logon ID above are assigned, since those
		// are the inputs it is given.
		_DataPermission.DataAccessRight();
		_DocsPermission.ZZLiveBlock = ZZLiveBlock;
		_DocsPermission.Trans = Trans;
		_Setting.ZZLOGON_ID = ZZLOGON_ID;
		_Setting.Trans = Trans;
	}
	public UID02128AE Verify(UID02128AE _Entity) {
		// Trimming before the empty check means a code of only spaces counts as missing; the
		// trimmed code is also what AddNew and Update later store or match on.
		_Entity.DEPT_CODE = _Entity.DEPT_CODE.Trim();
		if (Util.IsNullOrEmpty(_Entity.DEPT_CODE)) {
			_Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataMiss", ""));
		}
		// Both checks always run, so a missing code and a missing name are reported together.
		if (Util.IsNullOrEmpty(_Entity.DEPT_NAME01)) {
			_Entity.Exceptions.Add(new LogisticException("DEPT_NAME01", "DataMiss", ""));
		}
		return _Entity;
	}
	/// <summary>
	/// Returns a new list, but it holds the same entity objects, each changed in place by Verify.
	/// </summary>
	public List<UID02128AE> Verify(List<UID02128AE> _Entitys) {
		List<UID02128AE> _entitys = new List<UID02128AE>();
		foreach (var _Entity in _Entitys) {
			_entitys.Add(Verify(_Entity));
		}
		return _entitys;
	}
	public UID02128AE Default(UID02128AE _Entity) {
		// Each field's current value is passed to getDefault under its column name, and the result
		// replaces the field.
		_Entity.DEPT_CODE = objDefault.getDefault("DEPT_CODE", _Entity.DEPT_CODE);
		_Entity.DEPT_NAME01 = objDefault.getDefault("DEPT_NAME01", _Entity.DEPT_NAME01);
		_Entity.DEPT_DIR = objDefault.getDefault("DEPT_DIR", _Entity.DEPT_DIR);
		_Entity.DEPT_TEL = objDefault.getDefault("DEPT_TEL", _Entity.DEPT_TEL);
		_Entity.DEPT_RMKS = objDefault.getDefault("DEPT_RMKS", _Entity.DEPT_RMKS);
		return _Entity;
	}
	public List<UID02128AE> Default(List<UID02128AE> _Entitys) {
		List<UID02128AE> _entitys = new List<UID02128AE>();
		foreach (var _Entity in _Entitys) {
			_entitys.Add(Default(_Entity));
		}
		return _entitys;
	}
	#region Search
	public UID02128AE Search(XEventArgs objEventArgs, UID02128AE _Entity) {
		if (!_DocsPermission.AccessRight("UID02128A", ZZLOGON_ID, "ACCESS")) {
			_Entity.Exceptions.Add(new LogisticException("UID02128A", "NotAccessRight", ""));
			return _Entity;
		}
		ZZSQLStatement _SQLStatement = new ZZSQLStatement();
		_SQLStatement.Trans = Trans;
		_SQLStatement.UID_CODE = "UID02128A";
		_SQLStatement.ZZLiveBlock = ZZLiveBlock;
		// One row beyond the requested Top; for example, Top 50 gives a limit of 51, and the same
		// value caps QueryRows below.
		_SQLStatement.Restrict = (objEventArgs.Top + 1);
		_SQLStatement.Process("QID02128A");
		ZZQLite _ZZQLite = _SQLStatement.oZZQLite;
		// Three optional filter pairs, T1/V1 to T3/V3, from the event data, each added as a where
		// clause.
		_ZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
		_ZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
		_ZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
		// Make builds SQLStatement, so it has to follow all AddXWhereClause calls.
		_ZZQLite.Make();
		QueryRows _QueryRow = new QueryRows(Trans);
		_QueryRow.CommandText = _ZZQLite.SQLStatement;
		_QueryRow.Top = _SQLStatement.Restrict;
		_QueryRow.Open();
		Wxf _Wxf = new Wxf();
		_Wxf.XDeclareStart();
		// Output columns are declared in attribute-mapping order, the same order used to read row
		// values by index below.
		foreach (AttributeMapping oAttribute in _ZZQLite.AttributeMappings) {
			_Wxf.XDeclare(oAttribute);
		}
		_Wxf.XDeclareFinal();
		ZZCOLUMN _ZZCOLUMN = new ZZCOLUMN();
		_ZZCOLUMN.Trans = Trans;
		string pk_data;
		object _obj;
		int lc;
		// The loop's step part stores the key string on the row just filled, commits it with
		// Update, then advances the reader.
		for (; !_QueryRow.EOF; _Wxf.PK_DATA = pk_data, _Wxf.Update(), _QueryRow.MoveNext()) {
			pk_data = "";
			_Wxf.AddNew();
			lc = 0;
			foreach (var oAttribute in _ZZQLite.AttributeMappings) {
				// The column index lc follows the mapping order, so query columns and mappings
				// must stay aligned.
				_obj = _QueryRow[lc];
				_Wxf[oAttribute.Name] = _obj;
				// Loads column metadata so PK_COLUMN_BIT tells whether this column is part of the
				// primary key.
				_ZZCOLUMN.getDefault(oAttribute.TableName, oAttribute.ColumnName);
				if (_ZZCOLUMN.PK_COLUMN_BIT) {
					if (pk_data != "") { pk_data += "|"; }
					// Each key part is Base64 of "COLUMN=value", joined with "|". A single key
					// DEPT_CODE with value A01 gives just the Base64 of "DEPT_CODE=A01".
					pk_data += ZZGeneral.Base64Encoder(oAttribute.ColumnName + "=" + _obj) ;
				}
				lc++;
			}
		}
		_QueryRow.Close();
		_Entity.Wxf = _Wxf;
		return _Entity;
	}
	#endregion
	#region Retrieves
	/// <summary>
	/// UDEF_CODE chooses the filter and sort order; only the first returned row is copied onto the
	/// entity.
	/// </summary>
	public UID02128AE Retrieves(XEventArgs objEventArgs, UID02128AE _Entity) {
		if (!_DocsPermission.AccessRight("UID02128A", ZZLOGON_ID, "ACCESS")) {
			_Entity.Exceptions.Add(new LogisticException("UID02128A", "NotAccessRight", ""));
			return _Entity;
		}
		List<UID02128AE> _Entitys = new List<UID02128AE>();
		CriteriaRetrieve _RetrieveEntity = new CriteriaRetrieve(typeof(ZNDEPTBMEntity));
		_RetrieveEntity.Top = objEventArgs.Top;
		objCondition = _RetrieveEntity.NewCondition();
		// The setting defaults to "YES", and every comparison and sort direction below flips when
		// it is false.
		bool ZZOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
		switch (objEventArgs.UDEF_CODE) {
			case "FIRST":
				_RetrieveEntity.OrderBy("DEPT_CODE", ZZOrderByAsc);
				break;
			case "LAST":
				// Reversing the order makes the last record in normal order come back first.
				_RetrieveEntity.OrderBy("DEPT_CODE", !ZZOrderByAsc);
				break;
			case "NEXT":
				// P_DATA, when non-empty, replaces DEPT_CODE as the starting point. Ascending from
				// A05 queries DEPT_CODE > A05 sorted ascending, so the first row is the next
				// record.
				if (_Entity.P_DATA == "") {
					if (ZZOrderByAsc) { objCondition.GreaterThan("DEPT_CODE", _Entity.DEPT_CODE); } else { objCondition.LessThan("DEPT_CODE", _Entity.DEPT_CODE); }
				} else {
					if (ZZOrderByAsc) { objCondition.GreaterThan("DEPT_CODE", _Entity.P_DATA); } else { objCondition.LessThan("DEPT_CODE", _Entity.P_DATA); }
				}
				_RetrieveEntity.OrderBy("DEPT_CODE", ZZOrderByAsc);
				break;
			case "PREV":
				// The comparison and the sort are both reversed. Ascending from A05 queries
				// DEPT_CODE < A05 sorted descending, so the first row is the nearest lower code.
				if (ZZOrderByAsc) { objCondition.LessThan("DEPT_CODE", _Entity.DEPT_CODE); } else { objCondition.GreaterThan("DEPT_CODE", _Entity.DEPT_CODE); }
				_RetrieveEntity.OrderBy("DEPT_CODE",!ZZOrderByAsc );
				break;
			case "CANCEL":
				_RetrieveEntity.OrderBy("DEPT_CODE",ZZOrderByAsc );
				break;
			case "LOOKUP":
				ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
				ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
				string ZZ_LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
				string ZZ_LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
				// After the appended ";", "DEPT_CODE;DEPT_NAME01" splits into three entries, the
				// last one empty, and every entry is passed to Expression below.
				ZZ_LOOKUP_COLUMN_NAME += ";";
				string[] ZZ_LOOKUP_COLUMNS = ZZ_LOOKUP_COLUMN_NAME.Split(';');
				for (int lc = 0; lc < ZZ_LOOKUP_COLUMNS.Length; lc++) {
					string ZZ_CURRENT_COLUMN = ZZ_LOOKUP_COLUMNS[lc]; 
					// Data.Count includes the LOOKUP_* keys themselves. With more than one entry,
					// each column goes into its own nested condition; otherwise expressions go
					// straight onto the root condition.
					if (objEventArgs.Data.Count > 1) {
						Condition _Condition = objCondition.NewCondition();
						_Condition.Expression(ZZ_CURRENT_COLUMN, ZZ_LOOKUP_DATA);
					} else {
						objCondition.Expression(ZZ_CURRENT_COLUMN, ZZ_LOOKUP_DATA);
					}
				}
				_RetrieveEntity.OrderBy("DEPT_CODE",ZZOrderByAsc );
				break;			
			case "ACTIVETAB":
				// An empty code adds no filter, so the first record in sort order is returned.
				if (_Entity.DEPT_CODE != "") { objCondition.Equals("DEPT_CODE", _Entity.DEPT_CODE); }
				_RetrieveEntity.OrderBy("DEPT_CODE",ZZOrderByAsc );
				break;
		default:
				if (_Entity.DEPT_CODE != "") { objCondition.Equals("DEPT_CODE", _Entity.DEPT_CODE); }
				_RetrieveEntity.OrderBy("DEPT_CODE",ZZOrderByAsc );
				break;
		}
		// Data-permission restrictions are added after the navigation filters and before the query
		// runs, so records the logon may not see are never returned.
		_DataPermission.AccessCondition(objCondition);
		List<ZNDEPTBMEntity> _Result = Trans.RetrieveEntitys<ZNDEPTBMEntity>(_RetrieveEntity);
		ZZTrace.Debug(ZFILE_NAME, "...123456...[" + _Result.Count);
		// With no rows, NEXT gives DataEOF, PREV gives DataBOF, and FIRST or LAST give DataBlank,
		// each returning early. LOOKUP and ACTIVETAB leave the entity as it is, and CANCEL only
		// marks it Verified.
		if (_Result.Count == 0 && objEventArgs.UDEF_CODE == "NEXT") { _Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataEOF", "DataEOF")); return _Entity; }
		else if (_Result.Count == 0 && objEventArgs.UDEF_CODE == "PREV") { _Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataBOF", "DataBOF")); return _Entity; }
		else if (_Result.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST")) { _Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataBlank", "DataBlank")); return _Entity; }
		else if (_Result.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP") {/*skip, 沒有結果集*/ }
		else if (_Result.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB") {/*skip, 沒有結果集*/}
		else if (_Result.Count == 0) { if (objEventArgs.UDEF_CODE == "CANCEL") { _Entity.DATA_STATUS_CODE = "Verified"; } }
		else {
			// Because of the ordering and conditions above, the first row is the target record.
			ZNDEPTBMEntity oZNDEPTBM = _Result[0];
			ZZTrace.IXLELIN_DEBUG_LOG = true;
			_Entity.DEPT_CODE = oZNDEPTBM.DEPT_CODE;
			_Entity.DEPT_NAME01 = oZNDEPTBM.DEPT_NAME01;
			_Entity.DEPT_DIR = oZNDEPTBM.DEPT_DIR;
			_Entity.DEPT_TEL = oZNDEPTBM.DEPT_TEL;
			_Entity.DEPT_RMKS = oZNDEPTBM.DEPT_RMKS;
			// Dates become strings through XConvert; the other audit and security columns are
			// copied as they are.
			_Entity.UZADD_DATE =_Convert.ToDateTimeString(oZNDEPTBM.ZADD_DATE);
			_Entity.UZADD_USER = oZNDEPTBM.ZADD_USER;
			_Entity.UZCHG_DATE =_Convert.ToDateTimeString(oZNDEPTBM.ZCHG_DATE);
			_Entity.UZCHG_USER = oZNDEPTBM.ZCHG_USER;
			_Entity.USECURITY_CODE1 = oZNDEPTBM.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = oZNDEPTBM.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = oZNDEPTBM.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = oZNDEPTBM.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = oZNDEPTBM.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = oZNDEPTBM.ZSECURITY_CODE6;
			_Entity.DATA_STATUS_CODE = "Verified";
		}
		return _Entity;
	}//function
	#endregion
	#region AddNew
	public UID02128AE AddNew(UID02128AE _Entity) {
		if (!_DocsPermission.AccessRight("UID02128A", ZZLOGON_ID, "ADDNEW")) {
			_Entity.Exceptions.Add(new LogisticException("UID02128A", "NotAddnewRight", ""));
			return _Entity;
		}
		_Entity.ATVT_CODE = "ADDNEW";
		// Verify trims the code, so the duplicate check and the saved key both use the trimmed
		// value.
		_Entity = this.Verify(_Entity);
		if (_Entity.Exceptions.Count > 0) { return _Entity; }
		ZNDEPTBMEntity ZNDEPTBM = new ZNDEPTBMEntity();
		ZZHDKeyLib oZZHDKeyLib = new ZZHDKeyLib();
		oZZHDKeyLib.Trans = Trans;
		ZNDEPTBM.DEPT_CODE = _Entity.DEPT_CODE;
		// Loads by the key just set; Verified being true means a row already exists, which is
		// reported as DataExist with the code as detail.
		Trans.RetrieveEntity(ZNDEPTBM);
		if (ZNDEPTBM.Verified) { _Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataExist", _Entity.DEPT_CODE)); return _Entity; }
		ZNDEPTBM.ZADD_DATE = DateTime.Now;
		ZNDEPTBM.ZADD_USER = ZZLOGON_ID;
		_DataPermission.TABLE_NAME = "ZNDEPTBM";
		// Rights are reloaded for ZNDEPTBM, so the security columns of the new row come from the
		// current logon's access settings.
		_DataPermission.DataAccessRight();
		ZNDEPTBM.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
		ZNDEPTBM.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
		ZNDEPTBM.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
		ZNDEPTBM.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
		ZNDEPTBM.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
		ZNDEPTBM.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
		ZNDEPTBM.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
		_Entity.UZADD_DATE = _Convert.ToDateTimeString(ZNDEPTBM.ZADD_DATE);
		_Entity.UZADD_USER = ZNDEPTBM.ZADD_USER;
		// ZCHG_DATE and ZCHG_USER are not set on a new row, so these carry whatever the new entity
		// object holds.
		_Entity.UZCHG_DATE = _Convert.ToDateTimeString(ZNDEPTBM.ZCHG_DATE);
		_Entity.UZCHG_USER = ZNDEPTBM.ZCHG_USER;
		_Entity.USECURITY_CODE1 = ZNDEPTBM.ZSECURITY_CODE1;
		_Entity.USECURITY_CODE2 = ZNDEPTBM.ZSECURITY_CODE2;
		_Entity.USECURITY_CODE3 = ZNDEPTBM.ZSECURITY_CODE3;
		_Entity.USECURITY_CODE4 = ZNDEPTBM.ZSECURITY_CODE4;
		_Entity.USECURITY_CODE5 = ZNDEPTBM.ZSECURITY_CODE5;
		_Entity.USECURITY_CODE6 = ZNDEPTBM.ZSECURITY_CODE6;
		ZNDEPTBM.DEPT_CODE = _Entity.DEPT_CODE;
		ZNDEPTBM.DEPT_NAME01 = _Entity.DEPT_NAME01;
		ZNDEPTBM.DEPT_DIR = _Entity.DEPT_DIR;
		ZNDEPTBM.DEPT_TEL = _Entity.DEPT_TEL;
		ZNDEPTBM.DEPT_RMKS = _Entity.DEPT_RMKS;
		// Saves once, after all the audit, security and data fields are set.
		Trans.SaveChanges(ZNDEPTBM);	
		_Entity.DATA_STATUS_CODE = "Verified";
		return _Entity;
	}//function
	#endregion
	#region Update
	public UID02128AE Update(UID02128AE _Entity) {
		if (!_DocsPermission.AccessRight("UID02128A", ZZLOGON_ID, "UPDATE")) {
			_Entity.Exceptions.Add(new LogisticException("UID02128A", "NotUpdateRight", ""));
			return _Entity;
		}
		_Entity.ATVT_CODE = "UPDATE";
		// The error is recorded but execution continues into Verify, which may add more before the
		// early return.
		if (_Entity.DEPT_CODE == "") {
			_Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataMiss", ""));
		}
		_Entity = this.Verify(_Entity);
		if (_Entity.Exceptions.Count > 0) { return _Entity; }
		objRetrieveEntity = new CriteriaRetrieve(typeof(ZNDEPTBMEntity));
		objCondition = objRetrieveEntity.NewCondition();
		objCondition.Equals("DEPT_CODE", _Entity.DEPT_CODE);
		// The update-permission condition narrows the match, so a record outside the logon's
		// rights is reported as DataNotFd.
		_DataPermission.UpdateCondition(objCondition);
		EntityObject EO = Trans.RetrieveEntity(objRetrieveEntity);
		if (EO != null) {
			ZNDEPTBMEntity ZNDEPTBM = (ZNDEPTBMEntity)EO;
			if (ZNDEPTBM.Verified) {
				// Only the change stamp and the editable fields are written; the add stamp and
				// security columns keep their stored values, which are copied back afterwards.
				ZNDEPTBM.ZCHG_DATE = DateTime.Now;
				ZNDEPTBM.ZCHG_USER = ZZLOGON_ID;
				ZNDEPTBM.DEPT_CODE = _Entity.DEPT_CODE;
				ZNDEPTBM.DEPT_NAME01 = _Entity.DEPT_NAME01;
				ZNDEPTBM.DEPT_DIR = _Entity.DEPT_DIR;
				ZNDEPTBM.DEPT_TEL = _Entity.DEPT_TEL;
				ZNDEPTBM.DEPT_RMKS = _Entity.DEPT_RMKS;
				Trans.SaveChanges(ZNDEPTBM);
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(ZNDEPTBM.ZADD_DATE);
				_Entity.UZADD_USER = ZNDEPTBM.ZADD_USER;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(ZNDEPTBM.ZCHG_DATE);
				_Entity.UZCHG_USER = ZNDEPTBM.ZCHG_USER;
				_Entity.USECURITY_CODE1 = ZNDEPTBM.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2 = ZNDEPTBM.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3 = ZNDEPTBM.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4 = ZNDEPTBM.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5 = ZNDEPTBM.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6 = ZNDEPTBM.ZSECURITY_CODE6;
				_Entity.DATA_STATUS_CODE = "Verified";
			} else { _Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataNotFd", "")); }
		} else {
			_Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataNotFd", ""));
		}
		return _Entity;
	}//function
	#endregion
	#region Delete
	public UID02128AE Delete(UID02128AE _Entity) {
		if (!_DocsPermission.AccessRight("UID02128A", ZZLOGON_ID, "DELETE")) {
			_Entity.Exceptions.Add(new LogisticException("UID02128A", "NotDeleteRight", ""));
			return _Entity;
		}
		_Entity.ATVT_CODE = "DELETE";
		// Unlike Update, an empty code returns at once, without calling Verify.
		if (_Entity.DEPT_CODE == "") {
			_Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataMiss", ""));
			return _Entity;
		}
		objRetrieveEntity = new CriteriaRetrieve(typeof(ZNDEPTBMEntity));
		objCondition = objRetrieveEntity.NewCondition();
		objCondition.Equals("DEPT_CODE", _Entity.DEPT_CODE);
		// The delete-permission condition narrows the match, so a record the logon may not delete
		// is reported as DataNotFd.
		_DataPermission.DeleteCondition(objCondition);
		EntityObject EO = Trans.RetrieveEntity(objRetrieveEntity);
		if (EO != null) {
			// Deletion happens only for a retrieved, verified row. On success the entity comes
			// back with no new exceptions and with DATA_STATUS_CODE unchanged.
			if (EO.Verified) { Trans.DeleteEntity(EO); } else { 
				_Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataNotFd", "")); return _Entity; }
		} else {
			_Entity.Exceptions.Add(new LogisticException("DEPT_CODE", "DataNotFd", ""));
		}
		return _Entity;
	}//function
	#endregion
	/// <summary>
	/// Ignores cMethod and returns the entity unchanged.
	/// </summary>
	public UID02128AE UserDefine(XEventArgs cMethod, UID02128AE _Entity) {
		return _Entity;
	}
}//class
}//namespace
