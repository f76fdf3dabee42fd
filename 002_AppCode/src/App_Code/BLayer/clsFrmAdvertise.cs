/*
 * Saves one advertise row per company: Save finds the row by company ID, creates and queues it
 * when absent, copies the name, message and logo fields, then submits.
 */
using System.Data.SqlClient;
using System.Configuration.Provider;
using System.Linq;


namespace BLayer
{
    public class clsFrmAdvertise
    {
        DbLayer.DataClasses1DataContext DCDC = new DbLayer.DataClasses1DataContext();
        clsPropertiesFunction clsPropFunc = new clsPropertiesFunction();
        public void Save(clsCPfrmNewCompany Prop)
        {
            // SingleOrDefault throws if more than one row has this company ID.
            DbLayer.tblAdvertise Advertise = DCDC.tblAdvertises.SingleOrDefault(e => e.uCompID == Prop.uCompID);
            if (Advertise == null)
            {
                Advertise = new DbLayer.tblAdvertise { uCompID = Prop.uCompID };
                DCDC.tblAdvertises.InsertOnSubmit(Advertise);
            }
            Advertise.sCompanyName = Prop.sCompanyName;
            Advertise.sCompanyMess = Prop.sCompanyMess;
            Advertise.sLogoName = Prop.sLogoName;
            // Writes either the queued insert or the changed fields of the existing row.
            DCDC.SubmitChanges();
        }

    }

}
