namespace Telvimex.LC120.SampleEditor.Services
{
    /// <summary>
    /// One sample of a sample list file: the well and what the file says about its sample.
    /// </summary>
    public class SampleInfo
    {
        /// <summary>
        /// Gets or sets the well, e.g. "A1".
        /// </summary>
        public string Position { get; set; }

        public string SampleName { get; set; }

        public string SampleNote { get; set; }

        public string SamplePreparationNotes { get; set; }

        /// <summary>
        /// Gets or sets the gene (target) measured in the well.
        /// </summary>
        public string TargetName { get; set; }
    }
}
