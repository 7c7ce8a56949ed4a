using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;
using Mono.Data.Sqlite;
using Welririx.Core.Business;

namespace Welririx.Core.Data
{
	/// <summary>
	/// The SQLite store. One provider serves an HTTP request (or a thread outside of one); it
	/// opens the database for each statement, and keeps it open while a transaction runs. A
	/// missing database file is created from schema.sql and seed.sql of the script folder.
	/// </summary>
	public class DataProvider
	{
		#region Fields
		private const string m_ITEMKEY = "Welririx.Core.Data.DataProvider";
		internal const long m_DUPLICATE = 6011;
		internal const long m_CONSTRAINT = 6007;
		private const long m_FAILED = 6000;

		private static readonly object m_Lock = new object();
		private static string m_sDatabasePath;
		private static string m_sScriptFolder;
		[ThreadStatic]
		private static DataProvider m_ThreadProvider;

		private SqliteConnection m_Connection;
		private SqliteTransaction m_Transaction;
		private int m_iDepth;
		#endregion

		#region Properties
		/// <summary>
		/// The database file: when not set, the environment variable WELRIRIX_DATABASE, else the
		/// appSetting "Database" taken from the site root.
		/// </summary>
		public static string DatabasePath
		{
			get
			{
				return m_sDatabasePath ?? Environment.GetEnvironmentVariable("WELRIRIX_DATABASE")
					?? Path.Combine(HttpRuntime.AppDomainAppPath, ConfigurationManager.AppSettings["Database"]);
			}
			set { m_sDatabasePath = value; }
		}

		/// <summary>
		/// The folder of schema.sql and seed.sql: when not set, the site's App_Data.
		/// </summary>
		public static string ScriptFolder
		{
			get { return m_sScriptFolder ?? Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data"); }
			set { m_sScriptFolder = value; }
		}

		/// <summary>
		/// The provider of the current HTTP request, or of the current thread outside of one.
		/// </summary>
		public static DataProvider Current
		{
			get
			{
				HttpContext http = HttpContext.Current;
				if (http == null)
					return m_ThreadProvider ?? (m_ThreadProvider = new DataProvider());
				DataProvider provider = (DataProvider)http.Items[m_ITEMKEY];
				if (provider == null)
					http.Items[m_ITEMKEY] = provider = new DataProvider();
				return provider;
			}
		}
		#endregion

		#region Transactions
		/// <summary>
		/// Transactions nest: only the outermost Commit commits, and a Rollback at any depth
		/// rolls back everything.
		/// </summary>
		public Result BeginTransaction()
		{
			return Try(() =>
			{
				if (m_iDepth == 0)
					m_Transaction = Open().BeginTransaction();
				m_iDepth++;
			});
		}

		public Result Commit()
		{
			if (m_iDepth == 0 || --m_iDepth > 0)
				return Result.Success;
			return End(true);
		}

		public Result Rollback()
		{
			if (m_iDepth == 0)
				return Result.Success;
			m_iDepth = 0;
			return End(false);
		}

		private Result End(bool commit)
		{
			SqliteTransaction transaction = m_Transaction;
			m_Transaction = null;
			return Try(() =>
			{
				using (transaction)
				{
					if (commit)
						transaction.Commit();
					else
						transaction.Rollback();
				}
			});
		}
		#endregion

		#region Statements
		/// <summary>
		/// Runs a statement whose values are @p0, @p1, …; rows is the count of changed rows.
		/// </summary>
		internal Result Execute(string sql, object[] values, out long rows)
		{
			long count = 0;
			Result result = Try(() => { using (SqliteCommand cmd = Command(sql, values)) count = cmd.ExecuteNonQuery(); });
			rows = count;
			return result;
		}

		/// <summary>
		/// Runs an INSERT; key is the key the store gave the row.
		/// </summary>
		internal Result Insert(string sql, object[] values, out long key)
		{
			long id = 0;
			Result result = Try(() => { using (SqliteCommand cmd = Command(sql + "; SELECT last_insert_rowid()", values)) id = (long)cmd.ExecuteScalar(); });
			key = id;
			return result;
		}

		/// <summary>
		/// Runs a query; the columns of the table take the declared types of the columns read.
		/// </summary>
		internal Result Query(string sql, object[] values, out DataTable table)
		{
			DataTable t = new DataTable();
			Result result = Try(() =>
			{
				using (SqliteCommand cmd = Command(sql, values))
				using (SqliteDataReader reader = cmd.ExecuteReader())
				{
					for (int i = 0; i < reader.FieldCount; i++)
						t.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
					object[] row = new object[reader.FieldCount];
					while (reader.Read())
					{
						reader.GetValues(row);
						t.Rows.Add(row);
					}
				}
			});
			table = t;
			return result;
		}

		/// <summary>
		/// Dates are stored as "yyyy-MM-dd HH:mm:ss" and DateTime.MinValue as NULL; true and
		/// false as 1 and 0.
		/// </summary>
		internal static object ToDb(object value)
		{
			if (Component.IsNullRecValue(value))
				return DBNull.Value;
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			if (value is bool)
				return (bool)value ? 1 : 0;
			return value;
		}

		private SqliteCommand Command(string sql, object[] values)
		{
			SqliteCommand cmd = Open().CreateCommand();
			cmd.CommandText = sql;
			cmd.Transaction = m_Transaction;
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.Add(new SqliteParameter("@p" + i, ToDb(values[i])));
			return cmd;
		}

		private SqliteConnection Open()
		{
			if (m_Connection == null)
			{
				lock (m_Lock)
				{
					string path = DatabasePath;
					bool create = !File.Exists(path);
					m_Connection = new SqliteConnection("Data Source=" + path + ";Version=3");
					m_Connection.Open();
					foreach (string script in create ? new[] { "schema.sql", "seed.sql" } : new string[0])
					{
						using (SqliteCommand cmd = m_Connection.CreateCommand())
						{
							cmd.CommandText = File.ReadAllText(Path.Combine(ScriptFolder, script));
							cmd.ExecuteNonQuery();
						}
					}
				}
			}
			return m_Connection;
		}

		/// <summary>
		/// Runs action; an exception becomes an error result (6011 for a duplicate, 6007 for
		/// another constraint). Outside of a transaction the database is closed afterwards.
		/// </summary>
		private Result Try(Action action)
		{
			Result result = Result.Success;
			try
			{
				action();
			}
			catch (Exception ex)
			{
				SqliteException sqlite = ex as SqliteException;
				long code = sqlite == null || sqlite.ErrorCode != SQLiteErrorCode.Constraint ? m_FAILED : ex.Message.Contains("UNIQUE") ? m_DUPLICATE : m_CONSTRAINT;
				result = new Result(code, ResultSeverity.Error, ex);
			}
			finally
			{
				if (m_iDepth == 0 && m_Connection != null)
				{
					m_Connection.Dispose();
					m_Connection = null;
				}
			}
			return result;
		}
		#endregion
	}
}
