namespace Telvimex.LabCore.Tracing
{
    using System;
    using System.Collections.ObjectModel;
    using Collections;

    /// <summary>
    /// Represents an entry in the trace log.  All entries are split by a given separator as part of the constructor.
    /// </summary>
    [Serializable]
    public sealed class TraceReadEntry
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TraceReadEntry"/> class.
        /// </summary>
        /// <param name="rawEntryText">The raw entry text.</param>
        /// <param name="separator">The separator.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="rawEntryText"/> is either null or empty.;rawEntryText</exception>
        public TraceReadEntry(string rawEntryText, char separator)
        {
            Guard.ArgumentIsNotNullOrEmpty(rawEntryText, "rawEntryText");

            RawEntryText = rawEntryText;
            // Empty columns are removed, so one missing value shifts the later columns to the left
            // and Entry can have fewer items than the headers.
            Entry = RawEntryText.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).ToCollection();
        }

        /// <summary>
        /// Gets the entry.
        /// </summary>
        /// <value>The entry.</value>
        public Collection<string> Entry
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the raw entry text.
        /// </summary>
        /// <value>The raw entry text.</value>
        public string RawEntryText
        {
            get;
            private set;
        }
    }
}
