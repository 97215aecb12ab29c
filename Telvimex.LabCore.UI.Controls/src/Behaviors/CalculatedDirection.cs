namespace Telvimex.LabCore.UI.Controls.Behaviors
{
    /// <summary>
    /// Defines the dimension which is calculated.
    /// </summary>
    public enum CalculatedDirection
    {
        /// <summary>
        /// The width is calculated.
        /// </summary>
        Width,

        /// <summary>
        /// The height is calculated.
        /// </summary>
        Height
    }
}
