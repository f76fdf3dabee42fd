/*
 * Builds INSERT or UPDATE statements from column and value pairs and runs them through the
 * spRunQuery stored procedure. It also reads director signing-date rows for the record id in the
 * current request's query string, and decides whether a form number applies to both years. The
 * statement builder fills the objMain and hst fields again on each call, so nothing carries over
 * between saves. FieldValue supplies the columns and values for saveRecord, and the FillDirector
 * classes receive the query rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

public class clsSYeXBace
{
    public clsSYeXBace()
    {
    }

    #region Previously In BS_BS121505
    clsDBOperation objMain;
    System.Collections.Hashtable hst;

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQL literal, for example O'Neil
    /// becomes O''Neil. A null input returns null.
    /// </summary>
    private static string EscapeSqlValue(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    public void saveRecord(string uCompID, string nClientId, string sFinYear, string nIsConsolidate, string uInsertId, string Recordid, string tableName, List<FieldValue> lstFieldValue)
    {
        objMain = new clsDBOperation();
        hst = new System.Collections.Hashtable();

        string sSqlQuery = "";

        // An empty Recordid means a new row. Any other value updates an existing row.
        if (Recordid == "")
        {
            string FieldName = "uCompID,nClientID,sFinYear,nIsconsolidate,uInsertBy";
            string FieldValue = "'" + EscapeSqlValue(uCompID) + "','" + EscapeSqlValue(nClientId) + "','" + EscapeSqlValue(sFinYear) + "','" + EscapeSqlValue(nIsConsolidate) + "','" + EscapeSqlValue(uInsertId) + "'";

            foreach (FieldValue lst in lstFieldValue)
            {
                FieldName = FieldName + "," + lst.FieldName;
                // An empty value is written as SQL null and any other value as a quoted, escaped
                // literal. Field names are appended exactly as given.
                FieldValue = FieldValue + "," + (lst.Value == "" ? "null" : "'" + EscapeSqlValue(lst.Value.ToString()) + "'");
            }
            // For example, the pairs (A,"1") and (B,"") give INSERT INTO [t]
            // (uCompID,nClientID,sFinYear,nIsconsolidate,uInsertBy,A,B) VALUES
            // ('…','…','…','…','…','1',null).
            sSqlQuery = " INSERT INTO [" + tableName + "] (" + FieldName + ") VALUES ( " + FieldValue + ") ";
        }
        else
        {
            // The update is limited to the row whose id, client and financial year all match.
            string strWhere = "nId = '" + EscapeSqlValue(Recordid) + "' AND nClientId = '" + EscapeSqlValue(nClientId) + "' And sFinYear = '" + EscapeSqlValue(sFinYear) + "'";
            string setFieldValue = "";
            foreach (FieldValue lst in lstFieldValue)
            {
                setFieldValue = setFieldValue + lst.FieldName + "=" + (lst.Value == "" ? "null" : "'" + EscapeSqlValue(lst.Value) + "'") + ",";
            }
            // The trailing comma is removed here. An empty field list leaves sSqlQuery empty, so
            // nothing is executed.
            if (setFieldValue.Length > 0)
            {
                setFieldValue = setFieldValue.Substring(0, setFieldValue.Length - 1);
                sSqlQuery = "UPDATE [" + tableName + "] SET " + setFieldValue + " WHERE " + strWhere;
            }
        }

        if (sSqlQuery.Length > 0)
        {
            // hst is created fresh on each call, so the single "Query" key never collides with a
            // key from an earlier call.
            hst.Add("Query", sSqlQuery);
            objMain.ExecuteNonQuery("spRunQuery", System.Data.CommandType.StoredProcedure, hst);
        }

    }

    #endregion

    #region GET SY400300
    public IEnumerable<FillDirectorSY400300> GetSYDirector400300()
    {
        DbLayer.DataClasses1DataContext dbContext = new DbLayer.DataClasses1DataContext();
        // ExecuteQuery sends {0} as a SQL parameter filled from the RecordId query string value.
        // In SQL Server, ISNULL with '' turns a missing date into 1900-01-01, which fits the
        // non-nullable DateTime property.
        string strSql = "SELECT uCompID,nClientId,sFinYear,nIsConsolidate,uInsertBy,dInsertDate,nMasterId,ISNULL(DateOfSigningOfBalanceSheetByDirector,'') AS DateOfSigningOfBalanceSheetByDirector FROM tblSY400301 where nId={0}";
        IEnumerable<FillDirectorSY400300> Result = dbContext.ExecuteQuery<FillDirectorSY400300>(strSql, HttpContext.Current.Request.QueryString["RecordId"]);
        return Result;
    }
    public IEnumerable<FillDirectorSY400300> GetSYnewDirector400300()
    {
        DbLayer.DataClasses1DataContext dbContext = new DbLayer.DataClasses1DataContext();
        // This query uses the same mapping class as the one above but fills only
        // DateOfSigningOfFinancialStatementsByDirector. The other date property keeps its default
        // value.
        string strSql = "SELECT uCompID,nClientId,sFinYear,nIsConsolidate,uInsertBy,dInsertDate,nMasterId,ISNULL(DateOfSigningOfFinancialStatementsByDirector ,'') AS DateOfSigningOfFinancialStatementsByDirector FROM tblSYnew400301 where nId={0}";
        IEnumerable<FillDirectorSY400300> Result = dbContext.ExecuteQuery<FillDirectorSY400300>(strSql, HttpContext.Current.Request.QueryString["RecordId"]);
        return Result;
    }
    #endregion

    #region GET SY400400
    public IEnumerable<FillDirectorSY400400> GetSYDirector400400()
    {
        DbLayer.DataClasses1DataContext dbContext = new DbLayer.DataClasses1DataContext();
        // The query reads the board report signing date from tblSY400403. A missing date becomes
        // 1900-01-01 through ISNULL.
        string strSql = "SELECT uCompID,nClientId,sFinYear,nIsConsolidate,uInsertBy,dInsertDate,nMasterId,ISNULL(DateOfSigningBoardReport,'') AS DateOfSigningBoardReport FROM tblSY400403 where nId={0}";
        IEnumerable<FillDirectorSY400400> Result = dbContext.ExecuteQuery<FillDirectorSY400400>(strSql, HttpContext.Current.Request.QueryString["RecordId"]);
        return Result;
    }
    public IEnumerable<FillDirectorSY400400> GetSYNewDirector400400()
    {
        DbLayer.DataClasses1DataContext dbContext = new DbLayer.DataClasses1DataContext();
        // The pattern is the same as the method above but reads from tblSYNew400417.
        string strSql = "SELECT uCompID,nClientId,sFinYear,nIsConsolidate,uInsertBy,dInsertDate,nMasterId,ISNULL(DateOfSigningBoardReport,'') AS DateOfSigningBoardReport FROM tblSYNew400417 where nId={0}";
        IEnumerable<FillDirectorSY400400> Result = dbContext.ExecuteQuery<FillDirectorSY400400>(strSql, HttpContext.Current.Request.QueryString["RecordId"]);
        return Result;
    }
    #endregion



    /// <summary>
    /// This is a substring test on the listed codes, so "400300" returns false. An empty string is
    /// contained in any string and also returns false, while a null argument makes Contains throw.
    /// </summary>
    public bool BothYearApply(string sFormNumberID)
    {
        if ("202300,202400,202500,202600,202800,300700,400200,400300,400400,400500,301000".Contains(sFormNumberID))
        {
            return false;
        }
        return true;
    }
}

/// <summary>
/// Holds one column name and value pair for saveRecord. An empty Value is stored as SQL null.
/// </summary>
public class FieldValue
{
    public string FieldName { get; set; }
    public string Value { get; set; }
}

public class TagDetail
{
    public string TagId { get; set; }
    public string ControlID { get; set; }
    public string PControlID { get; set; }
    public string DisplayName { get; set; }
    public string TagName { get; set; }
    public string FieldName { get; set; }
    public string DefaultValue { get; set; }
    public string ElementType { get; set; }
    public string DataType { get; set; }
    public string ApplyYear { get; set; }
    public string ListId { get; set; }
    public string RequiredField { get; set; }
    public string ToolTip { get; set; }
    public string IsCalculationField { get; set; }
    public string cYearFormula { get; set; }
    public string pYearFormula { get; set; }
    public string cYearDatabaseFormula { get; set; }
    public string pYearDatabaseFormula { get; set; }
    public string IsReadOnly { get; set; }
}
/// <summary>
/// Both 400300 readers use this class. Each query fills only one of the two signing-date
/// properties.
/// </summary>
public class FillDirectorSY400300
{
    public Guid uCompID { get; set; }
    public Int32 nClientId { get; set; }
    public String sFinYear { get; set; }
    public Int32 nIsConsolidate { get; set; }
    public Int32 uInsertBy { get; set; }
    public DateTime dInsertDate { get; set; }
    public Int32 nMasterId { get; set; }
    public DateTime DateOfSigningOfBalanceSheetByDirector { get; set; }
    public DateTime DateOfSigningOfFinancialStatementsByDirector { get; set; }
}
public class FillDirectorSY400400
{
    public Guid uCompID { get; set; }
    public Int32 nClientId { get; set; }
    public String sFinYear { get; set; }
    public Int32 nIsConsolidate { get; set; }
    public Int32 uInsertBy { get; set; }
    public DateTime dInsertDate { get; set; }
    public Int32 nMasterId { get; set; }
    public DateTime DateOfSigningBoardReport { get; set; }
}
