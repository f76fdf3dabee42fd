using System.Configuration;

// The edition and product that the site's appSettings name.
public class clsVersion
{
    // The online SAAS edition (appSetting "Version" = "SAAS") rather than the client edition.
    public static bool IsSAAS()
    {
        return ConfigurationManager.AppSettings["Version"] == "SAAS";
    }

    public static string GetProductName()
    {
        return ConfigurationManager.AppSettings["ProductName"];
    }
}
