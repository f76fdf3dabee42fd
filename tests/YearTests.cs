/*
 * Checks the financial-year, report-type and year dropdowns that clsGeneralInfo fills, along with
 * its previous-year helper. Each dropdown is flattened to Text=Value pairs joined by ";". Where
 * the year comes from the session, Site.Request first sets finYear in a fresh session.
 */
using System.Linq;
using System.Web.UI.WebControls;
using Xunit;

// Job 20: the year and report-type dropdowns.
public class YearTests
{
    readonly clsGeneralInfo info = new clsGeneralInfo();

    static string Items(ListControl ddl)
    {
        return string.Join(";", ddl.Items.Cast<ListItem>().Select(i => i.Text + "=" + i.Value));
    }

    [Fact]
    public void FinancialYearAndReportTypeLists()
    {
        // Expects "Select One" (-1) followed by fourteen years from 2010-2011 to 2023-2024. Most
        // values keep the dash, but 2012-2013 and 2022-2023 do not.
        DropDownList ddl = info.FillFinYearListDDl(new DropDownList());
        Assert.Equal(15, ddl.Items.Count);
        Assert.StartsWith("Select One=-1;2010-2011=2010-2011;2011-2012=2011-2012;2012-2013=20122013;", Items(ddl));
        Assert.EndsWith(";2022-2023=20222023;2023-2024=2023-2024", Items(ddl));
        Assert.Equal("Select One=-1;Standalone=0;Consolidated=1", Items(info.FillReportTypeDDL(new DropDownList())));
    }

    [Fact]
    public void YearListFromTheSessionsYearInBothFormats()
    {
        Site.Request()["finYear"] = "20142015";
        // The session year sets both entries, and "B" lists both after a placeholder. The previous
        // year keeps the session's undashed format, and its text holds two spaces.
        Assert.Equal("Select One=-1;Current Year=20142015;Previous  Year=20132014", Items(info.FillYearDDL(new DropDownList(), "B")));
        Site.Request()["finYear"] = "2015-2016";
        // "p" gives only the previous year, and false drops the placeholder.
        Assert.Equal("Previous  Year=2014-2015", Items(info.FillYearDDL(new DropDownList(), "p", false)));
        // This overload takes the year as given instead of reading the session.
        Assert.Equal("Current Year=2011-2012", Items(info.FillYearDDL(new DropDownList(), "2011-2012", "c", false)));
    }

    [Fact]
    public void PreviousYearInBothFormats()
    {
        Assert.Equal("2013-2014", info.getPreviousYear("2014-2015"));
        // An undashed year gives the previous year without a dash.
        Assert.Equal("20212022", info.getPreviousYear("20222023"));
    }
}
