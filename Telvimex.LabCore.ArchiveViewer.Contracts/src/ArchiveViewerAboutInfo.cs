namespace Telvimex.LabCore.ArchiveViewer.Contracts
{
    using System;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// What the About tab shows of the running archive viewer: its version, language and region.
    /// The archive viewer module sets language and region back to the default culture when the
    /// current UI culture is not one of the supported ones.
    /// </summary>
    public static class ArchiveViewerAboutInfo
    {
        /// <summary>
        /// Gets the culture used when the current one is not supported.
        /// </summary>
        public static CultureInfo DefaultCulture
        {
            get { return CultureInfo.GetCultureInfo("en-US"); }
        }

        /// <summary>
        /// Gets or sets the language the viewer shows.
        /// </summary>
        public static CultureInfo Language { get; set; } = CultureInfo.CurrentUICulture;

        /// <summary>
        /// Gets or sets the region the viewer formats dates and numbers for.
        /// </summary>
        public static CultureInfo Region { get; set; } = CultureInfo.CurrentCulture;

        /// <summary>
        /// Gets the version of the running program (of this assembly when no program started it).
        /// </summary>
        public static Version Version
        {
            get { return (Assembly.GetEntryAssembly() ?? typeof(ArchiveViewerAboutInfo).Assembly).GetName().Version; }
        }
    }
}
