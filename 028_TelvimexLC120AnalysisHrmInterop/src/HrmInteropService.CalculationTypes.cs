namespace Telvimex.LC120.Analysis.Hrm.Interop
{
    using System.ComponentModel;


    /// <summary>
    /// The underlying values are what the native side receives, so they must stay as they are.
    /// </summary>
    public enum NormalizationMode
    {
        [Description("Linear")]
        Linear = 0,

        [Description("Proportional")]
        Proportional = 1
    }
}
