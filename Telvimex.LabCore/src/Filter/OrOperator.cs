using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Describes the OR operator.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "OrOperator")]
    public class OrOperator : GroupOperator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrOperator" /> class.
        /// </summary>
        public OrOperator()
        {
            // Sets the localized text at construction; Resource.Culture is read at this moment, so
            // a later culture change does not update the instance.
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
            // Deserialization bypasses the constructor; this callback gives received instances the
            // same display text a newly constructed one gets.
            AssignDisplayText();
        }

        /// <summary>
        /// Obtains the diisplay text from resource and assigns it to the base class.
        /// </summary>
        private void AssignDisplayText()
        {
            // The text comes from this side's resources, never from the serialized data.
            this.DisplayText = Resource.OrOperatorDisplayText;
        }
    }
}
