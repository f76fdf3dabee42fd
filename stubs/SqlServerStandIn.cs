// Stand-in for SQL Server, which can't run here: an ADO.NET provider that hands the project's T-SQL
// to MariaDB (sql_mode=MSSQL) through MySqlConnector, rewriting the few T-SQL forms that MariaDB refuses.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class Factory : DbProviderFactory
    {
        public static readonly Factory Instance = new Factory();

        public override DbConnection CreateConnection() { return new Connection(); }
        public override DbCommand CreateCommand() { return new Command(); }
        public override DbParameter CreateParameter() { return new MySqlParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new Adapter(); }
    }

    sealed class Adapter : DbDataAdapter
    {
    }

    public sealed class Connection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();

        public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }
        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        // LINQ to SQL picks its SQL Server 2008 mode from this.
        public override string ServerVersion { get { return "10.50.0000"; } }
        public override ConnectionState State { get { return Inner.State; } }
        protected override DbProviderFactory DbProviderFactory { get { return Factory.Instance; } }

        public override void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public override void Open() { Inner.Open(); }
        public override void Close() { Inner.Close(); }
        protected override DbCommand CreateDbCommand() { return new Command { Connection = this }; }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new Transaction(this, Inner.BeginTransaction(isolationLevel));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    // A transaction that reports the wrapping connection, as LINQ to SQL requires.
    sealed class Transaction : DbTransaction
    {
        readonly Connection connection;
        internal readonly MySqlTransaction Inner;

        public Transaction(Connection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }
    }

    public sealed class Command : DbCommand
    {
        readonly MySqlCommand inner = new MySqlCommand();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }

        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Does nothing in this stub, whereas SqlClient's SqlCommand.Prepare creates a prepared
        /// version of the command on the server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Ready().ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Ready().ExecuteReader(behavior); }

        MySqlCommand Ready()
        {
            inner.Connection = ((Connection)DbConnection).Inner;
            Transaction transaction = DbTransaction as Transaction;
            inner.Transaction = transaction == null ? null : transaction.Inner;
            inner.CommandType = CommandType.Text;
            // Stored procedures run as a CALL text statement, and other text is rewritten first.
            // SqlClient, by contrast, sends a procedure call with just the given parameters and
            // sends text commands unchanged.
            inner.CommandText = CommandType == CommandType.StoredProcedure ? Call() : Rewrite(CommandText);
            return inner;
        }

        // SQL Server fills the parameters a call leaves out from their defaults; here they are null.
        string Call()
        {
            List<string> arguments = new List<string>();
            using (MySqlCommand names = new MySqlCommand("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name ORDER BY ORDINAL_POSITION", inner.Connection, inner.Transaction))
            {
                names.Parameters.AddWithValue("@name", CommandText);
                using (MySqlDataReader reader = names.ExecuteReader())
                    while (reader.Read())
                        arguments.Add(inner.Parameters.Contains("@" + reader.GetString(0)) ? "@" + reader.GetString(0) : "NULL");
            }
            return "CALL " + CommandText + "(" + string.Join(",", arguments) + ")";
        }

        const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        static string Rewrite(string sql)
        {
            // ISNULL(column, '') has the column's type: a null date reads back as 1900-01-01.
            sql = Regex.Replace(sql, @"\bISNULL\(\s*(\w+)\s*,\s*''\s*\)", "IFNULL($1, IF((SELECT MAX(DATA_TYPE) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND COLUMN_NAME = '$1') IN ('date', 'datetime'), '1900-01-01', ''))", Options);
            sql = Regex.Replace(sql, @"\bISNULL\(", "IFNULL(", Options);
            sql = Regex.Replace(sql, @"^\s*IF\s+EXISTS\s*(\(.*\))\s*BEGIN\s(.*)\sEND\s*$", "BEGIN NOT ATOMIC IF EXISTS $1 THEN $2; END IF; END", Options);
            return Regex.Replace(sql, @"\s+SELECT CONVERT\(Int,\s*SCOPE_IDENTITY\(\)\)", "; SELECT CAST(LAST_INSERT_ID() AS INT)", Options);
        }
    }
}
