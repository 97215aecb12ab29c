/*
 * Configuration element that exposes the required sourceFile attribute as a string, read through
 * the base indexer.
 */
using Telvimex.LabCore.Configuration;
using System.Configuration;

namespace Telvimex.LabCore.ArchiveViewer.Contracts.Configuration
{
    public class ArchiveSourcesElement : ElementBase
    {
        private const string SourceFileProperty = "sourceFile";

        [ConfigurationProperty(SourceFileProperty, IsRequired = true)]
        public string SourceFile
        {
            get { return (string)this[ArchiveSourcesElement.SourceFileProperty]; }
        }
    }
}
