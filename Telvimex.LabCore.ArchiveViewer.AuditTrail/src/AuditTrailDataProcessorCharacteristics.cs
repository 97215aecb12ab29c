/*
 * Describes audit trail entities to the archive viewer: the processor's name and caption, its
 * entity type, the overview columns, and the quick-search fields. The overview columns also serve
 * as the column filter. Each list property builds a new list on every read, so callers can change
 * what they get without affecting later reads.
 */
namespace Telvimex.LabCore.ArchiveViewer.AuditTrail
{
    using System.Collections.Generic;
    using Telvimex.LabCore.ArchiveViewer.AuditTrail.Resources;
    using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
    using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
    using Telvimex.LabCore.Filter;

    /// <summary>
    /// Characteristics of the audit trail data processor: the index columns of archived audit
    /// events and the fields the quick search offers.
    /// </summary>
    public class AuditTrailDataProcessorCharacteristics : DataProcessorCharacteristics
    {
        /// <summary>
        /// Public because AuditTrailProvider uses it as the stem of the report file name; Name
        /// returns the same value.
        /// </summary>
        public const string DataProcessorName = "AuditTrail";

        private const string EntityTypeValue = "AuditTrail";

        public AuditTrailDataProcessorCharacteristics()
        {
            // Only the overview report's orientation is set here. DetailReportPageOrientation,
            // which the provider uses for exports, keeps the base class value.
            this.OverviewReportPageOrientation = ReportPageOrientation.Landscape;
        }

        public override IEnumerable<ColumnInformation> ColumnInformation
        {
            get
            {
                // Each key is the name of an ArchiveLogEvent property, and the second argument is
                // the localized header text.
                return new List<ColumnInformation>
                {
                    new ColumnInformation("EventCode", AuditTrailTexts.EventCode),
                    new ColumnInformation("Message", AuditTrailTexts.Message),
                    new ColumnInformation("IssuedBy", AuditTrailTexts.IssuedBy),
                    new ColumnInformation("Source", AuditTrailTexts.Source),
                    new ColumnInformation("AuditOutcomeIndicator", AuditTrailTexts.AuditOutcome),
                };
            }
        }

        /// <summary>
        /// Reads the ColumnInformation getter, so it returns a fresh copy of the same five columns
        /// and every overview column can be filtered.
        /// </summary>
        public override IEnumerable<ColumnInformation> ColumnFilter
        {
            get { return this.ColumnInformation; }
        }

        public override string Name
        {
            get { return DataProcessorName; }
        }

        public override string DisplayName
        {
            get { return AuditTrailTexts.AuditTrail_Caption; }
        }

        public override string EntityType
        {
            get { return EntityTypeValue; }
        }

        /// <summary>
        /// The first entry uses the base class's all-fields value as both its name and its caption;
        /// the others search one property each. Message and AuditOutcomeIndicator appear as columns
        /// but are not offered for search.
        /// </summary>
        public override IEnumerable<FieldMetadata> SearchMetadata
        {
            get
            {
                return new List<FieldMetadata>
                {
                    new FieldMetadata(new FieldDescription(typeof(object), typeof(string), SearchByAllFieldMetadata, SearchByAllFieldMetadata)),
                    new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "EventCode", AuditTrailTexts.EventCode)),
                    new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "IssuedBy", AuditTrailTexts.IssuedBy)),
                    new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "Source", AuditTrailTexts.Source)),
                };
            }
        }
    }
}
