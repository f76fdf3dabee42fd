/*
 * Exercises clsSYeXBace and clsGeneralInfo against real form tables. It checks saving a field list
 * into a named table, reading directors' signing dates for the record named by the RecordId query
 * parameter, which form codes apply to both years, and how report types are read and written. Each
 * test instance uses a fresh company id, so every query filters by it instead of emptying tables.
 * Site.Request puts a new request with the given query string into HttpContext.Current before any
 * read that depends on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

// Jobs 15 to 19: form records, directors' signing dates, both-year forms, general information.
public class FormRecordTests
{
    readonly string comp = Guid.NewGuid().ToString();
    readonly clsSYeXBace sy = new clsSYeXBace();

    /// <summary>
    /// Wraps one column name and its text value as the list that saveRecord takes.
    /// </summary>
    static List<FieldValue> Fields(string name, string value)
    {
        return new List<FieldValue> { new FieldValue { FieldName = name, Value = value } };
    }

    [Fact]
    public void SaveRecordInsertsThenUpdatesAndBlankIsNull()
    {
        // An empty record id makes saveRecord insert a new row. The date given as text is stored
        // as a date.
        sy.saveRecord(comp, "7", "2015-2016", "0", "1", "", "tblSY400301", Fields("DateOfSigningOfBalanceSheetByDirector", "2016-05-01"));
        DataRow row = Site.Row("SELECT * FROM tblSY400301 WHERE uCompID = '" + comp + "'");
        Assert.Equal(new DateTime(2016, 5, 1), row["DateOfSigningOfBalanceSheetByDirector"]);
        Assert.Equal(7, row["nClientId"]);

        // Passing the inserted row's nId updates that row instead of adding another. The blank
        // value is written as NULL.
        sy.saveRecord(comp, "7", "2015-2016", "0", "1", row["nId"].ToString(), "tblSY400301", Fields("DateOfSigningOfBalanceSheetByDirector", ""));
        row = Site.Row("SELECT COUNT(*) AS n, MAX(DateOfSigningOfBalanceSheetByDirector) AS d FROM tblSY400301 WHERE uCompID = '" + comp + "'");
        Assert.Equal(1L, row["n"]);
        Assert.Equal(DBNull.Value, row["d"]);
    }

    [Fact]
    public void SaveRecordKeepsAQuoteInAValue()
    {
        // A value containing a single quote is stored unchanged.
        sy.saveRecord(comp, "1", "2010-2011", "0", "1", "", "tblMCA610000", Fields("NatureOfReportStandaloneConsolidated", "Owner's"));
        Assert.Equal("Owner's", Site.Row("SELECT * FROM tblMCA610000 WHERE uCompID = '" + comp + "'")["NatureOfReportStandaloneConsolidated"]);
    }

    [Fact]
    public void DirectorsSigningDatesOfTheRequestedRecord()
    {
        Site.Sql("INSERT INTO tblSY400301 (uCompID, nClientId, sFinYear, nIsConsolidate, uInsertBy, DateOfSigningOfBalanceSheetByDirector) VALUES ('" + comp + "', 3, '2012-2013', 0, 1, '2013-06-30')");
        Site.Sql("INSERT INTO tblSYnew400301 (uCompID, nClientId, sFinYear, nIsConsolidate, uInsertBy, DateOfSigningOfFinancialStatementsByDirector) VALUES ('" + comp + "', 3, '2014-2015', 0, 1, '2015-07-01')");
        Site.Sql("INSERT INTO tblSY400403 (uCompID, nClientId, sFinYear, nIsConsolidate, uInsertBy, DateOfSigningBoardReport) VALUES ('" + comp + "', 3, '2012-2013', 0, 1, '2013-08-02')");
        // This row's signing date is NULL, which the last assertion reads back.
        Site.Sql("INSERT INTO tblSYNew400417 (uCompID, nClientId, sFinYear, nIsConsolidate, uInsertBy, DateOfSigningBoardReport) VALUES ('" + comp + "', 3, '2014-2015', 0, 1, NULL)");
        // Returns the database-generated nId of this company's single row in the given table.
        Func<string, string> id = table => Site.Row("SELECT nId FROM " + table + " WHERE uCompID = '" + comp + "'")["nId"].ToString();

        Site.Request("RecordId=" + id("tblSY400301"));
        // Single also asserts that exactly one director record comes back for the requested id.
        FillDirectorSY400300 director = sy.GetSYDirector400300().Single();
        Assert.Equal(new DateTime(2013, 6, 30), director.DateOfSigningOfBalanceSheetByDirector);
        Assert.Equal(Guid.Parse(comp), director.uCompID);
        Assert.Equal("2012-2013", director.sFinYear);
        Site.Request("RecordId=" + id("tblSYnew400301"));
        Assert.Equal(new DateTime(2015, 7, 1), sy.GetSYnewDirector400300().Single().DateOfSigningOfFinancialStatementsByDirector);
        Site.Request("RecordId=" + id("tblSY400403"));
        Assert.Equal(new DateTime(2013, 8, 2), sy.GetSYDirector400400().Single().DateOfSigningBoardReport);
        // An empty date reads as SQL Server's ISNULL(date, '') gives it.
        Site.Request("RecordId=" + id("tblSYNew400417"));
        Assert.Equal(new DateTime(1900, 1, 1), sy.GetSYNewDirector400400().Single().DateOfSigningBoardReport);
    }

    [Fact]
    public void BothYearApplyLeavesOutTheSingleYearForms()
    {
        // The two form codes 400300 and 202300 apply to one year only, and 401000 applies to both.
        Assert.False(sy.BothYearApply("400300"));
        Assert.False(sy.BothYearApply("202300"));
        Assert.True(sy.BothYearApply("401000"));
    }

    [Fact]
    public void GeneralInfoOfACompany()
    {
        // Two rows have the same client and year and differ only in nIsConsolidate.
        Site.Sql("INSERT INTO tblMCA610000 (uCompID, nClientId, sFinYear, nIsConsolidate, uInsertBy, NatureOfReportStandaloneConsolidated) VALUES ('" + comp + "', 4, '2011-2012', 1, 1, 'Consolidated'), ('" + comp + "', 4, '2011-2012', 0, 1, 'Standalone')");
        DataSet ds = new clsGeneralInfo().GetCompanyGeneralInfo("4", "2011-2012", comp, "1", true);
        DataRow row = ds.Tables["GeneralInfo"].Rows.Cast<DataRow>().Single();
        // Only the row inserted with nIsConsolidate 1 comes back.
        Assert.Equal("Consolidated", row["NatureOfReportStandaloneConsolidated"]);
    }

    [Fact]
    public void ReportTypeIsSetOnTheYearsGeneralInformation()
    {
        // tblSY400100 and tblsynew400100 get 2012-2013 rows for client 5, and tblMCA610000 gets a
        // 2010-2011 row. All of them start with nIsConsolidate 0.
        foreach (string table in new[] { "tblSY400100", "tblsynew400100", "tblMCA610000" })
            Site.Sql("INSERT INTO " + table + " (uCompID, nClientId, sFinYear, nIsConsolidate, uInsertBy) VALUES ('" + comp + "', 5, '" + (table == "tblMCA610000" ? "2010-2011" : "2012-2013") + "', 0, 1)");
        clsGeneralInfo info = new clsGeneralInfo();
        // "1" writes Consolidated into tblSY400100 for 2012-2013, and the 1415 variant with "0"
        // writes Standalone into tblsynew400100. The 2010-2011 year makes the same call reach
        // tblMCA610000.
        info.updateGeneralInformationReporttype(Guid.Parse(comp), "2012-2013", "1", "5");
        info.updateGeneralInformationReporttype1415(Guid.Parse(comp), "2012-2013", "0", "5");
        info.updateGeneralInformationReporttype(Guid.Parse(comp), "2010-2011", "1", "5");
        // no record of that client: nothing is written
        info.updateGeneralInformationReporttype(Guid.Parse(comp), "2012-2013", "0", "6");
        Func<string, object> report = table => Site.Row("SELECT NatureOfReportStandaloneConsolidated AS r FROM " + table + " WHERE uCompID = '" + comp + "'")["r"];
        Assert.Equal("Consolidated", report("tblSY400100"));
        Assert.Equal("Standalone", report("tblsynew400100"));
        Assert.Equal("Consolidated", report("tblMCA610000"));
        // No row is created for client 6.
        Assert.Null(Site.Row("SELECT * FROM tblSY400100 WHERE nClientId = 6 AND uCompID = '" + comp + "'"));
    }
}
