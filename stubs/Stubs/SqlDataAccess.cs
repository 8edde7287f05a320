// Stand-in for Westwind.Utilities.Data.SqlDataAccess of the maker's utility library, which is not
// used here. There is no SQL Server on this machine: the database named in the connection string
// is opened as a SQLite file in the current folder (database=Weblog gives Weblog.db).
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Westwind.Utilities.Data
{
    public class SqlDataAccess
    {
        DbProviderFactory factory = DbProviderFactories.GetFactory("Mono.Data.Sqlite");
        string connectionString;

        public SqlDataAccess(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            this.connectionString = "Data Source=" + builder["database"] + ".db";
        }

        public DbParameter CreateParameter(string name, object value)
        {
            DbParameter parm = factory.CreateParameter();
            parm.ParameterName = name;
            parm.Value = value;
            return parm;
        }

        public DataSet ExecuteDataSet(string tableName, string sql, params DbParameter[] parameters)
        {
            // T-SQL's "select top N ..." is SQLite's "select ... limit N"
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;

            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = connectionString;
                DbDataAdapter adapter = factory.CreateDataAdapter();
                adapter.SelectCommand = conn.CreateCommand();
                adapter.SelectCommand.CommandText = sql;
                adapter.SelectCommand.Parameters.AddRange(parameters);

                DataSet ds = new DataSet();
                adapter.Fill(ds, tableName);
                return ds;
            }
        }
    }
}
