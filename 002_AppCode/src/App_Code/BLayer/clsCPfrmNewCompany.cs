using System;

namespace BLayer
{
    // The home-page settings of a company, as the new-company form gives them.
    public class clsCPfrmNewCompany
    {
        public Guid uCompID { get; set; }
        public string sCompanyName { get; set; }
        public string sCompanyMess { get; set; }
        public string sLogoName { get; set; }
    }
}
