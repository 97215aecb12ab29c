namespace Telvimex.LC120.Infrastructure.Shell.Dialogs
{
    using System;

    /// <summary>
    /// A status text item displayed by the splash form.
    /// </summary>
    public class SplashStatusTextItem
    {
        private readonly string text;
        /// <summary>
        /// This is a minimum only. The splash form may show the item longer. The one-argument
        /// constructor passes TimeSpan.Zero, which sets no minimum.
        /// </summary>
        private readonly TimeSpan minimumTimeSpanDisplayed;

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashStatusTextItem"/> class.
        /// </summary>
        /// <param name="text">The text of the item.</param>
        public SplashStatusTextItem(string text)
            : this(text, TimeSpan.Zero)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SplashStatusTextItem"/> class.
        /// </summary>
        /// <param name="text">The text of the item.</param>
        /// <param name="minimumTimeSpanDisplayed">The period of time for which the splash form should
        /// display this item (but not necessarily restricted to it).</param>
        public SplashStatusTextItem(string text, TimeSpan minimumTimeSpanDisplayed)
        {
            // Both values are fixed at construction. The text is stored as given, and null is not
            // rejected.
            this.text = text;
            this.minimumTimeSpanDisplayed = minimumTimeSpanDisplayed;
        }

        /// <summary>
        /// Gets the period of time for which the splash form should display this item.
        /// </summary>
        /// <value>The minimum time span displayed.</value>
        public TimeSpan MinimumTimeSpanDisplayed
        {
            get { return this.minimumTimeSpanDisplayed; }
        }

        /// <summary>
        /// Gets the text of the item.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get { return this.text; }
        }
    }
}
