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
            // Empty columns are kept, so each value stays at the position of its header
            // and a missing value appears as an empty item in Entry.
            Entry = RawEntryText.Split(new[] { separator }, StringSplitOptions.None).ToCollection();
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
