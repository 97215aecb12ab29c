namespace Telvimex.DP.CalcPack.Tools.Data
{
    /// <summary>
    /// Locates a parameter in an ADF file, optionally tied to one condition type and value.
    /// </summary>
    public class ParameterIdentifier
    {
        /// <summary>
        /// The constructor for this class.
        /// </summary>
        /// <param name="id">Zero-based integer identifier.</param>
        /// <param name="adfFileIdentifier">Case-insensitive string identifier.</param>
        public ParameterIdentifier(int id, string adfFileIdentifier)
        {
            this.ParameterId = id;
            this.AdfFileIdentifier = adfFileIdentifier;
            // The simple constructor leaves the condition type and value null and the flag false.
            this.ConditionSpecificParameter = false;
        }

        /// <summary>
        /// Constructor used for condition-specific parameters.
        /// </summary>
        /// <param name="id">Zero-based integer identifier.</param>
        /// <param name="adfFileIdentifier">Case-insensitive string identifier.</param>
        /// <param name="conditionType">The type of condition (Condition1, Condition2, IMD, etc.)</param>
        /// <param name="conditionValue">The value of the condition (1,2,3,4, A,C,T,G, etc.).</param>
        public ParameterIdentifier(int id, string adfFileIdentifier, string conditionType, string conditionValue)
            : this(id, adfFileIdentifier)
        {
            this.ConditionType = conditionType;
            this.ConditionValue = conditionValue;
            // Only this constructor sets ConditionSpecificParameter. The type and value may still
            // be null if the caller passes null.
            this.ConditionSpecificParameter = true;
        }

        /// <summary>
        /// Gets the identifier of the parameter in the ADF File.
        /// </summary>
        public int ParameterId { get; private set; }

        /// <summary>
        /// Gets the name of the parameter in the ADF file.
        /// </summary>
        public string AdfFileIdentifier { get; private set; }

        /// <summary>
        /// Gets the condition type of the parameter.
        /// </summary>
        public string ConditionType { get; private set; }

        /// <summary>
        /// Gets the condition value for the parameter.
        /// </summary>
        public string ConditionValue { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the parameter is specific  to some condition.
        /// </summary>
        public bool ConditionSpecificParameter { get; private set; }
    }
}
