/*
 * Writes a DataTable to a text file as tab-separated lines: first a header of column captions,
 * then one line per row, with null or DBNull cells left empty.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Analysis.BatchExporter.DataModel;
using Telvimex.LC120.Analysis.BatchExporter.Interface.Constants;

namespace Telvimex.LC120.Analysis.BatchExporter.Helpers
{
  /// <summary>
  /// Export Helper Class
  /// </summary>
  public static class ExportHelpers
  {
    #region Public Methods

    /// <summary>
    /// Exports to tab delimited file.
    /// </summary>
    /// <param name="dataTable">The data table.</param>
    /// <param name="outputFile">The output file.</param>
    public static void ExportToTabDelimitedFile(DataTable dataTable, string outputFile)
    {
      if (dataTable == null)
        throw new ArgumentNullException("dataTable");

      // Passing false overwrites any existing file instead of appending, and the using block
      // disposes the writer even if a row throws.
      using (var writer = new StreamWriter(outputFile, false))
      {
        var headerFields = dataTable.Columns.OfType<DataColumn>().Select((c) => c.Caption).ToArray();
        writer.WriteLine(string.Join("\t", headerFields));

        foreach (DataRow row in dataTable.Rows)
        {
          // Each non-null cell is cast to string, so a cell of any other type throws
          // InvalidCastException; for example, a row ("A", DBNull) becomes "A\t".
          var fields = dataTable.Columns.OfType<DataColumn>().Select(c => row[c] == null || row[c] == DBNull.Value ? string.Empty : (string)row[c]).ToArray();
          writer.WriteLine(string.Join("\t", fields));
        }
      }
    }
    #endregion
  }
}
