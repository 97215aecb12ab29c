using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Describes a string data filtering operator.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "StartsWithOperator")]
    public class StartsWithOperator : BinaryOperator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartsWithOperator" /> class.
        /// </summary>
        public StartsWithOperator()
        {
            // BinaryOperator exposes DisplayText; subclasses assign it both here and on
            // deserialization so the value is the same on either path.
            AssignDisplayText();
        }

        /// <summary>
        /// Ensures that the display text is assigned.
        /// The constructor is not called when the instance is deserialized.
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            // Without this callback, operators received over the wire would carry no display text,
            // because the constructor never runs for them.
            AssignDisplayText();
        }

        /// <summary>
        /// Obtains the diisplay text from resource and assigns it to the base class.
        /// </summary>
        private void AssignDisplayText()
        {
            // Changing the resource key here changes what every StartsWith operator displays,
            // including ones deserialized later.
            this.DisplayText = Resource.StartsWithOperatorDisplayText;
        }
    }
}
