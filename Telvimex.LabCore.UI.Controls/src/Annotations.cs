using System;

namespace Telvimex.LabCore.UI.Controls
{
    /// <summary>Code annotation: the marked element may be null, so a check is needed.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event)]
    internal sealed class CanBeNullAttribute : Attribute
    {
    }
}
