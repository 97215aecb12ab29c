namespace Telvimex.MP24.ArchiveViewer.Report
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    using Telvimex.LabCore;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper;
    using Telvimex.MP24.ArchiveViewer.SystemVersion;

    /// <summary>
    /// Generator for a purification report.
    /// Responsible for mapping an entity to a report.
    /// </summary>
    public class ReportGenerator : IGenerateReport
    {
        /// <summary>
        /// The system identifier and version string.
        /// </summary>
        private const string SystemIdAndVersion = "SystemIdAndVersion";

        /// <summary>
        /// The system version provider.
        /// </summary>
        private readonly ISystemVersionProvider systemVersionProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportGenerator"/> class.
        /// </summary>
        /// <param name="systemVersionProvider">The system version provider.</param>
        public ReportGenerator(ISystemVersionProvider systemVersionProvider)
        {
            this.systemVersionProvider = systemVersionProvider;
        }

        /// <summary>
        /// Creates the report with the data from the given entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>
        /// A report.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "No dispose needed here.")]
        public GenericReport CreateReport(Result entity)
        {
            // The mapping steps below read the entity's collections without null checks, so a null
            // entity is rejected here first.
            Guard.ArgumentIsNotNull(entity, () => entity);

            var data = new GenericReportDataSet();
            // Each step adds rows to its own table, so the order matters only within the General
            // table.
            MapMisc(entity, data);
            MapGeneral(entity, data);
            MapConsumables(entity, data);
            MapReagents(entity, data);
            MapFlags(entity, data);
            MapTransferredFlags(entity, data);

            // The report only gets its data here; the version parameter is set separately in
            // FinalizeReport.
            var report = new GenericReport();
            report.SetDataSource(data);

            return report;
        }

        /// <summary>
        /// Sets the SystemId and version parameter to the value given by ISystemVersionProvider.
        /// </summary>
        /// <param name="report">The report.</param>
        public void FinalizeReport(GenericReport report)
        {
            Guard.ArgumentIsNotNull(report, () => report);

            // Smart splitting keeps content from being cut at page edges when a table runs past
            // the printable width.
            report.VerticalContentSplitting = DevExpress.XtraPrinting.VerticalContentSplitting.Smart;
            // The report must declare a parameter named by SystemIdAndVersion, or this indexer
            // lookup fails.
            report.Parameters[SystemIdAndVersion].Value = 
                string.Format(CultureInfo.CurrentUICulture, SystemVersionLabels.Version, systemVersionProvider.SystemVersion);
        }

        /// <summary>
        /// Maps the misc.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="reportData">The report data.</param>
        private static void MapMisc(Result entity, GenericReportDataSet reportData)
        {
            GenericReportDataSet.MiscRow miscRow = reportData.Misc.NewMiscRow();
            // The title prefix is a literal and is not localized, unlike the labels in the details
            // view.
            miscRow.Title = "Sample ID: " + entity.SampleId;

            // Exactly one Misc row is added per report, so the title comes from a single row.
            reportData.Misc.AddMiscRow(miscRow);
        }

        /// <summary>
        /// Maps the general.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="dataSet">The data set.</param>
        private static void MapGeneral(Result entity, GenericReportDataSet dataSet)
        {
            foreach (var generalItem in entity.GeneralItems)
            {
                var generalItemRow = dataSet.General.NewGeneralRow();
                DataMapper.MapGeneralItem(generalItem, generalItemRow);
                dataSet.General.AddGeneralRow(generalItemRow);
            }

            // The three time rows always come after the stored general items and appear even
            // without a value, showing "n/a".
            AddSpecialGeneralRow("Run start time", entity.RunStart, dataSet);
            AddSpecialGeneralRow("Run end time", entity.RunEnd, dataSet);
            AddSpecialGeneralRow("Door open time", entity.DoorOpen, dataSet);
        }

        /// <summary>
        /// Adds the special general row.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="dataSet">The data set.</param>
        private static void AddSpecialGeneralRow(string name, DateTime? timeStamp, GenericReportDataSet dataSet)
        {
            // The variable name comes from the first use; the row holds whichever time stamp is
            // passed in.
            var runStart = dataSet.General.NewGeneralRow();
            DataMapper.MapGeneralItem(name, timeStamp, runStart);
            dataSet.General.AddGeneralRow(runStart);
        }

        /// <summary>
        /// Maps the consumables.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="dataSet">The data set.</param>
        private static void MapConsumables(Result entity, GenericReportDataSet dataSet)
        {
            // An empty collection leaves the table empty without error; the same holds for
            // reagents and flags.
            foreach (var consumable in entity.Consumables)
            {
                var consumableRow = dataSet.Consumables.NewConsumablesRow();
                DataMapper.MapConsumable(consumable, consumableRow);
                dataSet.Consumables.AddConsumablesRow(consumableRow);
            }
        }

        /// <summary>
        /// Maps the reagents.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="dataSet">The data set.</param>
        private static void MapReagents(Result entity, GenericReportDataSet dataSet)
        {
            foreach (var reagent in entity.Reagents)
            {
                var reagentRow = dataSet.Reagents.NewReagentsRow();
                DataMapper.MapReagent(reagent, reagentRow);
                dataSet.Reagents.AddReagentsRow(reagentRow);
            }
        }

        /// <summary>
        /// Maps the flags.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="dataSet">The data set.</param>
        private static void MapFlags(Result entity, GenericReportDataSet dataSet)
        {
            foreach (var flag in entity.Flags)
            {
                var flagRow = dataSet.Flags.NewFlagsRow();
                DataMapper.MapFlag(flag, flagRow);
                dataSet.Flags.AddFlagsRow(flagRow);
            }
        }

        /// <summary>
        /// Maps the transferred flags.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="dataSet">The data set.</param>
        private static void MapTransferredFlags(Result entity, GenericReportDataSet dataSet)
        {
            foreach (var flag in entity.TransferredFlags)
            {
                var flagRow = dataSet.TransferredFlags.NewTransferredFlagsRow();
                DataMapper.MapTransferredFlag(flag, flagRow);
                dataSet.TransferredFlags.AddTransferredFlagsRow(flagRow);
            }
        }
    }
}
