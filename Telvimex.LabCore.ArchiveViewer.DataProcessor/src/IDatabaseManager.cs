/*
 * Contract for a session on a database file: open it by full path, run queries with optional
 * parameters into a named DataTable, check whether a query finds a record, then close it.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    using System.Data;

    public interface IDatabaseManager
    {
        string DatabaseFullPath { get; set; }

        void OpenDatabase(string databaseFileFullPath);

        void CloseDatabase();

        bool CheckIfRecordExistInDatabase(string query, string tableName, object[] parameters);

        bool CheckIfRecordExistInDatabase(string query, string tableName);

        DataTable ExecuteQuery(string query, string tableName, object[] parameters);

        DataTable ExecuteQuery(string query, string tableName);
    }
}
