/*
 * Builds the overview table for one kind of archived entity and exports it as reports. Overview
 * requests and entity counts go to the overview creator along with the characteristics given at
 * construction. Each export method sorts the rows by event time, drops the columns the
 * characteristics do not show and writes the overview report through a ReportExporter. When asked,
 * it then hands the unpruned rows to the entity provider for a detail report. Nothing is written
 * when the settings provider returns null.
 */
using System.IO;

using Telvimex.LabCore.ArchiveViewer.DataProcessor.EntityProvider;
using Telvimex.LabCore.ArchiveViewer.Contracts;
using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
using Telvimex.LabCore.ArchiveViewer.Contracts.Filter;
using Telvimex.LabCore.ArchiveViewer.Reporting;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.Linq;
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using Telvimex.LabCore.Util;
using Telvimex.LabCore.ArchiveViewer.DataProcessor.Converters;

namespace Telvimex.LabCore.ArchiveViewer.DataProcessor
{
    public class ArchiveDataProcessor<T> : IArchiveDataProcessor
    {
        /// <summary>
        /// Loads full entity data for index rows and writes the detail report; used only by
        /// ExportEntityDetails.
        /// </summary>
        private readonly IArchiveEntityProvider<T> archiveEntityProvider;
        /// <summary>
        /// Supplies the page size, names, report orientation and column lists to every call, and is
        /// returned as is by GetCharacteristics.
        /// </summary>
        private readonly DataProcessorCharacteristics dataProcessorCharacteristics;
        private readonly IOverviewInfoCreator overviewInfoCreator;
        private readonly IArchiveViewerSettingsProvider settingsProvider;

        public string DataProcessorIdentifier { get; set; }

        public ArchiveDataProcessor(
            DataProcessorCharacteristics dataProcessorCharacteristics,
            IOverviewInfoCreator overviewInfoCreator,
            IArchiveEntityProvider<T> archiveEntityProvider,
            IArchiveViewerSettingsProvider settingsProvider)
        {
            // All four dependencies are required, so a null one fails at construction rather than
            // on first use.
            Guard.ArgumentIsNotNull(dataProcessorCharacteristics, () => dataProcessorCharacteristics);
            Guard.ArgumentIsNotNull(overviewInfoCreator, () => overviewInfoCreator);
            Guard.ArgumentIsNotNull(archiveEntityProvider, () => archiveEntityProvider);
            Guard.ArgumentIsNotNull(settingsProvider, () => settingsProvider);

            this.dataProcessorCharacteristics = dataProcessorCharacteristics;
            this.overviewInfoCreator = overviewInfoCreator;
            this.archiveEntityProvider = archiveEntityProvider;
            this.settingsProvider = settingsProvider;
        }

        public OverviewInfo GetEntityIndexes(IEnumerable<ArchivePackage> archivePackages, ArchiveViewerFilter filter)
        {
            Guard.ArgumentIsNotNull(archivePackages, () => archivePackages);
            Guard.ArgumentIsNotNull(filter, () => filter);

            // Passes the characteristics' ViewPageSize as the limit, unlike ExportAllEntities,
            // which passes 0.
            return this.overviewInfoCreator.GetOverviewInfo(this.dataProcessorCharacteristics, archivePackages, filter, this.dataProcessorCharacteristics.ViewPageSize);
        }

        public bool ContainsEntities(ArchivePackage archivePackage, ArchiveViewerFilter filter)
        {
            Guard.ArgumentIsNotNull(archivePackage, () => archivePackage);
            Guard.ArgumentIsNotNull(filter, () => filter);

            var countEntities = this.overviewInfoCreator.CountIndexEntities(this.dataProcessorCharacteristics, archivePackage, filter);
            // True for any positive count; zero means no rows in this package match the filter.
            return countEntities > 0;
        }

        public DataProcessorCharacteristics GetCharacteristics()
        {
            return this.dataProcessorCharacteristics;
        }

        public void ExportEntities(DataTable entities, string exportPath, bool exportDetails, Collection<string> filterCriteriaUsed)
        {
            Guard.ArgumentIsNotNull(entities, () => entities);

            // Sorting the DefaultView and copying it with ToTable gives a new table with the
            // newest rows first; the caller's table keeps its rows, but its DefaultView keeps this
            // sort.
            entities.DefaultView.Sort = ArchiveOverviewColumns.SortCreationDateColumnDescending;
            var dataTable = entities.DefaultView.ToTable();

            // Columns are removed from the sorted copy only, so ExportEntityDetails still gets
            // every column of the original rows.
            ColumnManager.RemoveSpecialColumns(dataTable, this.dataProcessorCharacteristics);

            // One name creator builds the file name and is also handed to the exporter.
            var exportName = new ReportNameCreator(new DateTimeSupplier());
            var fileName = Path.Combine(exportPath, exportName.CreateReportName(this.dataProcessorCharacteristics.Name, ReportKind.Overview));

            var settings = this.settingsProvider.GetSettings();

            // With no settings, nothing is written, not even the detail report.
            if (settings != null)
            {
                using (var exporter = new ReportExporter(new ReportProvider(settings), exportName))
                {
                    exporter.ExportEntities(dataTable, fileName, this.dataProcessorCharacteristics.DisplayName, filterCriteriaUsed,
                        this.dataProcessorCharacteristics.OverviewReportPageOrientation);
                }


                if (exportDetails)
                {
                    // Runs only after the overview exporter has been disposed by the using block.
                    this.ExportEntityDetails(entities, exportPath);
                }
            }
        }

        public void ExportAllEntities(IEnumerable<ArchivePackage> archivePackages, string exportPath, bool exportDetails, ReportPageOrientation reportPageOrientation)
        {
            // An empty package list returns at once, so no report file is created.
            var anyPackages = archivePackages.Any();

            if (!anyPackages)
            {
                return;
            }

            // Passes a filter built from empty criteria and 0 as the limit, in contrast to the
            // ViewPageSize used by GetEntityIndexes.
            var entities = this.overviewInfoCreator.GetOverviewInfo(this.dataProcessorCharacteristics, archivePackages, new ArchiveViewerFilter(new Filter.FilterCriteria()), 0).Entities;

            // Sorts oldest first here, whereas ExportEntities sorts newest first; the page
            // orientation comes from the caller, not the characteristics.
            entities.DefaultView.Sort = ArchiveOverviewColumns.SortCreationDateColumnAscending;
            var dataTable = entities.DefaultView.ToTable();

            ColumnManager.RemoveSpecialColumns(dataTable, this.dataProcessorCharacteristics);

            var exportName = new ReportNameCreator(new DateTimeSupplier());
            var fileName = Path.Combine(exportPath, exportName.CreateReportName(this.dataProcessorCharacteristics.Name, ReportKind.Overview));

            var settings = this.settingsProvider.GetSettings();

            if (settings != null)
            {
                using (var exporter = new ReportExporter(new ReportProvider(settings), exportName))
                {
                    exporter.ExportAllEntities(dataTable, fileName, this.dataProcessorCharacteristics.DisplayName, reportPageOrientation);
                }

                if (exportDetails)
                {
                    // Gets the table from the overview info, which still holds the columns removed
                    // from the report copy.
                    this.ExportEntityDetails(entities, exportPath);
                }
            }
        }

        /// <summary>
        /// Converts each row to an ArchiveIndex in table order, then lets the entity provider load
        /// the matching entities and write their report into exportPath; an empty table gives an
        /// empty index list.
        /// </summary>
        private void ExportEntityDetails(DataTable entities, string exportPath)
        {
            var archiveIndexes = new List<ArchiveIndex>();
            foreach (DataRow row in entities.Rows)
            {
                archiveIndexes.Add(ArchiveIndexConverter.Convert(row));
            }

            var entityDetails = this.archiveEntityProvider.GetEntities(archiveIndexes);
            this.archiveEntityProvider.ExportReport(entityDetails, exportPath);
        }
    }
}
