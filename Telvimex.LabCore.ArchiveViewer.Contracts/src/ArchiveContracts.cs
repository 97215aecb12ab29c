/*
 * Declares the shared contracts of the archive viewer, with ArchivePackage as the value passed
 * among them. A searcher yields packages from storage locations, from a search description or from
 * explicit paths. A loader loads packages by filter or by path, reports the loaded set, and
 * exposes events for changes to that set and for warnings from processed archives. A data
 * processor turns packages and a filter into an OverviewInfo table and exports entities, while the
 * report contracts export overview and detail reports to a path. Enums give the validation
 * outcomes, the index and column data types and the page orientation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Telvimex.LabCore.ArchiveViewer.Contracts.Configuration;
using Telvimex.LabCore.ArchiveViewer.Contracts.Filter;
using Telvimex.LabCore.ArchiveViewer.Loading;
using System;
using System.IO;
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using System.Data;
using System.Collections.ObjectModel;
using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
using Telvimex.LabCore.Filter;

namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    /// <summary>
    /// Result of checking an archive before it is loaded.
    /// </summary>
    public enum ArchiveValidationResult
    {
        /// <summary>
        /// None is the first member and so the zero value, meaning a default-initialized result
        /// reads as None, not Supported.
        /// </summary>
        None,
        Supported,
        InvalidArchiveLocationFolder,
        InvalidArchiveVersion,
        InvalidArchiveAge,
        IndexFileNameDoesNotMatch,
        InvalidParts,
        MaximumParts,
        MinimumParts,
        MaximumArchives,
        MaximumEntities,
        InvalidPackage,
        ArchiveFileSizeMaximumExceeded,
        TicketTotalNumberOfEntitiesMaximumExceeded,
        MissingArchiveFile,
        LowDiskSpace,
        InvalidSignature,
        SignerValidationWarning,
        SignerCertificateChainWarning,
        IntegrityNotValidated,
        IntegrityCheckFailed
    }

    public enum IndexDataType
    {
        Text,
        DateTime,
        Integer,
        Decimal
    }

    public interface IArchiveFileSearcher
    {
        IEnumerable<string> GetStorageLocations();

        IEnumerable<ArchivePackage> FindArchiveFiles(SearchInformation searchInformation);

        IEnumerable<ArchivePackage> GetArchivePackagesFromPaths(IEnumerable<string> archivePaths);
    }

    public interface IArchiveLoader
    {
        event EventHandler<ArchiveCollectionChangedEventArgs> OnArchiveCollectionChanged;
        event EventHandler<WarningsForArchivesProcessedEventArgs> OnWarningsForArchivesProcessed;

        /// <summary>
        /// Both overloads yield the loaded packages: this one selects them through a filter, the
        /// next one from explicit archive paths.
        /// </summary>
        Task<IEnumerable<ArchivePackage>> LoadArchivesAsync(ArchiveViewerFilter filter);

        Task<IEnumerable<ArchivePackage>> LoadArchivesAsync(string[] archivePaths);

        void UnloadArchives(IEnumerable<ArchivePackage> archivePackages);

        void UpdateArchives(IEnumerable<ArchivePackage> archivePackages);

        IEnumerable<ArchivePackage> GetLoadedArchives();

        IEnumerable<FieldMetadata> GetSearchMetadata();

        ArchiveViewerFilter GetSearchCriteria();
    }
}

namespace Telvimex.LabCore.ArchiveViewer.Contracts.Readers
{
    /// <summary>
    /// T is covariant (out), so a deserializer for a derived type can be used where one for its
    /// base type is expected.
    /// </summary>
    public interface IGenericDeserialization<out T>
    {
        T Deserialize(Stream stream);
    }

}

namespace Telvimex.LabCore.ArchiveViewer.Contracts.Reporting
{
    public interface IArchiveReport
    {
        bool ExportArchiveOverviewReport(string exportPath);

        bool ExportAllArchiveReports(string exportPath);
    }

    public interface IArchiveReportProvider
    {
        void ExportArchiveOverviewReport(string exportPath, IEnumerable<ArchivePackage> packages);

        void ExportArchiveDetailReport(string exportPath, IEnumerable<ArchivePackage> packages);
    }

    public enum ReportPageOrientation
    {
        Portrait,
        Landscape
    }
}

namespace Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor
{
    public static class TableNames
    {
        public const string BusinessEntityTableName = "BusinessEntityTable";
        public const string BusinessEntityDisplayTableName = "BusinessEntityDisplayTable";
    }

    /// <summary>
    /// Normal is declared with the value of String, so both names stand for the same value and
    /// compare equal.
    /// </summary>
    public enum ColumnType
    {
        String,
        Integer,
        Decimal,
        DateTime,

        /// <summary>A plain text column.</summary>
        Normal = String
    }

    public interface IArchiveDataProcessor
    {
        /// <summary>
        /// The result bundles the entity table, the entity count and the column information used
        /// for filter metadata; see OverviewInfo.
        /// </summary>
        OverviewInfo GetEntityIndexes(IEnumerable<ArchivePackage> archivePackages, ArchiveViewerFilter filter);

        bool ContainsEntities(ArchivePackage archivePackage, ArchiveViewerFilter filter);

        DataProcessorCharacteristics GetCharacteristics();

        void ExportEntities(DataTable entities, string exportPath, bool exportDetails, Collection<string> filterCriteriaUsed);

        void ExportAllEntities(IEnumerable<ArchivePackage> archivePackages, string exportPath, bool exportDetails, ReportPageOrientation reportPageOrientation);
    }
}
