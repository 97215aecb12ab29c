namespace Telvimex.LabCore.ArchiveViewer.Contracts.Filter
{
    using Telvimex.LabCore.Filter;

    /// <summary>
    /// Operator that represents the InRange operation.
    /// </summary>
    public class InRangeOperator : BinaryOperator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InRangeOperator" /> class.
        /// </summary>
        public InRangeOperator()
        {
            // DisplayText comes from FilterResource, which may be localized.
            this.AssignDisplayText();
        }

        /// <summary>
        /// Assigns the display text.
        /// </summary>
        private void AssignDisplayText()
        {
            this.DisplayText = FilterResource.InRange;
        }
    }
}
