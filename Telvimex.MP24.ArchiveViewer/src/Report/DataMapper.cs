namespace Telvimex.MP24.ArchiveViewer.Report
{
    using System;
    using Telvimex.LabCore.ArchiveViewer.DataProcessor.Mapper;

    /// <summary>
    /// This class maps the entity to the report data structure.
    /// </summary>
    internal static class DataMapper
    {
        /// <summary>
        /// Maps the general item.
        /// </summary>
        /// <param name="generalItem">The general item.</param>
        /// <param name="generalItemRow">The general item row.</param>
        public static void MapGeneralItem(GeneralItem generalItem, GenericReportDataSet.GeneralRow generalItemRow)
        {
            // Splits the item into name and value so that stored items and the special time rows
            // share one row-filling path.
            MapGeneralItem(generalItem.Name, generalItem.Value, generalItemRow);
        }

        /// <summary>
        /// Maps the general item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="generalItemRow">The general item row.</param>
        public static void MapGeneralItem(string name, DateTime? timeStamp, GenericReportDataSet.GeneralRow generalItemRow)
        {
            // A missing time stamp, or a conversion that yields null, prints as "n/a", so the
            // report never shows an empty value for a run time.
            MapGeneralItem(name, (timeStamp.HasValue ? timeStamp.Value.ConvertToDisplayFormat() : null) ?? "n/a", generalItemRow);
        }

        /// <summary>
        /// Maps the general item.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="generalItemRow">The general item row.</param>
        private static void MapGeneralItem(string name, string value, GenericReportDataSet.GeneralRow generalItemRow)
        {
            // Only fills the row; the caller must still add it to its table, otherwise the row
            // never appears in the report.
            generalItemRow.Name = name;
            generalItemRow.Value = value;
        }

        /// <summary>
        /// Maps the consumable.
        /// </summary>
        /// <param name="consumable">The consumable.</param>
        /// <param name="consumableRow">The consumable row.</param>
        public static void MapConsumable(ConsumableItem consumable, GenericReportDataSet.ConsumablesRow consumableRow)
        {
            consumableRow.Type = consumable.Type;
            consumableRow.SerialNumber = consumable.SerialNumber;
            consumableRow.LotNumber = consumable.LotNumber;
            // ToShortDateString follows the current culture, so the printed expiry date format
            // changes with the machine settings.
            consumableRow.ExpirationDate = consumable.ExpirationDate.ToShortDateString();
        }

        /// <summary>
        /// Maps the reagent.
        /// </summary>
        /// <param name="reagent">The reagent.</param>
        /// <param name="reagentRow">The reagent row.</param>
        public static void MapReagent(ReagentItem reagent, GenericReportDataSet.ReagentsRow reagentRow)
        {
            reagentRow.Name = reagent.Name;
            reagentRow.SerialNumber = reagent.SerialNumber;
            reagentRow.LotNumber = reagent.LotNumber;
            // Same culture-dependent short date as for consumables, so both tables print expiry
            // dates alike.
            reagentRow.ExpirationDate = reagent.ExpirationDate.ToShortDateString();
        }

        /// <summary>
        /// Maps the flag.
        /// </summary>
        /// <param name="flag">The flag.</param>
        /// <param name="flagRow">The flag row.</param>
        public static void MapFlag(FlagItem flag, GenericReportDataSet.FlagsRow flagRow)
        {
            flagRow.Flag = flag.Flag;
            flagRow.Description = flag.Description;
            flagRow.Severity = flag.Severity;
        }

        /// <summary>
        /// Maps the transferred flag.
        /// </summary>
        /// <param name="flag">The flag.</param>
        /// <param name="flagRow">The flag row.</param>
        public static void MapTransferredFlag(FlagItem flag, GenericReportDataSet.TransferredFlagsRow flagRow)
        {
            // Same fields as MapFlag, but written to the separate transferred-flags table, whose
            // typed row cannot share the method.
            flagRow.Flag = flag.Flag;
            flagRow.Description = flag.Description;
            flagRow.Severity = flag.Severity;
        }
    }
}
