/*
 * Describes the purification archive data to the archive viewer. It gives the fixed name used to
 * select this processor, a caption for the archive menu, the entity type string, and three lists
 * built from the same twelve fields: visible columns, filter columns and search metadata. Each
 * list pairs a fixed key string with a label from PurificationLabels. Every getter builds its list
 * anew on each access, so callers can change what they receive without touching later results.
 * OverviewController reads DataProcessorName, so the Purification overview and this processor
 * share one key.
 */
namespace Telvimex.MP24.ArchiveViewer.Purification
{
    using System.Collections.Generic;

    using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
    using Telvimex.LabCore.Filter;

    /// <summary>
    /// Characteristics for the Purification data processor.
    /// </summary>
    public class DataProcessor : DataProcessorCharacteristics
    {
        /// <summary>
        /// The data processor name.
        /// </summary>
        public const string DataProcessorName = "Purification";

        /// <summary>
        /// The entity type value.
        /// </summary>
        private const string EntityTypeValue = "PurificationResult";

        /// <summary>
        /// Gets the column information.
        /// <para />
        /// Contains information about all columns that can be made visible.
        /// </summary>
        public override IEnumerable<ColumnInformation> ColumnInformation
        {
            // Builds a new list of twelve columns on every call, so nothing is cached or shared
            // between callers. Each entry joins a fixed key, such as "Sample ID", with its label
            // and is marked ColumnType.Normal.
            get
            {
                // The key strings here match those in ColumnFilter and SearchMetadata one for one.
                // A field added or renamed in only one list shows up only in that list, so all
                // three need the same change to stay aligned.
                return new List<ColumnInformation>
                {
                    new ColumnInformation("Sample ID", PurificationLabels.SampleId, ColumnType.Normal),
                    new ColumnInformation("Sample state", PurificationLabels.SampleState, ColumnType.Normal),
                    new ColumnInformation("Order name", PurificationLabels.OrderName, ColumnType.Normal),
                    new ColumnInformation("Output ID", PurificationLabels.OutputId, ColumnType.Normal),
                    new ColumnInformation("Protocol name", PurificationLabels.ProtocolName, ColumnType.Normal),
                    new ColumnInformation("Ordered by", PurificationLabels.OrderedBy, ColumnType.Normal),
                    new ColumnInformation("Sample type", PurificationLabels.SampleType, ColumnType.Normal),
                    new ColumnInformation("Processing cartridge lot ID", PurificationLabels.ProcessingCartridgeLotId, ColumnType.Normal),
                    new ColumnInformation("Reagent cassette lot ID", PurificationLabels.ReagentCassetteLotId, ColumnType.Normal),
                    new ColumnInformation("Reagent tube lot ID", PurificationLabels.ReagentTubeLotId, ColumnType.Normal),
                    new ColumnInformation("Reagent bottle lot ID", PurificationLabels.ReagentBottleLotId, ColumnType.Normal),
                    new ColumnInformation("Tip Rack lot ID", PurificationLabels.TipRackLotId, ColumnType.Normal)
                };
            }
        }

        /// <summary>
        /// Gets the column filter.
        /// </summary>
        /// <value>
        /// The column filter.
        /// </value>
        public override IEnumerable<ColumnInformation> ColumnFilter
        {
            // Holds the same twelve entries as ColumnInformation but builds its own list. Because
            // the two are separate lists, the filterable columns can be changed without changing
            // the visible columns.
            get
            {
                // A new list is returned on each access, so a caller that edits it affects only
                // its own copy.
                return new List<ColumnInformation>
                    {
                        new ColumnInformation("Sample ID", PurificationLabels.SampleId, ColumnType.Normal),
                        new ColumnInformation("Sample state", PurificationLabels.SampleState, ColumnType.Normal),
                        new ColumnInformation("Order name", PurificationLabels.OrderName, ColumnType.Normal),
                        new ColumnInformation("Output ID", PurificationLabels.OutputId, ColumnType.Normal),
                        new ColumnInformation("Protocol name", PurificationLabels.ProtocolName, ColumnType.Normal),
                        new ColumnInformation("Ordered by", PurificationLabels.OrderedBy, ColumnType.Normal),
                        new ColumnInformation("Sample type", PurificationLabels.SampleType, ColumnType.Normal),
                        new ColumnInformation("Processing cartridge lot ID", PurificationLabels.ProcessingCartridgeLotId, ColumnType.Normal),
                        new ColumnInformation("Reagent cassette lot ID", PurificationLabels.ReagentCassetteLotId, ColumnType.Normal),
                        new ColumnInformation("Reagent tube lot ID", PurificationLabels.ReagentTubeLotId, ColumnType.Normal),
                        new ColumnInformation("Reagent bottle lot ID", PurificationLabels.ReagentBottleLotId, ColumnType.Normal),
                        new ColumnInformation("Tip Rack lot ID", PurificationLabels.TipRackLotId, ColumnType.Normal)
                    };
            }
        }

        /// <summary>
        /// Gets the name.
        /// <para />
        /// This name is used to select the data processor: <see cref="IArchiveViewerData.GetDataProcessor" />.
        /// </summary>
        public override string Name
        {
            // Returns the public constant that OverviewController also returns as its
            // DataProcessorName. Changing the constant therefore changes both how this processor
            // is selected and which processor the overview controller names.
            get { return DataProcessorName; }
        }

        /// <summary>
        /// Gets the display name.
        /// <para />
        /// This name is shown in the archive selection menu; if archives with the identifier
        /// of this data provider are present in the archive directory.
        /// </summary>
        public override string DisplayName
        {
            // Unlike Name, the caption comes from PurificationLabels and not from a constant. The
            // text shown in the archive menu can therefore change apart from the fixed selection
            // key.
            get { return PurificationLabels.PurificationOverview_Caption; }
        }

        /// <summary>
        /// Gets the type of the entity.
        /// </summary>
        /// <value>
        /// The type of the entity.
        /// </value>
        public override string EntityType
        {
            // Returns the private constant "PurificationResult", which is kept apart from the
            // processor name "Purification".
            get { return EntityTypeValue; }
        }

        /// <summary>
        /// Gets the search metadata.
        /// </summary>
        public override IEnumerable<FieldMetadata> SearchMetadata
        {
            // Builds the search fields again on each access, with the same twelve key strings and
            // labels as the column lists.
            get
            {
                // Each FieldDescription is built with typeof(object) as its first type and
                // typeof(string) as its second, followed by the key and the label. All twelve
                // entries use the same two types and differ only in key and label.
                return new List<FieldMetadata>
                {
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Sample ID", PurificationLabels.SampleId)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Sample state", PurificationLabels.SampleState)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Order name", PurificationLabels.OrderName)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Output ID", PurificationLabels.OutputId)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Protocol name", PurificationLabels.ProtocolName)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Ordered by", PurificationLabels.OrderedBy)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Sample type", PurificationLabels.SampleType)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Processing cartridge lot ID", PurificationLabels.ProcessingCartridgeLotId)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Reagent cassette lot ID", PurificationLabels.ReagentCassetteLotId)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Reagent tube lot ID", PurificationLabels.ReagentTubeLotId)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Reagent bottle lot ID", PurificationLabels.ReagentBottleLotId)),
                        new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Tip Rack lot ID", PurificationLabels.TipRackLotId))
                    };
            }
        }
    }
}
