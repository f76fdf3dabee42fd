using System.Data.SqlClient;
using System.Configuration.Provider;


namespace BLayer
{
    public class clsFrmAdvertise
    {
        DbLayer.DataClasses1DataContext DCDC = new DbLayer.DataClasses1DataContext();
        clsPropertiesFunction clsPropFunc = new clsPropertiesFunction();
        public void Save(clsCPfrmNewCompany Prop)
        {
           
        }

    }

}
