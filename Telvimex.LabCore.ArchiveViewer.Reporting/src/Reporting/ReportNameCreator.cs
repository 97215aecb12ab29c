namespace Telvimex.LabCore.ArchiveViewer.Reporting
{
    using System.Globalization;
    using System.IO;
    using Contracts.Reporting;
    using Telvimex.LabCore.Util;

    /// <summary>
    /// Names report files after the data processor, the report kind and the time of export, for
    /// example "AuditTrail_Overview_20240131_235959.pdf".
    /// </summary>
    public class ReportNameCreator : IReportNameCreator
    {
        private const string ReportExtension = ".pdf";
        private const string TimestampPattern = "yyyyMMdd_HHmmss";

        private readonly IDateTimeSupplier dateTimeSupplier;

        public ReportNameCreator(IDateTimeSupplier dateTimeSupplier)
        {
            Guard.ArgumentIsNotNull(dateTimeSupplier, () => dateTimeSupplier);

            this.dateTimeSupplier = dateTimeSupplier;
        }

        public string CreateReportName(string dataProcessorName, ReportKind reportKind)
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0}_{1}_{2}{3}",
                dataProcessorName,
                reportKind,
                this.dateTimeSupplier.Now.ToString(TimestampPattern, CultureInfo.InvariantCulture),
                ReportExtension);
        }

        /// <summary>
        /// Inserts the part number before the extension: "a.pdf" part 2 gives "a_part2.pdf".
        /// </summary>
        public string CreateFileNameWithPart(int part, string fileName)
        {
            Guard.ArgumentIsNotNull(fileName, () => fileName);

            var extension = Path.GetExtension(fileName);
            var withoutExtension = fileName.Substring(0, fileName.Length - extension.Length);
            return string.Format(CultureInfo.InvariantCulture, "{0}_part{1}{2}", withoutExtension, part, extension);
        }
    }
}
