namespace Telvimex.LabCore.UI.Controls.Controls
{
    using System.Collections.Generic;
    using Contexts;
    using StyleMappers;

    /// <summary>
    /// Represents a step in the <see cref="TelvimexTroubleshooterContentBox" />.
    /// </summary>
    public class TroubleshooterStep
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TroubleshooterStep" /> class.
        /// </summary>
        public TroubleshooterStep()
        {
            // The list is created here and its setter is private, so AnchorContexts is never null.
            this.AnchorContexts = new List<RscbAnchorPermanentContext>();
        }

        /// <summary>
        /// Gets the anchor contexts (used for navigation purposes).
        /// </summary>
        public IList<RscbAnchorPermanentContext> AnchorContexts
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the step control context.
        /// </summary>
        public RscbPermanentContext StepControlContext
        {
            // Assigned for every step built by the content box. Its identifier tells a start item
            // from a regular check item.
            get;
            set;
        }
    }
}
