using System.Runtime.Serialization;

namespace Telvimex.LabCore.Filter
{
    /// <summary>
    /// Describes a string data filtering operator.
    /// </summary>
    [DataContract(Namespace = Contracts.Namespace, Name = "DoesNotContainOperator")]
    public class DoesNotContainOperator : BinaryOperator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DoesNotContainOperator" /> class.
        /// </summary>
        public DoesNotContainOperator()
        {
            // DisplayText comes from Resource, so it follows the culture in effect when the
            // instance is built, not when it is shown.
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
            // DataContractSerializer skips constructors, and DisplayText is set only here and in
            // the constructor, so without this a deserialized operator would have no display text.
            AssignDisplayText();
        }

        /// <summary>
        /// Obtains the diisplay text from resource and assigns it to the base class.
        /// </summary>
        private void AssignDisplayText()
        {
            // If the key is missing from the resources, ResourceManager.GetString returns null and
            // DisplayText ends up null.
            this.DisplayText = Resource.DoesNotContainOperatorDisplayText;
        }
    }
}
