// Stand-in for System.Data.SqlClient: SQL Server cannot be had here. It keeps only the members the
// pages call and hands each statement to SQLite through Mono.Data.Sqlite, after turning the T-SQL
// the pages use into SQLite's. The connection string's database maps to App_Data/<name>.db, which
// is created from App_Data/<name>.sql when it does not exist yet.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        private static readonly object createLock = new object();

        internal readonly SqliteConnection Sqlite;

        static SqlConnection()
        {
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
            SqliteFunction.RegisterFunction(typeof(DateDiffDayFunction));
            SqliteFunction.RegisterFunction(typeof(DateAddDayFunction));
            SqliteFunction.RegisterFunction(typeof(ConvertIntFunction));
            SqliteFunction.RegisterFunction(typeof(FormatFunction));
        }

        /// <summary>
        /// Unlike System.Data.SqlClient, which reads no files and accepts a string without a
        /// database name, this constructor needs Initial Catalog or Database and builds the
        /// database file at once, before Open is called; with neither key, database stays null and
        /// ToString throws.
        /// </summary>
        public SqlConnection(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object database;
            if (!builder.TryGetValue("Initial Catalog", out database)) builder.TryGetValue("Database", out database);
            string basePath = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", database.ToString());
            lock (createLock)
            {
                if (!File.Exists(basePath + ".db")) CreateDatabase(basePath);
            }
            Sqlite = new SqliteConnection("Data Source=" + basePath + ".db;Default Timeout=30");
        }

        private static void CreateDatabase(string basePath)
        {
            string schema = Regex.Replace(File.ReadAllText(basePath + ".sql"),
                @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            string newFile = basePath + ".new.db";
            File.Delete(newFile);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + newFile))
            using (SqliteCommand command = new SqliteCommand(schema, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            File.Move(newFile, basePath + ".db");
        }

        public void Open() { Sqlite.Open(); }

        public void Close() { Sqlite.Close(); }

        public void Dispose() { Sqlite.Dispose(); }
    }

    public class SqlCommand : IDisposable
    {
        private static readonly KeyValuePair<Regex, string>[] dialect =
        {
            Rule(@"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()"),
            Rule(@"\bDATEDIFF\s*\(\s*DAY\s*,", "TSQL_DATEDIFF_DAY("),
            Rule(@"\bDATEADD\s*\(\s*DAY\s*,", "TSQL_DATEADD_DAY("),
            Rule(@"\bCONVERT\s*\(\s*INT\s*,", "TSQL_CONVERT_INT("),
            Rule(@"\bFORMAT\s*\(", "TSQL_FORMAT("),
            Rule(@"\bGETDATE\s*\(", "TSQL_GETDATE("),
            Rule(@"\bDELETE\s+(?!FROM\b)", "DELETE FROM "),
        };

        private static readonly Regex shortDate = new Regex(@"^(\d{4})-(\d{1,2})-(\d{1,2})(?: (\d{1,2}):(\d{2}):(\d{2}))?$");

        public SqlCommand() { Parameters = new SqlParameterCollection(); }

        public SqlCommand(string commandText, SqlConnection connection) : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        public SqlParameterCollection Parameters { get; private set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = ToSqlite()) return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = ToSqlite()) return command.ExecuteScalar();
        }

        public void Dispose() { }

        internal SqliteCommand ToSqlite()
        {
            string sql = CommandText;
            foreach (KeyValuePair<Regex, string> rule in dialect) sql = rule.Key.Replace(sql, rule.Value);
            SqliteCommand command = new SqliteCommand(sql, Connection.Sqlite);
            foreach (KeyValuePair<string, object> parameter in Parameters.Values)
            {
                command.Parameters.Add(new SqliteParameter(parameter.Key, AsSqlServerValue(parameter.Value)));
            }
            return command;
        }

        private static KeyValuePair<Regex, string> Rule(string pattern, string replacement)
        {
            return new KeyValuePair<Regex, string>(new Regex(pattern, RegexOptions.IgnoreCase), replacement);
        }

        /// <summary>
        /// SQL Server turns a date string such as '2026-1-5 00:00:00' into a datetime before it
        /// compares; SQLite compares text, so such a string is written the way the dates are stored.
        /// </summary>
        private static object AsSqlServerValue(object value)
        {
            if (value == null) return DBNull.Value;
            Match m = shortDate.Match(value as string ?? "");
            if (!m.Success) return value;
            string date = m.Groups[1].Value + "-" + m.Groups[2].Value.PadLeft(2, '0') + "-" + m.Groups[3].Value.PadLeft(2, '0');
            if (!m.Groups[4].Success) return date;
            return date + " " + m.Groups[4].Value.PadLeft(2, '0') + ":" + m.Groups[5].Value + ":" + m.Groups[6].Value;
        }
    }

    public class SqlParameterCollection
    {
        internal readonly List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// Returns nothing, unlike the library's AddWithValue, which returns the new SqlParameter;
        /// a null value is later sent as DBNull, where SQL Server would report the parameter as not
        /// supplied.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(new KeyValuePair<string, object>(parameterName, value));
        }
    }

    public class SqlDataAdapter : IDisposable
    {
        private readonly SqlCommand selectCommand;

        public SqlDataAdapter(SqlCommand selectCommand) { this.selectCommand = selectCommand; }

        public int Fill(DataTable dataTable)
        {
            using (SqliteCommand command = selectCommand.ToSqlite())
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
            {
                return adapter.Fill(dataTable);
            }
        }

        public void Dispose() { }
    }

    // The T-SQL functions the pages' SQL calls. Dates arrive as stored text and leave in the same
    // form, so that they compare and sort as SQLite text.
    internal static class TSql
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

        /// <summary>Like SQL Server, an empty string converts to 1900-01-01.</summary>
        internal static DateTime ToDate(object value)
        {
            if (value is DateTime) return (DateTime)value;
            return value.ToString() == "" ? new DateTime(1900, 1, 1) : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
        }

        internal static bool IsNull(object[] args)
        {
            return Array.Exists(args, a => a == null || a is DBNull);
        }
    }

    [SqliteFunction(Name = "TSQL_GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
    internal class GetDateFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return DateTime.Now.ToString(TSql.DateFormat, CultureInfo.InvariantCulture);
        }
    }

    [SqliteFunction(Name = "TSQL_DATEDIFF_DAY", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class DateDiffDayFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (TSql.IsNull(args)) return null;
            return (long)(TSql.ToDate(args[1]).Date - TSql.ToDate(args[0]).Date).TotalDays;
        }
    }

    [SqliteFunction(Name = "TSQL_DATEADD_DAY", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class DateAddDayFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (TSql.IsNull(args)) return null;
            return TSql.ToDate(args[1]).AddDays(Convert.ToDouble(args[0], CultureInfo.InvariantCulture)).ToString(TSql.DateFormat, CultureInfo.InvariantCulture);
        }
    }

    [SqliteFunction(Name = "TSQL_CONVERT_INT", Arguments = 1, FuncType = FunctionType.Scalar)]
    internal class ConvertIntFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (TSql.IsNull(args)) return null;
            string text = args[0].ToString().Trim();
            // The value is rounded through decimal, so 13.5 gives 14 by rounding to even, unlike
            // SQL Server, whose CONVERT to INT truncates it to 13.
            return text == "" ? 0L : Convert.ToInt64(Convert.ToDecimal(text, CultureInfo.InvariantCulture));
        }
    }

    [SqliteFunction(Name = "TSQL_FORMAT", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class FormatFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (TSql.IsNull(args)) return null;
            // The first argument is always read as a date, so a number fails to parse here, unlike
            // SQL Server's FORMAT, which formats numbers too.
            return TSql.ToDate(args[0]).ToString(args[1].ToString(), CultureInfo.CurrentCulture);
        }
    }
}
