namespace Telvimex.DP.CalcPack.Common.Keywords
{
    /// <summary>
    /// Enumeration Operation that is used in RunParameterFilter Class 
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// Enum Equal 
        /// </summary>
        Equal, 

        /// <summary>
        /// Enum NotEqual
        /// </summary>
        NotEqual, 

        /// <summary>
        /// Enum GreaterThan
        /// </summary>
        GreaterThan, 

        /// <summary>
        /// Enum SmallerThan
        /// </summary>
        SmallerThan, 

        /// <summary>
        /// Enum String
        /// </summary>
        String
    }
}
