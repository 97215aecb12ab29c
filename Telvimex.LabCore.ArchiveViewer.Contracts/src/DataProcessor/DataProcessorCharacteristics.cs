/*
 * Base for describing a data processor: subclasses supply the columns, filter columns, names,
 * entity type and search metadata, while this class fixes the page-size cap and the default report
 * orientations. ViewPageSize reads the overridable DefinedViewPageSize and clamps it to
 * DefaultPageSize.
 */
using System.Collections.Generic;
using Telvimex.LabCore.ArchiveViewer.Contracts.Reporting;
using Telvimex.LabCore.Filter;

namespace Telvimex.LabCore.ArchiveViewer.Contracts.DataProcessor
{
    public abstract class DataProcessorCharacteristics
    {
        public const int DefaultPageSize = 10000;

        public abstract IEnumerable<ColumnInformation> ColumnInformation { get; }

        public abstract IEnumerable<ColumnInformation> ColumnFilter { get; }

        public abstract string Name { get; }

        public abstract string DisplayName { get; }

        public abstract string EntityType { get; }

        public abstract IEnumerable<FieldMetadata> SearchMetadata { get; }

        public static string SearchByAllFieldMetadata
        {
            get { return DataProcessorResource.SearchByAllFieldMetadata; }
        }

        /// <summary>
        /// Only an upper bound is applied: a defined size of 25000 yields 10000, while 500 or even
        /// 0 is returned unchanged.
        /// </summary>
        public int ViewPageSize
        {
            get
            {
                var pageSize = this.DefinedViewPageSize;
                if (pageSize > DataProcessorCharacteristics.DefaultPageSize)
                {
                    pageSize = DataProcessorCharacteristics.DefaultPageSize;
                }

                return pageSize;
            }
        }

        public ReportPageOrientation OverviewReportPageOrientation { get; set; }

        public ReportPageOrientation DetailReportPageOrientation { get; set; }

        protected virtual int DefinedViewPageSize
        {
            get { return DataProcessorCharacteristics.DefaultPageSize; }
        }

        /// <summary>
        /// Both orientations start as Portrait; callers may change them afterwards through the
        /// public setters.
        /// </summary>
        protected DataProcessorCharacteristics()
        {
            this.OverviewReportPageOrientation = ReportPageOrientation.Portrait;
            this.DetailReportPageOrientation = ReportPageOrientation.Portrait;
        }
    }
}
