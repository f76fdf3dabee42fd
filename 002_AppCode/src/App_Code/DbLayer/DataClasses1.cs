/*
 * Maps the application's tables to LINQ to SQL entity classes and exposes each one as a queryable
 * table on one data context. Each context gets its own fresh connection from
 * clsDBOperation.CreateConnection. The attribute-based mapping is read into one static source that
 * every context shares. The entities carry only [Table] and [Column] attributes, with no
 * associations, so related rows, such as a city's state or a group's permissions, must be joined
 * by hand on the plain key columns. Changes made through the tables reach the database only when
 * SubmitChanges is called on the context.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DbLayer
{
    // LINQ to SQL context of the eXBace database, on the connection configured for clsDBOperation.
    public class DataClasses1DataContext : DataContext
    {
        /// <summary>
        /// Static, so the metadata that AttributeMappingSource builds from the [Table] and [Column]
        /// attributes is built once and reused by every context instance instead of being rebuilt
        /// for each one.
        /// </summary>
        static readonly MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Each new context owns an unopened connection from the configured provider. LINQ to SQL
        /// opens it for each query or SubmitChanges and closes it afterwards, so an idle context
        /// holds no open connection.
        /// </summary>
        public DataClasses1DataContext() : base(clsDBOperation.CreateConnection(), mappingSource)
        {
        }

        /// <summary>
        /// Queries on these tables are translated to SQL and run only when enumerated.
        /// InsertOnSubmit and DeleteOnSubmit only queue changes, which are written when
        /// SubmitChanges is called.
        /// </summary>
        public Table<tblGroup> tblGroups { get { return GetTable<tblGroup>(); } }
        public Table<tblScrQuestion> tblScrQuestions { get { return GetTable<tblScrQuestion>(); } }
        public Table<tblCompany> tblCompanies { get { return GetTable<tblCompany>(); } }
        public Table<tblCityMaster> tblCityMasters { get { return GetTable<tblCityMaster>(); } }
        public Table<tblStateMaster> tblStateMasters { get { return GetTable<tblStateMaster>(); } }
        public Table<tblCountryMaster> tblCountryMasters { get { return GetTable<tblCountryMaster>(); } }
        public Table<tblUser> tblUsers { get { return GetTable<tblUser>(); } }
        public Table<tblUserGroup> tblUserGroups { get { return GetTable<tblUserGroup>(); } }
        public Table<tblSettingPermission> tblSettingPermissions { get { return GetTable<tblSettingPermission>(); } }
        public Table<tblClientPermission> tblClientPermissions { get { return GetTable<tblClientPermission>(); } }
        public Table<tblGroupClientPermission> tblGroupClientPermissions { get { return GetTable<tblGroupClientPermission>(); } }
        public Table<tblClientMaster> tblClientMasters { get { return GetTable<tblClientMaster>(); } }
        public Table<tblAdvertise> tblAdvertises { get { return GetTable<tblAdvertise>(); } }
        public Table<tblTxCountryMaster> tblTxCountryMasters { get { return GetTable<tblTxCountryMaster>(); } }
        public Table<tblTxStateMaster> tblTxStateMasters { get { return GetTable<tblTxStateMaster>(); } }
        public Table<tblTxDistrictMaster> tblTxDistrictMasters { get { return GetTable<tblTxDistrictMaster>(); } }
        public Table<tblListItem> tblListItems { get { return GetTable<tblListItem>(); } }
        public Table<tblMCA401000_DetailsOfRelatedPartyTransaction> tblMCA401000_DetailsOfRelatedPartyTransactions { get { return GetTable<tblMCA401000_DetailsOfRelatedPartyTransaction>(); } }
        public Table<tblMCA401000_Detailsofamountandnatureofrelatedpartytransaction> tblMCA401000_Detailsofamountandnatureofrelatedpartytransactions { get { return GetTable<tblMCA401000_Detailsofamountandnatureofrelatedpartytransaction>(); } }
    }

    /// <summary>
    /// A [Column] with no Name maps to the column named exactly like the property, so renaming a
    /// property changes the SQL column it binds to unless Name is added.
    /// </summary>
    [Table(Name = "tblGroups")]
    public class tblGroup
    {
        /// <summary>
        /// IsDbGenerated keys are left out of the INSERT and read back after SubmitChanges, so a
        /// value set before the insert is ignored and the new id appears on the object afterwards.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nGroupId { get; set; }
        [Column] public string sGroupName { get; set; }
        [Column] public Guid uCompID { get; set; }
    }

    [Table(Name = "tblScrQuestions")]
    public class tblScrQuestion
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nScrQestionId { get; set; }
        [Column] public string sScrQuestion { get; set; }
    }

    [Table(Name = "tblCompanies")]
    public class tblCompany
    {
        /// <summary>
        /// The database does not generate this key, so the caller must assign the Guid before
        /// InsertOnSubmit. Inserting two entities with the same Guid in one context raises a
        /// duplicate-key error.
        /// </summary>
        [Column(IsPrimaryKey = true)] public Guid uCompID { get; set; }
        [Column] public string sCompanyName { get; set; }
        [Column] public string sCompanyId { get; set; }
    }

    [Table(Name = "tblCityMasters")]
    public class tblCityMaster
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nCityID { get; set; }
        [Column] public string sCityName { get; set; }
        /// <summary>
        /// This column and nCountryId on tblStateMaster form the chain from city to state to
        /// country. No association is mapped, so the chain is followed only through explicit joins.
        /// </summary>
        [Column] public int nStateID { get; set; }
    }

    [Table(Name = "tblStateMasters")]
    public class tblStateMaster
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nStateID { get; set; }
        [Column] public string sStateName { get; set; }
        [Column] public int nCountryId { get; set; }
    }

    [Table(Name = "tblCountryMasters")]
    public class tblCountryMaster
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nCountryId { get; set; }
        [Column] public string sCountryName { get; set; }
    }

    [Table(Name = "tblUsers")]
    public class tblUser
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nUserId { get; set; }
        [Column] public Guid uCompID { get; set; }
        [Column] public string sLoginId { get; set; }
    }

    [Table(Name = "tblUserGroups")]
    public class tblUserGroup
    {
        /// <summary>
        /// The two key columns form a composite primary key, so the pair identifies a row, for
        /// example user 5 in group 2, and a user can appear in a given group at most once.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int nUserId { get; set; }
        [Column(IsPrimaryKey = true)] public int nGroupId { get; set; }
    }

    [Table(Name = "tblSettingPermissions")]
    public class tblSettingPermission
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nId { get; set; }
        [Column] public string sPermission { get; set; }
    }

    [Table(Name = "tblClientPermissions")]
    public class tblClientPermission
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nId { get; set; }
        [Column] public string sPermission { get; set; }
        /// <summary>
        /// Non-nullable bool and int properties cannot take a database NULL, so materializing a row
        /// with NULL in such a column fails.
        /// </summary>
        [Column] public bool bRead { get; set; }
        [Column] public bool bWrite { get; set; }
    }

    [Table(Name = "tblGroupClientPermissions")]
    public class tblGroupClientPermission
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nId { get; set; }
        /// <summary>
        /// One row gives a group read and write flags for one permission on one client. The three
        /// ids are plain int columns with no association, so nothing in this mapping checks that
        /// they point at existing rows.
        /// </summary>
        [Column] public int nGroupId { get; set; }
        [Column] public int nClientId { get; set; }
        [Column] public int nPermissionId { get; set; }
        [Column] public bool bRead { get; set; }
        [Column] public bool bWrite { get; set; }
    }

    [Table(Name = "tblClientMasters")]
    public class tblClientMaster
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nClientId { get; set; }
        [Column] public Guid uCompID { get; set; }
        [Column] public int nStatus { get; set; }
        [Column] public string sClientCode { get; set; }
        [Column] public string sCompanyName { get; set; }
        [Column] public string sCIN { get; set; }
    }

    [Table(Name = "tblAdvertises")]
    public class tblAdvertise
    {
        /// <summary>
        /// Keyed by the company Guid, so each company has at most one row. Its four columns line up
        /// one-for-one with the properties of BLayer.clsCPfrmNewCompany.
        /// </summary>
        [Column(IsPrimaryKey = true)] public Guid uCompID { get; set; }
        [Column] public string sCompanyName { get; set; }
        [Column] public string sCompanyMess { get; set; }
        [Column] public string sLogoName { get; set; }
    }

    /// <summary>
    /// This country-state-district chain uses its own tables. Nothing in the mapping ties them to
    /// tblCountryMasters or tblStateMasters.
    /// </summary>
    [Table(Name = "tblTxCountryMasters")]
    public class tblTxCountryMaster
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nCountryId { get; set; }
        [Column] public string sCountryName { get; set; }
    }

    [Table(Name = "tblTxStateMasters")]
    public class tblTxStateMaster
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nStateID { get; set; }
        [Column] public string sStateName { get; set; }
        [Column] public int nCountryId { get; set; }
    }

    [Table(Name = "tblTxDistrictMasters")]
    public class tblTxDistrictMaster
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nDisID { get; set; }
        [Column] public string sDisName { get; set; }
        [Column] public int nStateID { get; set; }
    }

    [Table(Name = "tblListItems")]
    public class tblListItem
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nListItemId { get; set; }
        /// <summary>
        /// No list table is mapped in this context, so a list's items are found only by filtering
        /// on nListId.
        /// </summary>
        [Column] public int nListId { get; set; }
        [Column] public string sListItemName { get; set; }
    }

    [Table(Name = "tblMCA401000_DetailsOfRelatedPartyTransactions")]
    public class tblMCA401000_DetailsOfRelatedPartyTransaction
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nId { get; set; }
        /// <summary>
        /// Rows are scoped by company, client, sFinYear and nIsConsolidate. A query for one client
        /// and year must filter on all four, or rows from other companies, clients or years mix in.
        /// </summary>
        [Column] public Guid uCompID { get; set; }
        [Column] public int nClientId { get; set; }
        [Column] public string sFinYear { get; set; }
        [Column] public int nIsConsolidate { get; set; }
        [Column] public int uInsertBy { get; set; }
        [Column] public string NameOfRelatedParty { get; set; }
        [Column] public string DescriptionOfRelationshipWithRelatedParty { get; set; }
    }

    [Table(Name = "tblMCA401000_Detailsofamountandnatureofrelatedpartytransactions")]
    public class tblMCA401000_Detailsofamountandnatureofrelatedpartytransaction
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int nId { get; set; }
        [Column] public Guid uCompID { get; set; }
        [Column] public int nClientId { get; set; }
        [Column] public string sFinYear { get; set; }
        [Column] public int nIsConsolidate { get; set; }
        [Column] public int uInsertBy { get; set; }
        /// <summary>
        /// A plain int with no association, so any link between these rows and another table's nId
        /// is kept only by the code that writes them.
        /// </summary>
        [Column] public int nMasterId { get; set; }
        [Column] public string DescriptionOfNatureOfTransactionWithRelatedParty { get; set; }
        /// <summary>
        /// The only nullable numeric column here: decimal? lets a NULL amount read back as null
        /// instead of failing, so callers must handle a missing amount.
        /// </summary>
        [Column] public decimal? AmountOfTransactionWithRelatedParty { get; set; }
    }
}
