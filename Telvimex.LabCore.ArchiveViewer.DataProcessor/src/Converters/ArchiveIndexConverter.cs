/*
 * Builds an ArchiveIndex from one index-table row, reading each field as text from the named
 * columns.
 */
namespace Telvimex.LabCore.ArchiveViewer.DataProcessor.Converters
{
    using System;
    using System.Data;
    using System.Globalization;
    using Contracts;
    using Resources;

    public static class ArchiveIndexConverter
    {
        internal static ArchiveIndex Convert(DataRow row)
        {
            var fileName = row[ColumnNames.FileNameColumn].ToString();
            var partNumber = 0;
            
            // NumberStyles.None accepts only plain digits, so a text like "-1" or " 3" fails to
            // parse and partNumber ends as 0.
            int.TryParse(row[ColumnNames.PartNumberColumn].ToString(), NumberStyles.None, CultureInfo.CurrentCulture, out partNumber);
            var lookupId = row[ColumnNames.LookUpIdColumn].ToString();

            var eventTime = DateTime.Today;
            // A text that fails to parse yields DateTime.MinValue, because TryParse overwrites the
            // out value.
            DateTime.TryParse(row[ColumnNames.EventTimeColumn].ToString(), CultureInfo.CurrentCulture, DateTimeStyles.None, out eventTime);

            return new ArchiveIndex(new ArchivePackage
            {
                Metadata = new ArchiveMetadata { ArchiveName = row[ColumnNames.ArchiveNameColumn].ToString(), },
                LocationFolder = row[ColumnNames.LocationFolderColumn].ToString()
            }, fileName, partNumber, lookupId, eventTime);
        }
    }
}
