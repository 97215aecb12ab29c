/*
 * Configuration section registered under the name given in its attribute, with two required child
 * elements, archiveSources and reports. Each is read through the base indexer and cast to its
 * element type, and the property-name constants keep the attribute name and the indexer key in
 * step.
 */
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using Telvimex.LabCore.Configuration;
using System.Configuration;

namespace Telvimex.LabCore.ArchiveViewer.Contracts.Configuration
{
    [ConfigurationSection("telvimex.labcore.archiveViewer")]
    public class ArchiveViewerSection : SectionBase
    {
        private const string ArchiveSourcesProperty = "archiveSources";
        private const string ReportsProperty = "reports";

        [ConfigurationProperty(ArchiveViewerSection.ArchiveSourcesProperty, IsRequired = true)]
        public ArchiveSourcesElement ArchiveSources
        {
            get { return (ArchiveSourcesElement)this[ArchiveViewerSection.ArchiveSourcesProperty]; }
        }

        [ConfigurationProperty(ArchiveViewerSection.ReportsProperty, IsRequired = true)]
        public ReportsElement Reports
        {
            get { return (ReportsElement)this[ArchiveViewerSection.ReportsProperty]; }
        }
    }
}
