/*
 * Tests three kinds of save: home-page settings through clsFrmAdvertise, related-party
 * transactions and their amounts through RelatedPartyTransactionService, and the licence values
 * that clsGeneralInfo.GenerateLicenseSession puts into the session. Each save test adds a record,
 * saves it again with changes, and then checks that a single row holds the latest values. The
 * licence tests read the four session keys after each call. The SAAS test switches the
 * process-wide Version appSetting and sets it back in a finally block.
 */
using System;
using System.Data;
using BLayer;
using DbLayer;
using Xunit;

// Jobs 13, 14 and 21: home-page settings, related-party transactions and the licence session.
public class SaveTests
{
    readonly Guid comp = Guid.NewGuid();

    [Fact]
    public void HomePageSettingsAreAddedThenUpdated()
    {
        // The company row carries the eight-character code that fillCompanyName looks up.
        Site.Sql("INSERT INTO tblCompanies VALUES ('" + comp + "', 'Acme Ltd', '" + comp.ToString().Substring(0, 8) + "')");
        new clsFrmAdvertise().Save(new clsCPfrmNewCompany { uCompID = comp, sCompanyName = "Acme", sCompanyMess = "Welcome", sLogoName = "acme.png" });
        // A second Save for the same company replaces the settings instead of adding a row, which
        // the count of 1 confirms.
        new clsFrmAdvertise().Save(new clsCPfrmNewCompany { uCompID = comp, sCompanyName = "Acme Ltd", sCompanyMess = "Filed", sLogoName = "acme.png" });
        clsFillControl fill = new clsFillControl();
        Assert.Equal("Filed", fill.fillHomePageSettings(comp.ToString()).sCompanyMess);
        Assert.Equal("Acme Ltd", fill.fillCompanyName(comp.ToString().Substring(0, 8)));
        Assert.Equal(1L, Site.Row("SELECT COUNT(*) AS n FROM tblAdvertises WHERE uCompID = '" + comp + "'")["n"]);
    }

    [Fact]
    public void RelatedPartyTransactionAndItsAmountAreAddedThenUpdated()
    {
        RelatedPartyTransactionService service = new RelatedPartyTransactionService();
        tblMCA401000_DetailsOfRelatedPartyTransaction party = new tblMCA401000_DetailsOfRelatedPartyTransaction { uCompID = comp, nClientId = 2, sFinYear = "2014-2015", uInsertBy = 1, NameOfRelatedParty = "Beta Pvt Ltd", DescriptionOfRelationshipWithRelatedParty = "Subsidiary" };
        // After the insert, party.nId holds the generated id. That id becomes the amount row's
        // nMasterId, so the order of these two saves matters.
        service.SaveRelatedPartyTransaction(party, "Insert");
        tblMCA401000_Detailsofamountandnatureofrelatedpartytransaction amount = new tblMCA401000_Detailsofamountandnatureofrelatedpartytransaction { uCompID = comp, nClientId = 2, sFinYear = "2014-2015", uInsertBy = 1, nMasterId = party.nId, DescriptionOfNatureOfTransactionWithRelatedParty = "Sale of goods", AmountOfTransactionWithRelatedParty = 1500.50m };
        service.SaveRelatedPartyTransactionAmount(amount, "Insert");
        party.DescriptionOfRelationshipWithRelatedParty = "Associate";
        // "Update" rewrites the row that the object's nId names.
        service.SaveRelatedPartyTransaction(party, "Update");
        amount.AmountOfTransactionWithRelatedParty = 2000m;
        service.SaveRelatedPartyTransactionAmount(amount, "Update");

        // The join on nMasterId also confirms that the amount is linked to its transaction.
        DataRow row = Site.Row("SELECT p.NameOfRelatedParty, p.DescriptionOfRelationshipWithRelatedParty, a.AmountOfTransactionWithRelatedParty FROM tblMCA401000_DetailsOfRelatedPartyTransactions p JOIN tblMCA401000_Detailsofamountandnatureofrelatedpartytransactions a ON a.nMasterId = p.nId WHERE p.uCompID = '" + comp + "'");
        Assert.Equal("Associate", row["DescriptionOfRelationshipWithRelatedParty"]);
        Assert.Equal(2000m, row["AmountOfTransactionWithRelatedParty"]);
    }

    /// <summary>
    /// Starts a fresh session on every call, so values from an earlier call cannot linger. It
    /// returns IsReg, RegYear, RegProduct and RegValue in that order.
    /// </summary>
    static string[] LicenseSession(Guid comp, string sFinYear)
    {
        var session = Site.Request();
        new clsGeneralInfo().GenerateLicenseSession(comp.ToString(), sFinYear);
        return new[] { (string)session["IsReg"], (string)session["RegYear"], (string)session["RegProduct"], (string)session["RegValue"] };
    }

    [Fact]
    public void ClientEditionIsRefusedWithOrWithoutAStoredKey()
    {
        // The client edition gives "false" and three empty strings whether or not a RegKey is
        // stored. The CheckKey methods in WinReg and KDKWIN return "False".
        Assert.Equal(new[] { "false", "", "", "" }, LicenseSession(comp, "2015-2016"));
        Site.Sql("INSERT INTO tblContactDetails (uCompID, sItemName, sItemValue) VALUES ('" + comp + "', 'RegKey', 'ABCD-1234-EFGH')");
        Assert.Equal(new[] { "false", "", "", "" }, LicenseSession(comp, "20152016"));
    }

    [Fact]
    public void SaasEditionIsRegisteredForTheRecordedYearOrEarlier()
    {
        // Site.Setting changes the configuration the whole process has loaded, so the finally
        // block must restore "Client" for the tests that follow.
        Site.Setting("Version", "SAAS");
        try
        {
            Assert.Equal("false", LicenseSession(comp, "2022-2023")[0]);
            // Records registration year 2024 with two values.
            Site.Sql("INSERT INTO tblRegistrationOnline (uCompID, nRegYear, sRegProduct, sRegValue1, sRegValue2) VALUES ('" + comp + "', 2024, 'Professional eXBace', '5', '20')");
            // The year comes back as given, and the two values are joined with "|". Both year
            // formats of 2022-2023 are accepted.
            Assert.Equal(new[] { "True", "2024", "SAASProfessional", "5|20" }, LicenseSession(comp, "2022-2023"));
            Assert.Equal(new[] { "True", "2024", "SAASProfessional", "5|20" }, LicenseSession(comp, "20222023"));
            // The year 2023-2024 is refused against the recorded year 2024.
            Assert.Equal("false", LicenseSession(comp, "2023-2024")[0]);
        }
        finally
        {
            Site.Setting("Version", "Client");
        }
    }
}
