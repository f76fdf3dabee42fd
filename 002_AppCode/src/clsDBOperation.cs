/*
 * Builds provider-neutral ADO.NET connections and commands from one configured connection string.
 * It uses them to fill DataSets or to run non-query statements and stored procedures. Each public
 * call creates, uses and disposes its own connection, so calls share no connection or transaction.
 */
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;

// Runs the site's SQL and stored procedures on the connection string "eXBaceConnectionString",
// through the ADO.NET provider that its providerName names.
public class clsDBOperation
{
    public static DbConnection CreateConnection()
    {
        // Gives null if the entry is missing, and the next line then throws
        // NullReferenceException.
        ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["eXBaceConnectionString"];
        DbConnection con = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
        con.ConnectionString = setting.ConnectionString;
        return con;
    }

    private static DbCommand CreateCommand(string name, CommandType type, Hashtable parameters)
    {
        DbCommand cmd = CreateConnection().CreateCommand();
        cmd.CommandText = name;
        cmd.CommandType = type;
        if (parameters != null)
        {
            foreach (DictionaryEntry entry in parameters)
            {
                DbParameter param = cmd.CreateParameter();
                // Hashtable keys are given without the @, so key nUserId becomes parameter
                // @nUserId. Null values are sent as DBNull, which makes the parameter SQL NULL.
                param.ParameterName = "@" + entry.Key;
                param.Value = entry.Value ?? System.DBNull.Value;
                cmd.Parameters.Add(param);
            }
        }
        return cmd;
    }

    public DataSet GetDataSet(string sql)
    {
        return GetDataSet(sql, CommandType.Text, null, "Table");
    }

    public DataSet GetDataSet(string name, CommandType type, Hashtable parameters)
    {
        return GetDataSet(name, type, parameters, "Table");
    }

    public DataSet GetDataSet(string name, CommandType type, Hashtable parameters, string tableName)
    {
        DataSet ds = new DataSet();
        using (DbCommand cmd = CreateCommand(name, type, parameters))
        using (DbConnection con = cmd.Connection)
        {
            // Fill opens the closed connection itself and closes it afterwards, so no Open is
            // needed here, unlike in ExecuteNonQuery below.
            DbDataAdapter adapter = DbProviderFactories.GetFactory(con).CreateDataAdapter();
            adapter.SelectCommand = cmd;
            adapter.Fill(ds, tableName);
        }
        return ds;
    }

    public int ExecuteNonQuery(string sql)
    {
        return ExecuteNonQuery(sql, CommandType.Text, null);
    }

    public int ExecuteNonQuery(string name, CommandType type, Hashtable parameters)
    {
        using (DbCommand cmd = CreateCommand(name, type, parameters))
        using (DbConnection con = cmd.Connection)
        {
            con.Open();
            return cmd.ExecuteNonQuery();
        }
    }
}
