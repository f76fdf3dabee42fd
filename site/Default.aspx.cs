/*
 * Fills the company, financial-year and report-type drop-downs on the first request only.
 * Postbacks skip the refill, so the lists are not rebuilt over the user's choices.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class _Default : Page
{
    protected DropDownList ddlCompany;
    protected DropDownList ddlFinYear;
    protected DropDownList ddlReportType;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            new BLayer.clsFillControl().fillCompany(ddlCompany);
            clsGeneralInfo objGeneralInfo = new clsGeneralInfo();
            objGeneralInfo.FillFinYearListDDl(ddlFinYear);
            objGeneralInfo.FillReportTypeDDL(ddlReportType);
        }
    }
}
