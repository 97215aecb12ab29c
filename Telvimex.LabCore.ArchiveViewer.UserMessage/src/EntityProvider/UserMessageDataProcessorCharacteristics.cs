/*
 * Describes the user message data processor to the generic archive viewer: its name, localized
 * caption and entity type, the columns to show and filter by, and the fields search offers. Each
 * list property builds a new list on every read.
 */
namespace Telvimex.LabCore.ArchiveViewer.UserMessage.EntityProvider
{
    using System.Collections.Generic;
    using Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor;
    using Telvimex.LabCore.ArchiveViewer.UserMessage.Resources;
    using Telvimex.LabCore.Filter;

    /// <summary>
    /// Characteristics of the user message data processor.
    /// </summary>
    public class UserMessageDataProcessorCharacteristics : DataProcessorCharacteristics
    {
        /// <summary>
        /// The name the overview controller and the generic overview use for this processor.
        /// </summary>
        public const string DataProcessorName = "UserMessage";

        /// <summary>
        /// EntityType returns this value, which equals DataProcessorName.
        /// </summary>
        private const string EntityTypeValue = "UserMessage";

        public override IEnumerable<ColumnInformation> ColumnInformation
        {
            get
            {
                // Pairs the property names of ArchiveUserMessageLogEvent with localized captions;
                // EventTime has no column here.
                return new List<ColumnInformation>
                {
                    new ColumnInformation("MessageCode", UserMessageTexts.MessageCode),
                    new ColumnInformation("Message", UserMessageTexts.Message),
                    new ColumnInformation("Severity", UserMessageTexts.Severity),
                    new ColumnInformation("Status", UserMessageTexts.Status),
                    new ColumnInformation("User", UserMessageTexts.User),
                };
            }
        }

        public override IEnumerable<ColumnInformation> ColumnFilter
        {
            // Filtering offers exactly the displayed columns.
            get { return this.ColumnInformation; }
        }

        public override string Name
        {
            get { return DataProcessorName; }
        }

        public override string DisplayName
        {
            get { return UserMessageTexts.UserMessages_Caption; }
        }

        public override string EntityType
        {
            get { return EntityTypeValue; }
        }

        public override IEnumerable<FieldMetadata> SearchMetadata
        {
            get
            {
                // The first entry searches all fields, using the base class's
                // SearchByAllFieldMetadata as both name and caption; of the single fields, only
                // MessageCode and User can be searched, as strings.
                return new List<FieldMetadata>
                {
                    new FieldMetadata(new FieldDescription(typeof(object), typeof(string), SearchByAllFieldMetadata, SearchByAllFieldMetadata)),
                    new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "MessageCode", UserMessageTexts.MessageCode)),
                    new FieldMetadata(new FieldDescription(typeof(object), typeof(string), "User", UserMessageTexts.User)),
                };
            }
        }
    }
}
