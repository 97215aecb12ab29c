/*
 * Wraps one SQLite connection for running text queries against an index database file.
 * OpenDatabase builds a Data Source connection string from the path and opens the connection, the
 * query and check methods run on it, and CloseDatabase or Dispose closes it, so calls go open,
 * query, close. Before execution, each query has some control characters escaped, its @TableName
 * placeholder replaced by the sanitized table name and its format items filled from the
 * parameters. SQLite errors are written to the tracer and become false or an empty table instead
 * of propagating.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Telvimex.LabCore.Tracing;
    using SQLiteConnection = System.Data.SQLite.SQLiteConnection;

    public class DatabaseManager : IDatabaseManager, IDisposable
    {
        private readonly ITracer tracer;
        /// <summary>
        /// Created by OpenDatabase and used by every query method; it is null until the first open.
        /// </summary>
        private SQLiteConnection connection;
        private string connectionString = string.Empty;
        /// <summary>
        /// SetCommandText replaces every occurrence of this text in the query.
        /// </summary>
        private string tableNamePlaceHolder = "@TableName";

        public string DatabaseFullPath { get; set; }

        public DatabaseManager(ITracer tracer)
        {
            Guard.ArgumentIsNotNull(tracer, () => tracer);

            this.tracer = tracer;
        }

        public void OpenDatabase(string databaseFileFullPath)
        {
            Guard.ArgumentIsNotNull(databaseFileFullPath, () => databaseFileFullPath);

            // Stores the path so that CreateConnectionString can build Data Source=<path> from it.
            this.DatabaseFullPath = databaseFileFullPath;
            this.CreateConnectionString();

            this.connection = new SQLiteConnection(this.connectionString, true);
            this.connection.Open();
        }

        public void CloseDatabase()
        {
            // Disposes the connection, so OpenDatabase must be called again before the next query.
            this.Dispose();
        }

        /// <summary>
        /// Runs the query as a scalar and returns true only for a value above 0; a null scalar
        /// converts to 0, and a SQLiteException is traced and gives false.
        /// </summary>
        public bool CheckIfRecordExistInDatabase(string query, string tableName, object[] parameters)
        {
            bool containsRecord = false;

            try
            {
                using (SQLiteCommand command = this.connection.CreateCommand())
                {
                    this.SetCommandText(command, query, tableName, parameters);

                    long numberOfRecords = Convert.ToInt64(command.ExecuteScalar(), CultureInfo.InvariantCulture);
                    if (numberOfRecords > 0)
                    {
                        containsRecord = true;
                    }
                }
            }
            catch (SQLiteException exception)
            {
                this.tracer.Write(Category.Error, exception.Message);
            }

            return containsRecord;
        }

        /// <summary>
        /// Works like the overload above but has no format parameters, so the query must contain no
        /// single braces.
        /// </summary>
        public bool CheckIfRecordExistInDatabase(string query, string tableName)
        {
            bool containsRecord = false;

            try
            {
                using (SQLiteCommand command = this.connection.CreateCommand())
                {
                    this.SetCommandText(command, query, tableName, new object[0]);

                    long numberOfRecords = Convert.ToInt64(command.ExecuteScalar(), CultureInfo.InvariantCulture);
                    if (numberOfRecords > 0)
                    {
                        containsRecord = true;
                    }
                }
            }
            catch (SQLiteException exception)
            {
                this.tracer.Write(Category.Error, exception.Message);
            }

            return containsRecord;
        }

        /// <summary>
        /// Fills the table through a data adapter; on a SQLiteException, the error is traced and
        /// the table is returned empty or with whatever was filled before the error.
        /// </summary>
        public DataTable ExecuteQuery(string query, string tableName, object[] parameters)
        {
            Guard.ArgumentIsNotNull(query, () => query);

            var entities = new DataTable { Locale = CultureInfo.InvariantCulture };

            try
            {
                using (SQLiteCommand command = this.connection.CreateCommand())
                {
                    this.SetCommandText(command, query, tableName, parameters);

                    var adapter = new SQLiteDataAdapter(command);
                    adapter.Fill(entities);
                }
            }
            catch (SQLiteException exception)
            {
                this.tracer.Error(exception.Message);
            }

            return entities;
        }

        public DataTable ExecuteQuery(string query, string tableName)
        {
            Guard.ArgumentIsNotNull(query, () => query);

            var entities = new DataTable { Locale = CultureInfo.InvariantCulture };

            try
            {
                using (SQLiteCommand command = this.connection.CreateCommand())
                {
                    this.SetCommandText(command, query, tableName, new object[0]);

                    var adapter = new SQLiteDataAdapter(command);
                    adapter.Fill(entities);
                }
            }
            catch (SQLiteException exception)
            {
                this.tracer.Error(exception.Message);
            }

            return entities;
        }

        private void CreateConnectionString()
        {
            this.connectionString = "Data Source=" + this.DatabaseFullPath;
        }

        /// <summary>
        /// Order matters here: escapes are applied first, then the table name is inserted, then
        /// string.Format fills in the parameters, so any literal brace in the query must be
        /// doubled.
        /// </summary>
        private void SetCommandText(IDbCommand command, string commandQuery, string tableName, params object[] parameters)
        {
            string tableNameValue = ValidateSqlValue(tableName);
            var listOriginalSeparator = new List<string> { "\\", "\0", "\n", "\r", "'", "\"", "\x1a" };
            var listReplacedSeparator = new List<string> { @"\\", @"\0", @"\n", @"\r", "'", "\"", @"\Z" };

            // Backslash is replaced first so that the backslashes added by later escapes are not
            // doubled again; e.g. a newline becomes the two characters \ and n.
            for (int i = 0; i < listOriginalSeparator.Count; i++)
            {
                commandQuery = commandQuery.Replace(listOriginalSeparator[i], listReplacedSeparator[i]);
            }

            string commandText = commandQuery.Replace(this.tableNamePlaceHolder, tableNameValue);
            command.CommandText = string.Format(CultureInfo.InvariantCulture, commandText, parameters);
        }

        /// <summary>
        /// Keeps only letters, digits, underscore, dot, hyphen and space, e.g. Results$2 becomes
        /// Results2; null or empty input gives an empty string.
        /// </summary>
        private static string ValidateSqlValue(string text)
        {
            string tableNameValue = string.Empty;

            if (!string.IsNullOrEmpty(text))
            {
                var regex = new Regex(@"[^A-Za-z0-9_.\- ]+");
                tableNameValue = regex.Replace(text, string.Empty);
            }

            return tableNameValue;
        }

        /// <summary>
        /// Only the managed connection needs releasing, so nothing runs when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && this.connection != null)
            {
                this.connection.Close();
                this.connection.Dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
