/*
 * Saves related-party transaction records and their amount details through one LINQ to SQL data
 * context that lives as long as the service object, adding an entity when Action is "Insert" and
 * then submitting all pending changes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Data.SqlClient;
using System.Data.Linq.Mapping;
using System.Data.Linq;

public class RelatedPartyTransactionService
{
    /// <summary>
    /// Both save methods share this one context, so each SubmitChanges also commits any change
    /// still pending from an earlier call on the same service.
    /// </summary>
    DbLayer.DataClasses1DataContext DCDC = new DbLayer.DataClasses1DataContext();
    CultureInfo Cul = new CultureInfo("ru-RU");
    public RelatedPartyTransactionService()
    {
    }
    #region 401000
    public void SaveRelatedPartyTransaction(DbLayer.tblMCA401000_DetailsOfRelatedPartyTransaction RPT, string Action)
    {
        if (Action == "Insert")
        {
            DCDC.tblMCA401000_DetailsOfRelatedPartyTransactions.InsertOnSubmit(RPT);
        }
        // This runs for every Action value; with any value other than "Insert" it only commits
        // changes to entities this context already tracks.
        DCDC.SubmitChanges();
    }
    public void SaveRelatedPartyTransactionAmount(DbLayer.tblMCA401000_Detailsofamountandnatureofrelatedpartytransaction RPTAmt, string Action)
    {
        if (Action == "Insert")
        {
            DCDC.tblMCA401000_Detailsofamountandnatureofrelatedpartytransactions.InsertOnSubmit(RPTAmt);
        }
        DCDC.SubmitChanges();
    }
    #endregion



}
