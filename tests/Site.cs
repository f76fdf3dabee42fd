using System;
using System.Configuration;
using System.Reflection;
using System.Data;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The request and session that the site's code reads, and the database rows a test needs.
static class Site
{
    /// <summary>
    /// This holds the configuration system that was loaded from the tests' App.config.
    /// </summary>
    static readonly object configSystem;

    // Outside a web host System.Web's configuration system finds no Web.config: the tests keep their App.config.
    static Site()
    {
        FieldInfo system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);
        configSystem = system.GetValue(null);
        // Creating the first HttpContext installs System.Web's configuration system, and the next
        // line puts the saved one back.
        new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));
        system.SetValue(null, configSystem);
    }

    public static HttpSessionState Request(string query = "")
    {
        // A new context on each call keeps the query string and session of one call out of the
        // next.
        HttpContext ctx = new HttpContext(new HttpRequest("", "http://localhost/", query), new HttpResponse(TextWriter.Null));
        // Outside a host no session module runs, so an in-process session is attached by hand.
        SessionStateUtility.AddHttpSessionStateToContext(ctx, new HttpSessionStateContainer("id", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
        HttpContext.Current = ctx;
        return ctx.Session;
    }

    // An appSetting, set in the configuration that the tests' process has loaded.
    public static void Setting(string key, string value)
    {
        Configuration config = (Configuration)configSystem.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(configSystem);
        // The key must already exist in App.config, or Settings[key] is null. The file on disk is
        // never written.
        config.AppSettings.Settings[key].Value = value;
    }

    public static void Sql(string sql)
    {
        new clsDBOperation().ExecuteNonQuery(sql);
    }

    public static DataRow Row(string sql)
    {
        DataTable table = new clsDBOperation().GetDataSet(sql).Tables[0];
        return table.Rows.Count == 0 ? null : table.Rows[0];
    }
}
