/*
 * Fills ASP.NET list controls (drop-downs, list boxes, a radio list) and hands back bindable data
 * for repeaters, reading through one LINQ to SQL data context per instance and, for the menu
 * favourites, through SQL text run by clsDBOperation. Most drop-down fillers clear the control,
 * bind a deferred query that runs at DataBind, then put a "-- Select One --" item with value "0"
 * on top. The two favourites fillers pick one of five menu tables from the taxonomy, the session's
 * TaxonomyType and the financial year. They then flatten the parent/child menu tree into
 * "Parent»Child" labels through getFavoritesListBox and getNestedMenu. One repeater overload
 * merges per-client grants into one read/write row per permission.
 */
using System;
using System.Data;
using System.Web;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DbLayer;

namespace BLayer
{
    public class clsFillControl
    {
        /// <summary>
        /// One data context serves every LINQ query of this instance. Queries assigned to
        /// DataSource or returned as object are deferred and run against it only when bound or
        /// enumerated, so the instance must outlive that moment.
        /// </summary>
        DataClasses1DataContext DCDC = new DataClasses1DataContext();

        public void fillLevels(DropDownList ddl)
        {
            // Clearing first keeps old items from piling up when the control has
            // AppendDataBoundItems set.
            ddl.Items.Clear();
            ddl.DataSource = from tbl in DCDC.tblGroups
                             select new { tbl.nGroupId, tbl.sGroupName };
            ddl.DataTextField = "sGroupName";
            ddl.DataValueField = "nGroupId";
            ddl.DataBind();
            // The placeholder is inserted after DataBind because binding replaces the item list
            // when AppendDataBoundItems is off, which would drop an earlier insert.
            ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
        }

        public void FillSecreatQuestion(DropDownList ddl)
        {
            ddl.Items.Clear();
            // The whole row is selected, so the bound field names must exist as columns on
            // tblScrQuestions.
            ddl.DataSource = from tbl in DCDC.tblScrQuestions
                             select tbl;
            ddl.DataTextField = "sScrQuestion";
            ddl.DataValueField = "nScrQestionId";
            ddl.DataBind();
            ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
        }

        public void fillCompany(DropDownList ddl)
        {
            ddl.Items.Clear();
            ddl.DataSource = from tbl in DCDC.tblCompanies
                             select tbl;
            ddl.DataTextField = "sCompanyName";
            ddl.DataValueField = "uCompID";
            ddl.DataBind();
            ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
        }

        public void fillDistrict(DropDownList ddl, string nStateID)
        {
            ddl.Items.Clear();
            // Lists rows of tblCityMasters for one state, sorted by city name. Convert.ToInt16
            // turns a null id into 0, throws FormatException on non-numeric text and
            // OverflowException above 32767.
            ddl.DataSource = from tbl in DCDC.tblCityMasters.OrderBy(tbl => tbl.sCityName)
                             where tbl.nStateID == Convert.ToInt16(nStateID)
                             select tbl;
            ddl.DataTextField = "sCityName";
            ddl.DataValueField = "nCityID";
            ddl.DataBind();
            ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
        }

        public void fillStates(DropDownList ddl, string CountryId)
        {
            ddl.Items.Clear();
            // Same pattern as fillDistrict, but over states of one country, sorted by state name.
            ddl.DataSource = from tbl in DCDC.tblStateMasters.OrderBy(tbl => tbl.sStateName)
                             where tbl.nCountryId == Convert.ToInt16(CountryId)
                             select tbl;
            ddl.DataTextField = "sStateName";
            ddl.DataValueField = "nStateID";
            ddl.DataBind();
            ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
        }

        public void fillCountry(DropDownList ddl)
        {
            ddl.Items.Clear();
            ddl.DataSource = from tbl in DCDC.tblCountryMasters
                             select tbl;
            ddl.DataTextField = "sCountryName";
            ddl.DataValueField = "nCountryId";
            ddl.DataBind();
            ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
        }

        public void fillUserListBox(ListBox lstUser, string CompId)
        {
            // Lists users of one company, leaving out the login "Administrator". Guid.Parse throws
            // if CompId is not a valid GUID. No Items.Clear here, so the items are only replaced
            // as far as DataBind replaces them.
            lstUser.DataSource = from e in DCDC.tblUsers
                                 where e.uCompID == Guid.Parse(CompId) &&
                                 e.sLoginId != "Administrator"
                                 select new { e.nUserId, e.sLoginId };

            lstUser.DataTextField = "sLoginId";
            lstUser.DataValueField = "nUserId";
            lstUser.DataBind();
        }

        public void fillUserListBox(ListBox lstUser, string CompId, string Id)
        {
            // Lists the users who are members of group Id through tblUserGroups, again skipping
            // "Administrator"; the filter here is on the group only.
            lstUser.DataSource = from tbl in DCDC.tblUsers
                                 join
                                 tbl1 in DCDC.tblUserGroups on tbl.nUserId equals tbl1.nUserId
                                 where tbl1.nGroupId == Convert.ToInt32(Id) &&
                                 tbl.sLoginId != "Administrator"
                                 select new { tbl.nUserId, tbl.sLoginId };


            lstUser.DataTextField = "sLoginId";
            lstUser.DataValueField = "nUserId";
            lstUser.DataBind();
        }

        public void fillGroupListBox(ListBox lstGroup, string CompID)
        {
            // Groups owned by the company, in the order the database returns them.
            lstGroup.DataSource = from e in DCDC.tblGroups
                                  where e.uCompID == Guid.Parse(CompID)
                                  select new { e.nGroupId, e.sGroupName };
            lstGroup.DataTextField = "sGroupName";
            lstGroup.DataValueField = "nGroupId";
            lstGroup.DataBind();
        }

        public void fillGroupListBox(ListBox lstGroup, string CompID, string UId)
        {
            // Groups the user UId belongs to, found by joining groups to tblUserGroups on
            // nGroupId.
            lstGroup.DataSource = from tbl in DCDC.tblGroups
                                  join tbl1 in DCDC.tblUserGroups on tbl.nGroupId equals tbl1.nGroupId
                                  where tbl1.nUserId == Convert.ToInt32(UId)
                                  select new { tbl.nGroupId, tbl.sGroupName };
            lstGroup.DataTextField = "sGroupName";
            lstGroup.DataValueField = "nGroupId";
            lstGroup.DataBind();
        }

        public void fillFavoritesListBox(ListBox lstFavorites, string sFinyear, string Taxonomy)
        {
            // The first four characters of sFinyear are read as the starting year, e.g. "2013-14"
            // gives 2013. A shorter string makes Substring throw and non-digits make Convert
            // throw.
            int syear = Convert.ToInt32(sFinyear.Substring(0, 4));
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            clsDBOperation Cobj = new clsDBOperation();
            // Picks the menu table. CA with year 2014 or later always uses tblMenuCA1415 whatever
            // the session says; CA before 2014 uses tblMenuCA1415 only when TaxonomyType is "New",
            // else tblMenuCA; any other taxonomy uses tblMenu1415 for "New" and tblMenu otherwise.
            // The five branches cover every case, and each path reads Session["TaxonomyType"], so
            // it must be set or ToString throws.
            if (Taxonomy == "CA" && HttpContext.Current.Session["TaxonomyType"].ToString() != "New" && Convert.ToInt32(sFinyear.Substring(0, 4)) < 2014)
            {
                // Rows kept are those applied in 'B' or in the edition letter from
                // clsVersion.IsSAAS(), not default favourites, and whose display year range covers
                // syear, e.g. start 2012 and end NULL includes 2013. Ordering by nParentId puts
                // roots (parent 0) first.
                ds = Cobj.GetDataSet("SELECT *,sUrlPath AS Display from tblMenuCA WHERE (ApplyedIn = 'B' OR ApplyedIn = '" + (clsVersion.IsSAAS() ? "S" : "C") + "') AND IsDefaultFav = 0 AND ((DisplayStartYear <= '" + syear + "'  AND (DisplayEndYear IS NULL OR DisplayEndYear >= '" + syear + "'))) ORDER By nParentId , nMenuOrder  ASC ");
            }
            else if (Taxonomy == "CA" && Convert.ToInt32(sFinyear.Substring(0, 4)) >= 2014)
            {
                ds = Cobj.GetDataSet("SELECT *,sUrlPath AS Display from tblMenuCA1415 WHERE (ApplyedIn = 'B' OR ApplyedIn = '" + (clsVersion.IsSAAS() ? "S" : "C") + "') AND IsDefaultFav = 0 AND ((DisplayStartYear <= '" + syear + "'  AND (DisplayEndYear IS NULL OR DisplayEndYear >= '" + syear + "'))) ORDER By nParentId , nMenuOrder  ASC ");
            }
            else if (Taxonomy == "CA" && HttpContext.Current.Session["TaxonomyType"].ToString() == "New" && Convert.ToInt32(sFinyear.Substring(0, 4)) < 2014)
            {
                ds = Cobj.GetDataSet("SELECT *,sUrlPath AS Display from tblMenuCA1415 WHERE (ApplyedIn = 'B' OR ApplyedIn = '" + (clsVersion.IsSAAS() ? "S" : "C") + "') AND IsDefaultFav = 0 AND ((DisplayStartYear <= '" + syear + "'  AND (DisplayEndYear IS NULL OR DisplayEndYear >= '" + syear + "'))) ORDER By nParentId , nMenuOrder  ASC ");
            }
            else if (Taxonomy != "CA" && HttpContext.Current.Session["TaxonomyType"].ToString() == "New")
            {
                ds = Cobj.GetDataSet("SELECT *,sUrlPath AS Display from tblMenu1415 WHERE (ApplyedIn = 'B' OR ApplyedIn = '" + (clsVersion.IsSAAS() ? "S" : "C") + "') AND IsDefaultFav = 0 AND ((DisplayStartYear <= '" + syear + "'  AND (DisplayEndYear IS NULL OR DisplayEndYear >= '" + syear + "'))) ORDER By nParentId , nMenuOrder  ASC ");
            }
            else if (Taxonomy != "CA" && HttpContext.Current.Session["TaxonomyType"].ToString() != "New")
            {
                ds = Cobj.GetDataSet("SELECT *,sUrlPath AS Display from tblMenu WHERE (ApplyedIn = 'B' OR ApplyedIn = '" + (clsVersion.IsSAAS() ? "S" : "C") + "') AND IsDefaultFav = 0 AND ((DisplayStartYear <= '" + syear + "'  AND (DisplayEndYear IS NULL OR DisplayEndYear >= '" + syear + "'))) ORDER By nParentId , nMenuOrder  ASC ");
            }

            // With no menu rows the method returns before binding, so the list box keeps whatever
            // it held.
            if (ds.Tables[0].Rows.Count == 0)
                return;

            // The query's rows form a tree; this flattens it to leaf entries only.
            dt = getFavoritesListBox(ds);
            if (dt.Rows.Count > 0)
            {
                lstFavorites.DataSource = dt;
                lstFavorites.DataTextField = "sMenuName";
                lstFavorites.DataValueField = "nMenuID";
                lstFavorites.DataBind();
            }
        }

        /// <summary>
        /// Builds a two-column table of selectable entries. Each root row (nParentId "0") with a
        /// non-empty Display is a leaf and is added as is; a root whose Display is empty or DBNull
        /// is a branch, and getNestedMenu collects its descendants with the root name as a prefix.
        /// Rows that are not roots are only reached through that recursion.
        /// </summary>
        protected DataTable getFavoritesListBox(DataSet dsMenu)
        {
            DataTable dtFav = new DataTable();
            dtFav.Columns.Add("nMenuID", typeof(string));
            dtFav.Columns.Add("sMenuName", typeof(string));

            for (int i = 0; i < dsMenu.Tables[0].Rows.Count; i++)
            {
                // Ids are compared as strings, so the root marker must read exactly "0" after
                // ToString.
                if (dsMenu.Tables[0].Rows[i]["nParentId"].ToString() == "0")
                {
                    if (!string.IsNullOrEmpty(dsMenu.Tables[0].Rows[i]["Display"].ToString()))
                    {
                        DataRow newRow = dtFav.NewRow();
                        newRow["nMenuID"] = dsMenu.Tables[0].Rows[i]["nMenuID"];
                        newRow["sMenuName"] = dsMenu.Tables[0].Rows[i]["sMenuName"];

                        dtFav.Rows.Add(newRow);
                    }
                    else
                    {
                        getNestedMenu(dsMenu.Tables[0], dtFav, dsMenu.Tables[0].Rows[i]["nMenuID"].ToString(), dsMenu.Tables[0].Rows[i]["sMenuName"].ToString());
                    }
                }
            }
            return dtFav;
        }

        /// <summary>
        /// Scans every row of dtMain for children of menuId. A child with a Display value becomes a
        /// row labelled with the path so far plus its own name; a child without one is searched in
        /// turn with the longer path. Example: root 5 "Reports" with empty Display and child 7
        /// "Balance" with Display "b.aspx" yields the row ("7", "Reports»Balance"). A branch with
        /// no leaf below it adds nothing.
        /// </summary>
        protected void getNestedMenu(DataTable dtMain, DataTable dtFav, string menuId, string menuName)
        {
            for (int i = 0; i < dtMain.Rows.Count; i++)
            {
                if (dtMain.Rows[i]["nParentId"].ToString() == menuId)
                {
                    if (!string.IsNullOrEmpty(dtMain.Rows[i]["Display"].ToString()))
                    {
                        DataRow newRow = dtFav.NewRow();
                        newRow["nMenuID"] = dtMain.Rows[i]["nMenuID"];
                        // "»" separates each level of the path in the label shown to the user.
                        newRow["sMenuName"] = menuName + "»" + dtMain.Rows[i]["sMenuName"];

                        dtFav.Rows.Add(newRow);
                    }
                    else
                    {
                        getNestedMenu(dtMain, dtFav, dtMain.Rows[i]["nMenuID"].ToString(), menuName + "»" + dtMain.Rows[i]["sMenuName"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null passes through as null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Lists the menu entries a user has saved for a company and year. Every menu row comes
        /// back, and the LEFT JOIN fills the display column with the client row's nid only where a
        /// matching saved row exists. getFavoritesListBox finds that column under "Display" because
        /// DataTable column lookup ignores case when the name is unique. So a leaf counts only when
        /// saved; an unsaved leaf is treated as a branch, has no children and is dropped.
        /// </summary>
        public void fillFavoritesSelListBox(ListBox lstFavorites, string CompID, int nId, string sFinyear, string Taxonomy)
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            clsDBOperation Cobj = new clsDBOperation();
            // CompID and sFinyear go into quoted literals, so they are escaped; nId is an int and
            // is concatenated directly. The year test below still reads the raw sFinyear.
            string safeCompID = SqlEscape(CompID);
            string safeFinyear = SqlEscape(sFinyear);
            // Same five-way table choice and session precondition as fillFavoritesListBox, each
            // pairing a menu table with its own client-menu table.
            if (Taxonomy == "CA" && HttpContext.Current.Session["TaxonomyType"].ToString() != "New" && Convert.ToInt32(sFinyear.Substring(0, 4)) < 2014)
            {
                // Unlike fillFavoritesListBox, no edition, default-favourite or display-year
                // filter is applied here; the user, company and year conditions sit in the join so
                // unmatched menu rows still appear.
                ds = Cobj.GetDataSet("SELECT menu.sMenuName,menu.nMenuID,menu.nParentId,menu.nMenuOrder,MC.nid AS display FROM tblmenuCA menu LEFT JOIN tblMenuClientCA MC ON MC.nMenuId = menu.nMenuID AND MC.uCompId = '" + safeCompID + "' AND MC.nUserID = " + nId + " And sFinYear = '" + safeFinyear + "' ORDER By menu.nParentId , menu.nMenuOrder  ASC  ");
            }
            else if (Taxonomy == "CA" && Convert.ToInt32(sFinyear.Substring(0, 4)) >= 2014)
            {
                ds = Cobj.GetDataSet("SELECT menu.sMenuName,menu.nMenuID,menu.nParentId,menu.nMenuOrder,MC.nid AS display FROM tblmenuCA1415 menu LEFT JOIN tblMenuClientCA1415 MC ON MC.nMenuId = menu.nMenuID AND MC.uCompId = '" + safeCompID + "' AND MC.nUserID = " + nId + " And sFinYear = '" + safeFinyear + "' ORDER By menu.nParentId , menu.nMenuOrder  ASC  ");
            }
            else if (Taxonomy == "CA" && Convert.ToInt32(sFinyear.Substring(0, 4)) < 2014 && HttpContext.Current.Session["TaxonomyType"].ToString() == "New")
            {
                ds = Cobj.GetDataSet("SELECT menu.sMenuName,menu.nMenuID,menu.nParentId,menu.nMenuOrder,MC.nid AS display FROM tblmenuCA1415 menu LEFT JOIN tblMenuClientCA1415 MC ON MC.nMenuId = menu.nMenuID AND MC.uCompId = '" + safeCompID + "' AND MC.nUserID = " + nId + " And sFinYear = '" + safeFinyear + "' ORDER By menu.nParentId , menu.nMenuOrder  ASC  ");
            }
            else if (Taxonomy != "CA" && HttpContext.Current.Session["TaxonomyType"].ToString() == "New")
            {
                ds = Cobj.GetDataSet("SELECT menu.sMenuName,menu.nMenuID,menu.nParentId,menu.nMenuOrder,MC.nid AS display FROM tblmenu1415 menu LEFT JOIN tblMenuClient1415 MC ON MC.nMenuId = menu.nMenuID AND MC.uCompId = '" + safeCompID + "' AND MC.nUserID = " + nId + " And sFinYear = '" + safeFinyear + "' ORDER By menu.nParentId , menu.nMenuOrder  ASC  ");
            }
            else if (Taxonomy != "CA" && HttpContext.Current.Session["TaxonomyType"].ToString() != "New")
            {
                ds = Cobj.GetDataSet("SELECT menu.sMenuName,menu.nMenuID,menu.nParentId,menu.nMenuOrder,MC.nid AS display FROM tblmenu menu LEFT JOIN tblMenuClient MC ON MC.nMenuId = menu.nMenuID AND MC.uCompId = '" + safeCompID + "' AND MC.nUserID = " + nId + " And sFinYear = '" + safeFinyear + "' ORDER By menu.nParentId , menu.nMenuOrder  ASC  ");
            }

            // Returns without binding when the menu table is empty, leaving the list box as it
            // was.
            if (ds.Tables[0].Rows.Count == 0)
                return;

            dt = getFavoritesListBox(ds);
            if (dt.Rows.Count > 0)
            {
                lstFavorites.DataSource = dt;
                lstFavorites.DataTextField = "sMenuName";
                lstFavorites.DataValueField = "nMenuID";
                lstFavorites.DataBind();
            }
        }

        public void fillGroupsListBox(ListBox lstGroup, string CompID)
        {
            // Same company filter as fillGroupListBox, but sorted by nGroupId.
            lstGroup.DataSource = from e in DCDC.tblGroups
                                  where e.uCompID == Guid.Parse(CompID)
                                  orderby e.nGroupId
                                  select new { e.nGroupId, e.sGroupName };
            lstGroup.DataTextField = "sGroupName";
            lstGroup.DataValueField = "nGroupId";
            lstGroup.DataBind();
        }

        public object fillGroupRepeater()
        {
            // ToList runs the query at once, unlike the deferred queries returned by the other
            // repeater methods.
            return DCDC.tblSettingPermissions.ToList();
        }

        public object fillClientPermissionRepeater()
        {
            // Returns every permission with its stored read and write flags; the field names match
            // the columns of CreateDataTable so either form binds the same way.
            return from tbl in DCDC.tblClientPermissions
                   select new { tbl.nId, tbl.sPermission, tbl.bRead, tbl.bWrite };
        }

        /// <summary>
        /// Builds one row per permission for group gid across the active clients (nStatus 1) of
        /// company CId plus those stored with Guid.Empty. A permission is read or write if any such
        /// client grants it, e.g. client A with read only and client B with write only give read
        /// and write both true. When the group has no client permissions at all, the plain
        /// permission list is returned instead of the table.
        /// </summary>
        public object fillClientPermissionRepeater(string gid, Guid CId)
        {
            DataTable dt = CreateDataTable();


            var gp = from tbl in DCDC.tblGroupClientPermissions
                     where tbl.nGroupId == Convert.ToInt32(gid)
                     select tbl;
            // Client ids are loaded into an array once so the inner loop does not requery the
            // client list.
            var cids = DCDC.tblClientMasters.Where(CM => CM.nStatus == 1 && (CM.uCompID == CId || CM.uCompID == Guid.Empty)).Select(CM => CM.nClientId).ToArray();

            // Count() runs a query against the database; the group rows themselves are not used
            // beyond this test.
            if (gp.Count() == 0)
            {
                return from tbl in DCDC.tblClientPermissions
                       select new { tbl.nId, tbl.sPermission, tbl.bRead, tbl.bWrite };
            }

            // Permission ids are walked as 1..N, where N is the permission count, so the ids are
            // taken to run without gaps from 1; SingleOrDefault returns null for a missing id and
            // reading sPermission on it throws. Each permission costs one query per client.
            for (int i = 1; i <= DCDC.tblClientPermissions.Count(); i++)
            {
                int R = 0;
                int W = 0;
                DataRow dr = dt.NewRow();
                string gpname = DCDC.tblClientPermissions.SingleOrDefault(e => e.nId == i).sPermission.ToString();
                for (int clt = 0; clt < cids.Length; clt++)
                {

                    // Only the first matching row per client is read.
                    var gpcp = (from tbl in DCDC.tblGroupClientPermissions
                                where tbl.nGroupId == Convert.ToInt32(gid) &&
                                tbl.nClientId == cids[clt] && tbl.nPermissionId == i
                                select tbl).ToArray();
                    if (gpcp.Length != 0)
                    {
                        if (gpcp[0].bRead) R = 1;
                        if (gpcp[0].bWrite) W = 1;
                        // Once both flags are set, further clients cannot change the result, so
                        // the client loop stops.
                        if (R == 1 && W == 1)
                            break;
                    }
                }
                dr["nId"] = i.ToString();
                dr["sPermission"] = gpname;
                dr["bRead"] = R != 0;
                dr["bWrite"] = W != 0;
                dt.Rows.Add(dr);
            }

            return dt;
        }

        public object fillClientPermissionRepeater(string gid, string CId)
        {
            // Returns the raw group-client permission rows for one group and one client; both ids
            // throw on non-numeric text.
            return from tbl in DCDC.tblGroupClientPermissions
                   where tbl.nGroupId == Convert.ToInt32(gid) &&
                         tbl.nClientId == Convert.ToInt32(CId)
                   select tbl;
        }

        /// <summary>
        /// The column names match the anonymous fields of the permission query, so the table and
        /// the query bind to the same repeater fields; nId and sPermission keep the default string
        /// type.
        /// </summary>
        private DataTable CreateDataTable()
        {
            //Here we create a DataTable with four columns.
            DataTable table = new DataTable();

            DataColumn column;

            column = new DataColumn();
            column.ColumnName = "nId";
            table.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "sPermission";
            table.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "bRead";
            column.DataType = Type.GetType("System.Boolean");
            table.Columns.Add(column);

            column = new DataColumn();
            column.ColumnName = "bWrite";
            column.DataType = Type.GetType("System.Boolean");
            table.Columns.Add(column);

            return table;
        }

        public object fillClientMasterRepeater(Guid CId)
        {
            // Lists the same client set as fillClientPermissionRepeater, adding a bAllow column
            // that is false on every row.
            return from ClientMaster in DCDC.tblClientMasters
                   where ClientMaster.nStatus == 1 &&
                       (ClientMaster.uCompID == CId || ClientMaster.uCompID == Guid.Empty)
                   select new { ClientMasterId = ClientMaster.nClientId, ClientMaster.sClientCode, ClientMaster.sCompanyName, ClientMaster.sCIN, bAllow = false };
        }

        public tblAdvertise fillHomePageSettings(string CId)
        {
            // SingleOrDefault yields null when the company has no advertise row and throws when it
            // has more than one; Guid.Parse throws on an invalid CId.
            return DCDC.tblAdvertises.SingleOrDefault(e => e.uCompID == Guid.Parse(CId));
        }

        public string fillCompanyMessage(string CId)
        {
            // Here CId is matched against sCompanyId, a string key, not the uCompID GUID; the
            // result is null when no row matches and an exception when several do. fillCompanyName
            // and fillImageName use the same join and rules.
            return (from tbl in DCDC.tblAdvertises
                    join tbl1 in DCDC.tblCompanies on tbl.uCompID equals tbl1.uCompID
                    where tbl1.sCompanyId == CId
                    select tbl.sCompanyMess).SingleOrDefault();
        }

        public string fillCompanyName(string CId)
        {
            return (from tbl in DCDC.tblAdvertises
                    join tbl1 in DCDC.tblCompanies on tbl.uCompID equals tbl1.uCompID
                    where tbl1.sCompanyId == CId
                    select tbl.sCompanyName).SingleOrDefault();
        }

        public string fillImageName(string CId)
        {
            return (from tbl in DCDC.tblAdvertises
                    join tbl1 in DCDC.tblCompanies on tbl.uCompID equals tbl1.uCompID
                    where tbl1.sCompanyId == CId
                    select tbl.sLogoName).SingleOrDefault();
        }

        public bool CheckCompanyExist(string CId)
        {
            // Counting matches in the database answers whether any company carries this
            // sCompanyId.
            if (DCDC.tblCompanies.Where(e => e.sCompanyId == CId).Count() > 0)
            {
                return true;
            }
            return false;
        }

        public void FillTxContory(DropDownList ddl, bool IsDefault)
        {
            ddl.Items.Clear();
            // Countries sorted by name; the placeholder is added only when IsDefault is true.
            ddl.DataSource = from tbl in DCDC.tblTxCountryMasters.OrderBy(tbl => tbl.sCountryName)
                             select new { tbl.sCountryName, tbl.nCountryId };
            ddl.DataTextField = "sCountryName";
            ddl.DataValueField = "nCountryId";
            ddl.DataBind();
            if (IsDefault)
            {
                ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
            }
        }

        public void FillTxContory(DropDownList ddl, string sCountryName, bool IsDefault)
        {
            ddl.Items.Clear();
            // Only countries whose name equals sCountryName are listed, so the list holds the
            // matching rows alone, plus the placeholder if asked.
            ddl.DataSource = (from tbl in DCDC.tblTxCountryMasters
                              where tbl.sCountryName == sCountryName
                              select tbl).OrderBy(tbl => tbl.sCountryName)
                             .Select(tbl => new { tbl.sCountryName, tbl.nCountryId });
            ddl.DataTextField = "sCountryName";
            ddl.DataValueField = "nCountryId";
            ddl.DataBind();
            if (IsDefault)
            {
                ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
            }
        }

        public void FillTxState(DropDownList ddl, string iCountryId, bool IsDefault)
        {
            ddl.Items.Clear();
            // States of one country, sorted by state name; Convert.ToInt16 applies the same null,
            // format and range rules as in fillDistrict.
            ddl.DataSource = (from tbl in DCDC.tblTxStateMasters
                              where tbl.nCountryId == Convert.ToInt16(iCountryId)
                              select tbl).OrderBy(tbl => tbl.sStateName)
                             .Select(tbl => new { tbl.sStateName, tbl.nStateID });
            ddl.DataTextField = "sStateName";
            ddl.DataValueField = "nStateID";
            ddl.DataBind();
            if (IsDefault)
            {
                ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
            }
        }

        public void FillTxDistrict(DropDownList ddl, string iStateId, bool IsDefault)
        {
            ddl.Items.Clear();
            // Districts of one state, sorted by district name.
            ddl.DataSource = (from tbl in DCDC.tblTxDistrictMasters
                              where tbl.nStateID == Convert.ToInt16(iStateId)
                              select tbl).OrderBy(tbl => tbl.sDisName)
                             .Select(tbl => new { tbl.sDisName, tbl.nDisID });
            ddl.DataTextField = "sDisName";
            ddl.DataValueField = "nDisID";
            ddl.DataBind();
            if (IsDefault)
            {
                ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
            }
        }

        public void FillItemList(DropDownList ddl, int ListIndex, string DataTextField, string DataValueField)
        {
            ddl.Items.Clear();
            // Items of one list, in nListItemId order; the caller names the text and value fields,
            // which must be columns of tblListItems or DataBind throws.
            ddl.DataSource = (from tbl in DCDC.tblListItems
                              where tbl.nListId == ListIndex
                              select tbl).OrderBy(tbl => tbl.nListItemId);
            ddl.DataTextField = DataTextField;
            ddl.DataValueField = DataValueField;
            ddl.DataBind();
            ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
        }

        public void FillItemList(DropDownList ddl, int ListIndex)
        {
            ddl.Items.Clear();
            ddl.DataSource = (from tbl in DCDC.tblListItems
                              where tbl.nListId == ListIndex
                              select tbl).OrderBy(tbl => tbl.nListItemId);
            ddl.DataTextField = "sListItemName";
            ddl.DataValueField = "nListItemId";
            ddl.DataBind();
            ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
        }

        public void FillItemList(RadioButtonList rb, int ListIndex)
        {
            rb.Items.Clear();
            // Same query as the drop-down versions, but a radio list gets no placeholder item.
            rb.DataSource = (from tbl in DCDC.tblListItems
                             where tbl.nListId == ListIndex
                             select tbl).OrderBy(tbl => tbl.nListItemId);
            rb.DataTextField = "sListItemName";
            rb.DataValueField = "nListItemId";
            rb.DataBind();
        }

        public void FillItemList(DropDownList ddl, int ListIndex, bool IsDefault)
        {
            ddl.Items.Clear();
            ddl.DataSource = (from tbl in DCDC.tblListItems
                              where tbl.nListId == ListIndex
                              select tbl).OrderBy(tbl => tbl.nListItemId);
            ddl.DataTextField = "sListItemName";
            ddl.DataValueField = "nListItemId";
            ddl.DataBind();
            // Same as the two-argument overload except that IsDefault false leaves out the
            // placeholder.
            if (IsDefault)
            {
                ddl.Items.Insert(0, new ListItem("-- Select One --", "0"));
            }
        }
    }
}
