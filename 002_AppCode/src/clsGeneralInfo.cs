/*
 * Builds data and UI helpers around a company's financial-year records. It reads
 * general-information rows through a stored procedure and updates the standalone/consolidated
 * report type with inline SQL. It fills ASP.NET drop-down lists with financial years and report
 * types. It also works out a license status from an online registration record or from registry
 * and company keys, and stores the result in four session values. Methods that take no year read
 * it from the "finYear" session value, which must already be set.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public class clsGeneralInfo
{
    /// <summary>
    /// Parameter table shared by calls on this instance; GetCompanyGeneralInfo clears it first so
    /// parameters from an earlier call are not sent again.
    /// </summary>
    Hashtable hst = new Hashtable();
    clsDBOperation objMain = new clsDBOperation();
	public clsGeneralInfo()
	{
	}

    /// <summary>
    /// Runs the GetRecord action of spRunQuery against tblMCA610000, filtered by company, client,
    /// year and consolidation flag; the result table is named "GeneralInfo" and flag is not read.
    /// </summary>
    public DataSet GetCompanyGeneralInfo(
        string nClientId,
        string sYear,
        string sCompId,
        string nIsConsolidate,
        bool flag
    )
    {
        hst.Clear();
        hst.Add("Action", "GetRecord");
        hst.Add("TableName", "tblMCA610000");
        hst.Add("uCompID", sCompId);
        hst.Add("nClientId", nClientId);
        hst.Add("sFinYear", sYear);
        hst.Add("nIsConsolidate", nIsConsolidate);
        DataSet dsObj = objMain.GetDataSet("spRunQuery", CommandType.StoredProcedure, hst, "GeneralInfo");
        return dsObj;

    }
    /// <summary>
    /// Updates the report-type column only when a row for the company, client and year already
    /// exists; the IF EXISTS guard means a missing row is neither created nor reported.
    /// </summary>
    public void updateGeneralInformationReporttype(Guid CompanyId, string sFinYear, string sIsConsolidated, string sClientId)
    {
        string table = "tblSY400100";
        // The 2010-2011 year is kept in tblMCA610000, the same table GetCompanyGeneralInfo reads;
        // every other year goes to tblSY400100.
        if (sFinYear == "2010-2011")
        {
            table = "tblMCA610000";
        }
        // A value of "0" writes "Standalone" and any other value writes "Consolidated", matching
        // the "0"/"1" values from FillReportTypeDDL; single quotes in the client id and year are
        // doubled before being concatenated.
        objMain.ExecuteNonQuery("IF EXISTS  ( SELECT * FROM " + table + "  WHERE uCompId='" + CompanyId.ToString() + "' And nClientId='" + sClientId.Replace("'", "''") + "' And sFinYear = '" + sFinYear.Replace("'", "''") + "' ) BEGIN  UPDATE " + table + " SET NatureOfReportStandaloneConsolidated = '" + (sIsConsolidated.ToString() == "0" ? "Standalone" : "Consolidated") + "' WHERE uCompId='" + CompanyId.ToString() + "' And nClientId='" + sClientId.Replace("'", "''") + "' And sFinYear = '" + sFinYear.Replace("'", "''") + "' END");
    }
    /// <summary>
    /// Same logic as updateGeneralInformationReporttype, but years other than 2010-2011 go to
    /// tblsynew400100.
    /// </summary>
    public void updateGeneralInformationReporttype1415(Guid CompanyId, string sFinYear, string sIsConsolidated, string sClientId)
    {
        string table = "tblsynew400100";
        if (sFinYear == "2010-2011")
        {
            table = "tblMCA610000";
        }
        objMain.ExecuteNonQuery("IF EXISTS  ( SELECT * FROM " + table + "  WHERE uCompId='" + CompanyId.ToString() + "' And nClientId='" + sClientId.Replace("'", "''") + "' And sFinYear = '" + sFinYear.Replace("'", "''") + "' ) BEGIN  UPDATE " + table + " SET NatureOfReportStandaloneConsolidated = '" + (sIsConsolidated.ToString() == "0" ? "Standalone" : "Consolidated") + "' WHERE uCompId='" + CompanyId.ToString() + "' And nClientId='" + sClientId.Replace("'", "''") + "' And sFinYear = '" + sFinYear.Replace("'", "''") + "' END");
    }
     /// <summary>
     /// Fills the year list with a "-1" placeholder, then 2010-2011 to 2023-2024.
     /// </summary>
     public DropDownList FillFinYearListDDl(DropDownList ddl)
    {
        ddl.Items.Clear();
        ddl.Items.Add(new ListItem("Select One", "-1"));
        ddl.Items.Add(new ListItem("2010-2011", "2010-2011"));
        ddl.Items.Add(new ListItem("2011-2012", "2011-2012"));
        // Starting with 2012-2013, every second year carries a value with no hyphen, such as
        // "20122013"; FillYearDDL and getPreviousYear branch on which form they receive.
        ddl.Items.Add(new ListItem("2012-2013", "20122013"));
        ddl.Items.Add(new ListItem("2013-2014", "2013-2014"));
        ddl.Items.Add(new ListItem("2014-2015", "20142015"));
        ddl.Items.Add(new ListItem("2015-2016", "2015-2016"));
        ddl.Items.Add(new ListItem("2016-2017", "20162017"));
        ddl.Items.Add(new ListItem("2017-2018", "2017-2018"));
        ddl.Items.Add(new ListItem("2018-2019", "20182019"));
        ddl.Items.Add(new ListItem("2019-2020", "2019-2020"));
        ddl.Items.Add(new ListItem("2020-2021", "20202021"));
        ddl.Items.Add(new ListItem("2021-2022", "2021-2022"));
        ddl.Items.Add(new ListItem("2022-2023", "20222023"));
        ddl.Items.Add(new ListItem("2023-2024", "2023-2024"));

        return ddl;
    }
    public DropDownList FillYearDDL(DropDownList ddl, String type)
    {
        // Reads the current year from Session["finYear"]; a missing session value makes ToString
        // throw. This overload always adds the placeholder.
        return FillYearDDL(ddl, HttpContext.Current.Session["finYear"].ToString(), type, true);
    }
    public DropDownList FillYearDDL(DropDownList ddl, String type, bool isDefault)
    {
        return FillYearDDL(ddl, HttpContext.Current.Session["finYear"].ToString(), type, isDefault);
    }
    /// <summary>
    /// Keeps the format of its input. For example, "2013-2014" gives "2012-2013", and "20142015"
    /// gives "2013" + "2014" = "20132014".
    /// </summary>
    public String getPreviousYear(String FinYear)
    {
        if (FinYear.Contains("-"))
        {
            int j = Convert.ToInt16(FinYear.Split('-')[0]) - 1;
            return j.ToString() + "-" + (Convert.ToInt16(FinYear.Split('-')[1]) - 1).ToString();
        }
        else
        {
            // Only the first four digits are used: one less than them, followed by them unchanged.
            return (Convert.ToInt16(FinYear.Substring(0, 4)) - 1).ToString() + Convert.ToInt16(FinYear.Substring(0, 4)).ToString();
        }
    }
    /// <summary>
    /// Adds items for the current year (cY), the previous year (pY) or both, with value strings in
    /// the format getPreviousYear returns.
    /// </summary>
    public DropDownList FillYearDDL(DropDownList ddl, String FinYear, String type, bool isDefault)
    {
        ddl.Items.Clear();

        if (isDefault)
        {
            ddl.Items.Add(new ListItem("Select One", "-1"));
        }
        String cY = FinYear;
        String pY = "";

        // The six unhyphenated values listed below go through getPreviousYear; any other value
        // must contain a hyphen, because Split('-')[1] otherwise throws IndexOutOfRangeException.
        if (cY == "20122013")
        {
            pY = getPreviousYear("20122013");
        }
        else if (cY == "20142015")
        {
            pY = getPreviousYear("20142015");
        }
        else if (cY == "20162017")
        {
            pY = getPreviousYear("20162017");
        }
        else if (cY == "20182019")
        {
            pY = getPreviousYear("20182019");
        }
        else if (cY == "20202021")
        {
            pY = getPreviousYear("20202021");
        }
        else if (cY == "20222023")
        {
            pY = getPreviousYear("20222023");
        }
        else {
            // For example, "2015-2016" becomes "2014-2015".
            pY = Convert.ToInt16(FinYear.Split('-')[0]) - 1 + "-" + (Convert.ToInt16(FinYear.Split('-')[1]) - 1);
        }

        // The type is case-insensitive: "c" adds the current year, "p" the previous year and "b"
        // both. Any other value leaves only the optional placeholder.
        switch (type.ToLower())
        {
            case "c":
                ddl.Items.Add(new ListItem("Current Year", cY));
                break;
            case "p":
                ddl.Items.Add(new ListItem("Previous  Year", pY));
                break;
            case "b":
                ddl.Items.Add(new ListItem("Current Year", cY));
                ddl.Items.Add(new ListItem("Previous  Year", pY));
                break;
        }
        return ddl;
    }
    public DropDownList FillReportTypeDDL(DropDownList ddl)
    {
        ddl.Items.Clear();

        ddl.Items.Add(new ListItem("Select One", "-1"));
        ddl.Items.Add(new ListItem("Standalone", "0"));
        ddl.Items.Add(new ListItem("Consolidated", "1"));
        return ddl;
    }
    /// <summary>
    /// Writes the license outcome to session as four strings; GenerateLicenseSession always calls
    /// this at its end, so earlier values are overwritten.
    /// </summary>
    protected void GenerateRegistrationSession(string IsReg, string RegYear, string RegProduct, string RegValue)
    {
        HttpContext.Current.Session["IsReg"] = IsReg;
        HttpContext.Current.Session["RegYear"] = RegYear;
        HttpContext.Current.Session["RegProduct"] = RegProduct;
        HttpContext.Current.Session["RegValue"] = RegValue;
    }
    /// <summary>
    /// Checks registration against the year after the end of sFinYear. The check uses the online
    /// record in SAAS mode, or the key routines otherwise. Each failed check leaves the defaults:
    /// "false" and three empty strings.
    /// </summary>
    public void GenerateLicenseSession(string uCompID, String sFinYear)
    {
        String LastYear = "";
        // Takes the end year from either format and adds one. For example, "2013-2014" uses
        // Substring(5,4) = "2014", and "20132014" uses Substring(4,4) = "2014"; both give "2015".
        if (sFinYear.ToString().Contains("-"))
        {
            int k = Convert.ToInt16(sFinYear.ToString().Substring(5, 4)) + 1;
            LastYear = k.ToString();
        }
        else
        {
            LastYear = (Convert.ToInt16(sFinYear.ToString().Substring(4, 4)) + 1).ToString();
        }
        string IsRegistered = "false";
        string RegYear = string.Empty;
        string RegProduct = string.Empty;
        string RegValue = string.Empty;
        if (clsVersion.IsSAAS())
        {
            Hashtable uhst = new Hashtable();
            // This local clsDBOperation hides the field of the same name inside this block.
            clsDBOperation objMain = new clsDBOperation();
            DataSet ds = new DataSet();
            uhst.Clear();
            uhst.Add("Action", "GetRegDetail");
            uhst.Add("uCompID", new Guid(uCompID));
            uhst.Add("sFinYear", LastYear);
            ds = objMain.GetDataSet("spRegistrationOnline", System.Data.CommandType.StoredProcedure, uhst);
            // The first row supplies the year (column 1), the product (column 2) and two parts
            // joined by "|" (columns 3 and 4). This path stores "True", with a capital T, from
            // bool.ToString, while the key paths store "true".
            if (ds.Tables[0].Rows.Count > 0)
            {
                IsRegistered = true.ToString();
                RegYear = ds.Tables[0].Rows[0][1].ToString();
                // Two specific product names map to the SAAS product codes; any other name is
                // stored as returned.
                if (ds.Tables[0].Rows[0][2].ToString() == "Professional eXBace")
                {
                    RegProduct = "SAASProfessional";
                }
                else if (ds.Tables[0].Rows[0][2].ToString() == "Corporate eXBace")
                {
                    RegProduct = "SAASCorporate";
                }
                else
                {
                    RegProduct = ds.Tables[0].Rows[0][2].ToString();
                }
                RegValue = ds.Tables[0].Rows[0][3].ToString() + "|" + ds.Tables[0].Rows[0][4].ToString();
            }

        }
        else
        {
            Hashtable rhst = new Hashtable();
            rhst.Clear();
            rhst.Add("Action", "Get");
            rhst.Add("uCompID", new Guid(uCompID));
            rhst.Add("sItemName", "RegKey");

            // Looks up the company's stored "RegKey" item, which is read from column sItemValue.
            DataSet ds = objMain.GetDataSet("spContactDetails", System.Data.CommandType.StoredProcedure, rhst);

            WinReg.ClsMain objReg = new WinReg.ClsMain("REGISTRY_KEY_PLACEHOLDER");

            string EXBACEClientRegKey = objReg.GetLicense("EXBACE");
            string CompRegKey = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                CompRegKey = ds.Tables[0].Rows[0]["sItemValue"].ToString();
            }
            // With no registry license, the company key is checked instead, but only when it is
            // neither empty nor "0".
            if (EXBACEClientRegKey == "")
            {
                //if no key at reg , but has key at intl'
                if (CompRegKey != "" && CompRegKey != "0")
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        KDKWIN.ClsInfo objKeyAuth = new KDKWIN.ClsInfo();
                        string nSystemID = objKeyAuth.GetSystemID();
                        string ProductName = clsVersion.GetProductName();

                        string RegKey = ds.Tables[0].Rows[0]["sItemValue"].ToString();

                        // The result is split on "|". Field 0 must be "TRUE" and field 1 a year at
                        // least LastYear, and fields 2 to 4 are then read, so a shorter reply
                        // throws IndexOutOfRangeException.
                        string KeyStatus = objKeyAuth.CheckKey(RegKey, nSystemID, ref ProductName);

                        string[] Details = KeyStatus.Split('|');

                        if (Details[0].ToUpper() == "TRUE" && Convert.ToInt32(Details[1].ToString()) >= Convert.ToInt32(LastYear))
                        {
                            IsRegistered = "true";
                            RegYear = Details[1].ToString();
                            RegProduct = Details[2].ToString();
                            // Field 4 is padded to two digits before being appended to field 3.
                            // For example, "3" and "5" give "305", while "3" and "12" give "312".
                            if (Details[4].ToString().Length == 1)
                            {
                                RegValue = Details[3].ToString() + "0" + Details[4].ToString();
                            }
                            else
                            {
                                RegValue = Details[3].ToString() + Details[4].ToString();
                            }
                        }
                    }
                }
            }

            // When a registry license exists, this block and the next together check it whatever
            // the company key holds. The company key only decides which of the two blocks runs.
            if (EXBACEClientRegKey != "")
            {
                if (CompRegKey != "" && CompRegKey != "0")
                {
                    string nSystemID = objReg.GetSystemID();
                    string ProductName = clsVersion.GetProductName();

                    string RegKey = objReg.CheckKey(EXBACEClientRegKey, nSystemID, ProductName);

                    string[] Details = RegKey.Split('|');

                    if (Details[0].ToUpper() == "TRUE" && Convert.ToInt32(Details[1].ToString()) >= Convert.ToInt32(LastYear))
                    {
                        IsRegistered = "true";
                        RegYear = Details[1].ToString();
                        RegProduct = Details[2].ToString();
                        if (Details[4].ToString().Length == 1)
                        {
                            RegValue = Details[3].ToString() + "0" + Details[4].ToString();
                        }
                        else
                        {
                            RegValue = Details[3].ToString() + Details[4].ToString();
                        }
                    }
                }
            }

            // Covers a registry license with an empty or "0" company key, using the same parsing
            // and year rule as the block above.
            if (EXBACEClientRegKey != "")
            {
                if (CompRegKey == "" || CompRegKey == "0")
                {
                    string nSystemID = objReg.GetSystemID();
                    string ProductName = clsVersion.GetProductName();

                    string RegKey = objReg.CheckKey(EXBACEClientRegKey, nSystemID, ProductName);

                    string[] Details = RegKey.Split('|');
                    if (Details[0].ToUpper() == "TRUE" && Convert.ToInt32(Details[1].ToString()) >= Convert.ToInt32(LastYear))
                    {
                        IsRegistered = "true";
                        RegYear = Details[1].ToString();
                        RegProduct = Details[2].ToString();
                        if (Details[4].ToString().Length == 1)
                        {
                            RegValue = Details[3].ToString() + "0" + Details[4].ToString();
                        }
                        else
                        {
                            RegValue = Details[3].ToString() + Details[4].ToString();
                        }
                    }
                }
            }


        }
        // Stores whichever values the branches left, including the "false" defaults when no check
        // succeeded.
        GenerateRegistrationSession(IsRegistered, RegYear, RegProduct, RegValue);
    }
}
