/*
 * Checks the dropdowns, list boxes and repeater sources that clsFillControl builds from rows each
 * test writes through Site.Sql. Each test then flattens the control or data source into one string
 * and compares it, so the assertions check item order as well as content. Tables with fixed keys
 * are emptied first. Rows filed under a company are kept apart by a fresh company Guid per test
 * instance. Tests that read the session call Site.Request first, which puts a new HttpContext with
 * an empty session into HttpContext.Current.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLayer;
using Xunit;

// Jobs 1 to 12: clsFillControl's dropdowns, lists and repeaters, from rows each test inserts.
public class FillControlTests
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so each test files its rows under its own
    /// company id. Those rows are never deleted, so they build up across runs without affecting
    /// other tests.
    /// </summary>
    readonly Guid comp = Guid.NewGuid();
    /// <summary>
    /// Several tests reuse one dropdown across fill calls, and each expected string lists only the
    /// latest rows. The expectations therefore assume that every fill replaces the control's items
    /// rather than appending to them.
    /// </summary>
    readonly clsFillControl fill = new clsFillControl();

    /// <summary>
    /// Writes each item as Text=Value in the control's order, joined by ";". For example, the
    /// placeholder plus group 4 gives "-- Select One --=0;Auditors=4".
    /// </summary>
    static string Items(ListControl list)
    {
        return string.Join(";", list.Items.Cast<ListItem>().Select(i => i.Text + "=" + i.Value));
    }

    /// <summary>
    /// Turns each row into its named fields' values joined by ",", and joins the rows with ";".
    /// Booleans print through ToString, so a read grant without write prints as "1,True,False".
    /// </summary>
    static string Rows(object source, params string[] fields)
    {
        // A DataTable itself cannot be enumerated, so it is read through its DefaultView. Each
        // DataRowView that this yields can be read by column name with DataBinder.Eval. Any other
        // source, such as a list of objects, is enumerated as it stands.
        IEnumerable rows = source is DataTable ? ((DataTable)source).DefaultView : (IEnumerable)source;
        return string.Join(";", rows.Cast<object>().Select(row => string.Join(",", fields.Select(f => DataBinder.Eval(row, f)))));
    }

    [Fact]
    public void GroupQuestionAndCompanyDropdowns()
    {
        // The group gets the explicit id 4 under this test's company. The questions and companies
        // tables are emptied first, so the question and company lists hold exactly the one row
        // each.
        Site.Sql("DELETE FROM tblGroups; INSERT INTO tblGroups (nGroupId, sGroupName, uCompID) VALUES (4, 'Auditors', '" + comp + "');" +
            "DELETE FROM tblScrQuestions; INSERT INTO tblScrQuestions VALUES (2, 'First school?');" +
            "DELETE FROM tblCompanies; INSERT INTO tblCompanies VALUES ('" + comp + "', 'Acme Ltd', 'ACME')");
        DropDownList ddl = new DropDownList();
        fill.fillLevels(ddl);
        // A "-- Select One --" item with value 0 comes ahead of the table rows.
        Assert.Equal("-- Select One --=0;Auditors=4", Items(ddl));
        fill.FillSecreatQuestion(ddl);
        Assert.Equal("-- Select One --=0;First school?=2", Items(ddl));
        fill.fillCompany(ddl);
        // The company item's value is the company Guid as text.
        Assert.Equal("-- Select One --=0;Acme Ltd=" + comp, Items(ddl));
    }

    [Fact]
    public void AddressCascadeGivesOnlyTheParentsRowsByName()
    {
        // Two countries each have states, and cities exist under two states, so the assertions
        // show that only the chosen parent's children come back.
        Site.Sql("DELETE FROM tblCountryMasters; INSERT INTO tblCountryMasters VALUES (1, 'India'), (2, 'Nepal');" +
            "DELETE FROM tblStateMasters; INSERT INTO tblStateMasters VALUES (10, 'Kerala', 1), (11, 'Goa', 1), (12, 'Bagmati', 2);" +
            "DELETE FROM tblCityMasters; INSERT INTO tblCityMasters VALUES (100, 'Kochi', 10), (101, 'Alappuzha', 10), (102, 'Panaji', 11)");
        DropDownList ddl = new DropDownList();
        fill.fillCountry(ddl);
        Assert.Equal("-- Select One --=0;India=1;Nepal=2", Items(ddl));
        fill.fillStates(ddl, "1");
        // Only the states of country 1 come back, sorted by name: Goa (11) precedes Kerala (10)
        // even though its id is higher.
        Assert.Equal("-- Select One --=0;Goa=11;Kerala=10", Items(ddl));
        fill.fillDistrict(ddl, "10");
        // The cities of state 10 also come back by name, and state 11's city is left out.
        Assert.Equal("-- Select One --=0;Alappuzha=101;Kochi=100", Items(ddl));
    }

    [Fact]
    public void UsersAndGroupsOfACompanyLeaveOutAdministrator()
    {
        // The company gets an Administrator and two other users, and a fourth user belongs to a
        // random other company. The database generates the user and group ids, so the lines below
        // read them back.
        Site.Sql("INSERT INTO tblUsers (uCompID, sLoginId) VALUES ('" + comp + "', 'Administrator'), ('" + comp + "', 'asha'), ('" + comp + "', 'ravi'), ('" + Guid.NewGuid() + "', 'other')");
        Site.Sql("INSERT INTO tblGroups (sGroupName, uCompID) VALUES ('Makers', '" + comp + "'), ('Checkers', '" + comp + "')");
        // Adds this company's filter to the given query and returns the first column of the first
        // row as text.
        Func<string, string> id = sql => Site.Row(sql + " AND uCompID = '" + comp + "'")[0].ToString();
        string makers = id("SELECT nGroupId FROM tblGroups WHERE sGroupName = 'Makers'"), checkers = id("SELECT nGroupId FROM tblGroups WHERE sGroupName = 'Checkers'");
        Func<string, string> user = login => id("SELECT nUserId FROM tblUsers WHERE sLoginId = '" + login + "'");
        string admin = user("Administrator"), asha = user("asha");
        // The Administrator and the first user join Makers, the first user also joins Checkers,
        // and the second user joins no group.
        Site.Sql("INSERT INTO tblUserGroups VALUES (" + admin + ", " + makers + "), (" + asha + ", " + makers + "), (" + asha + ", " + checkers + ")");

        ListBox list = new ListBox();
        fill.fillUserListBox(list, comp.ToString());
        // The Administrator and the other company's user are left out.
        Assert.Equal("asha=" + asha + ";ravi=" + user("ravi"), Items(list));
        // Each call assigns a fresh ListBox, so earlier items cannot carry over. When a group is
        // given, only its non-administrator members appear.
        fill.fillUserListBox(list = new ListBox(), comp.ToString(), makers);
        Assert.Equal("asha=" + asha, Items(list));
        fill.fillGroupListBox(list = new ListBox(), comp.ToString());
        // For groups, only the count is checked, both without a user and with the user who belongs
        // to both groups.
        Assert.Equal(2, list.Items.Count);
        fill.fillGroupListBox(list = new ListBox(), comp.ToString(), asha);
        Assert.Equal(2, list.Items.Count);
        fill.fillGroupsListBox(list = new ListBox(), comp.ToString());
        // Makers comes before Checkers, so this list is not sorted by name.
        Assert.Equal("Makers=" + makers + ";Checkers=" + checkers, Items(list));
    }

    [Fact]
    public void FavouritesComeFromTheTableOfTheTaxonomyYearAndSession()
    {
        // Each of the four menu tables gets the same six rows, with its root row named after the
        // table, so the expected text shows which table was read. Row 3 sits under Forms under the
        // root. Row 4 ends its display at 2013. Row 5 is a default favourite. Row 6 has ApplyedIn
        // 'S'.
        foreach (string table in new[] { "tblMenu", "tblMenu1415", "tblMenuCA", "tblMenuCA1415" })
            Site.Sql("DELETE FROM " + table + "; INSERT INTO " + table + " (nMenuID, sMenuName, nParentId, nMenuOrder, sUrlPath, ApplyedIn, IsDefaultFav, DisplayStartYear, DisplayEndYear) VALUES " +
                "(1, '" + table + "', 0, 1, NULL, 'B', 0, 2010, NULL), (2, 'Forms', 1, 1, NULL, 'B', 0, 2010, NULL), (3, 'AOC-4', 2, 1, 'aoc4.aspx', 'C', 0, 2010, NULL)," +
                "(4, 'Home', 0, 2, 'home.aspx', 'B', 0, 2010, 2013), (5, 'Default', 0, 3, 'def.aspx', 'B', 1, 2010, NULL), (6, 'Online', 0, 4, 'saas.aspx', 'S', 0, 2010, NULL)");
        // The fill code reads TaxonomyType from this session, so changing it between calls
        // switches the table that is read.
        var session = Site.Request();
        // Builds a fresh ListBox on every call. Only rows with a URL are offered, named by their
        // path joined with "»". Rows 5 and 6 never appear, and Home appears only for the 2012-2013
        // year.
        Func<string, string, string> offered = (year, taxonomy) => { ListBox list = new ListBox(); fill.fillFavoritesListBox(list, year, taxonomy); return Items(list); };
        session["TaxonomyType"] = "Old";
        Assert.Equal("tblMenu»Forms»AOC-4=3;Home=4", offered("2012-2013", "IND"));
        // The year is accepted both with and without the dash. CA picks a CA table, and a
        // 2015-2016 year or a "New" taxonomy picks a 1415 table.
        Assert.Equal("tblMenuCA»Forms»AOC-4=3;Home=4", offered("20122013", "CA"));
        Assert.Equal("tblMenuCA1415»Forms»AOC-4=3", offered("2015-2016", "CA"));
        session["TaxonomyType"] = "New";
        Assert.Equal("tblMenuCA1415»Forms»AOC-4=3;Home=4", offered("2012-2013", "CA"));
        Assert.Equal("tblMenu1415»Forms»AOC-4=3", offered("2015-2016", "IND"));

        // User 7 has chosen items 3 and 6, and user 8 has chosen item 4, all for 2015-2016.
        Site.Sql("INSERT INTO tblMenuClient1415 (nMenuId, uCompId, nUserID, sFinYear) VALUES (3, '" + comp + "', 7, '2015-2016'), (6, '" + comp + "', 7, '2015-2016'), (4, '" + comp + "', 8, '2015-2016')");
        ListBox chosen = new ListBox();
        fill.fillFavoritesSelListBox(chosen, comp.ToString(), 7, "2015-2016", "IND");
        // The chosen list holds only user 7's rows, read from tblMenu1415. It includes Online (6),
        // which the offered list never shows.
        Assert.Equal("tblMenu1415»Forms»AOC-4=3;Online=6", Items(chosen));
    }

    [Fact]
    public void NoFavouritesLeaveTheListAsItWas()
    {
        // Empties the table that "Old", IND and 2012-2013 read. Because the company is fresh, user
        // 7 also has no chosen rows.
        Site.Sql("DELETE FROM tblMenu");
        Site.Request()["TaxonomyType"] = "Old";
        ListBox list = new ListBox();
        list.Items.Add("kept");
        fill.fillFavoritesListBox(list, "2012-2013", "IND");
        fill.fillFavoritesSelListBox(list, comp.ToString(), 7, "2012-2013", "IND");
        // The item added beforehand survives, so both methods neither clear nor fill the list when
        // no rows match.
        Assert.Equal("kept=kept", Items(list));
    }

    [Fact]
    public void ClientPermissionsOfAGroupOverTheCompanysActiveClients()
    {
        // The company gets an active client and an inactive one (nStatus 0). A shared active
        // client is filed under Guid.Empty, which is cleared first, and another company gets one
        // more active client.
        Site.Sql("DELETE FROM tblSettingPermissions; INSERT INTO tblSettingPermissions VALUES (1, 'Settings');" +
            "DELETE FROM tblClientPermissions; INSERT INTO tblClientPermissions VALUES (1, 'Balance sheet', 0, 0), (2, 'Profit and loss', 0, 0), (3, 'Notes', 0, 0);" +
            "DELETE FROM tblClientMasters WHERE uCompID = '" + Guid.Empty + "';" +
            "INSERT INTO tblClientMasters (uCompID, nStatus, sClientCode, sCompanyName, sCIN) VALUES ('" + comp + "', 1, 'C1', 'Client One', 'L1'), ('" + comp + "', 0, 'C2', 'Closed Client', 'L2'), ('" + Guid.Empty + "', 1, 'S1', 'Shared Client', 'L3'), ('" + Guid.NewGuid() + "', 1, 'X1', 'Other', 'L4')");
        // Client ids are generated by the database, so each one is read back by its code within
        // this company or the shared one.
        Func<string, string> client = code => Site.Row("SELECT nClientId FROM tblClientMasters WHERE sClientCode = '" + code + "' AND uCompID IN ('" + comp + "', '" + Guid.Empty + "')")[0].ToString();
        string c1 = client("C1"), c2 = client("C2"), s1 = client("S1");
        // Grants are never deleted, so a random group id keeps rows left by earlier runs from
        // matching.
        int group = new Random().Next(1000, int.MaxValue - 1);
        // C1 grants read on permission 1, and S1 grants write on permissions 1 and 3. The inactive
        // C2 grants read and write on permission 2.
        Site.Sql("INSERT INTO tblGroupClientPermissions (nGroupId, nClientId, nPermissionId, bRead, bWrite) VALUES " +
            "(" + group + ", " + c1 + ", 1, 1, 0), (" + group + ", " + s1 + ", 1, 0, 1), (" + group + ", " + c2 + ", 2, 1, 1), (" + group + ", " + s1 + ", 3, 0, 1)");

        Assert.Equal("1,Settings", Rows(fill.fillGroupRepeater(), "nId", "sPermission"));
        Assert.Equal("1,Balance sheet;2,Profit and loss;3,Notes", Rows(fill.fillClientPermissionRepeater(), "nId", "sPermission"));
        // a company's or a shared client grants, each right from whichever client gives it; an inactive client's grant is left out
        Assert.Equal("1,True,True;2,False,False;3,False,True", Rows(fill.fillClientPermissionRepeater(group.ToString(), comp), "nId", "bRead", "bWrite"));
        // a group with no permissions gets all of them
        Assert.Equal("1,Balance sheet;2,Profit and loss;3,Notes", Rows(fill.fillClientPermissionRepeater((group + 1).ToString(), comp), "nId", "sPermission"));
        // With a client id as text instead of a company Guid, the call returns that client's raw
        // grant rows. This holds even for the inactive C2.
        Assert.Equal("2,True,True", Rows(fill.fillClientPermissionRepeater(group.ToString(), c2), "nPermissionId", "bRead", "bWrite"));
        // Only this company's active client and the shared one are listed, each with bAllow False.
        // The closed client and the other company's client do not appear.
        Assert.Equal("C1,Client One,L1,False;S1,Shared Client,L3,False", Rows(fill.fillClientMasterRepeater(comp), "sClientCode", "sCompanyName", "sCIN", "bAllow"));
    }

    [Fact]
    public void HomePageSettingsByCompanyIdOrCode()
    {
        // The first eight characters of the fresh Guid serve as a company code that no earlier run
        // has used.
        string code = comp.ToString().Substring(0, 8);
        Site.Sql("INSERT INTO tblCompanies VALUES ('" + comp + "', 'Acme Ltd', '" + code + "'); INSERT INTO tblAdvertises VALUES ('" + comp + "', 'Acme', 'Welcome', 'acme.png')");
        Assert.Equal("Welcome", fill.fillHomePageSettings(comp.ToString()).sCompanyMess);
        // The name is read from the tblAdvertises row, "Acme", not from the company's own name
        // "Acme Ltd".
        Assert.Equal("Acme", fill.fillCompanyName(code));
        Assert.Equal("Welcome", fill.fillCompanyMessage(code));
        Assert.Equal("acme.png", fill.fillImageName(code));
        Assert.True(fill.CheckCompanyExist(code));
        Assert.False(fill.CheckCompanyExist("no-such"));
        // An unknown code or company id gives null rather than an empty value.
        Assert.Null(fill.fillImageName("no-such"));
        Assert.Null(fill.fillHomePageSettings(Guid.NewGuid().ToString()));
    }

    [Fact]
    public void TaxGeographyCascade()
    {
        Site.Sql("DELETE FROM tblTxCountryMasters; INSERT INTO tblTxCountryMasters VALUES (1, 'India'), (2, 'Bhutan');" +
            "DELETE FROM tblTxStateMasters; INSERT INTO tblTxStateMasters VALUES (10, 'Punjab', 1), (11, 'Assam', 1), (12, 'Thimphu', 2);" +
            "DELETE FROM tblTxDistrictMasters; INSERT INTO tblTxDistrictMasters VALUES (100, 'Ludhiana', 10), (101, 'Amritsar', 10), (102, 'Jorhat', 11)");
        DropDownList ddl = new DropDownList();
        // true adds the placeholder. Countries are sorted by name, so Bhutan (2) comes before
        // India (1).
        fill.FillTxContory(ddl, true);
        Assert.Equal("-- Select One --=0;Bhutan=2;India=1", Items(ddl));
        // The string overload returns only the named country, and false leaves out the
        // placeholder.
        fill.FillTxContory(ddl, "India", false);
        Assert.Equal("India=1", Items(ddl));
        fill.FillTxState(ddl, "1", false);
        Assert.Equal("Assam=11;Punjab=10", Items(ddl));
        fill.FillTxDistrict(ddl, "10", true);
        Assert.Equal("-- Select One --=0;Amritsar=101;Ludhiana=100", Items(ddl));
    }

    [Fact]
    public void ListItemsInOrder()
    {
        // The rows are inserted out of id order.
        Site.Sql("DELETE FROM tblListItems WHERE nListId = 9; INSERT INTO tblListItems VALUES (902, 9, 'No'), (901, 9, 'Yes')");
        DropDownList ddl = new DropDownList();
        fill.FillItemList(ddl, 9);
        // Items follow their ids, 901 then 902, rather than the insert order or the names.
        Assert.Equal("-- Select One --=0;Yes=901;No=902", Items(ddl));
        // Both the text and the value come from the name column.
        fill.FillItemList(ddl, 9, "sListItemName", "sListItemName");
        Assert.Equal("-- Select One --=0;Yes=Yes;No=No", Items(ddl));
        fill.FillItemList(ddl, 9, false);
        Assert.Equal("Yes=901;No=902", Items(ddl));
        RadioButtonList radio = new RadioButtonList();
        // A RadioButtonList gets no placeholder item.
        fill.FillItemList(radio, 9);
        Assert.Equal("Yes=901;No=902", Items(radio));
    }
}
