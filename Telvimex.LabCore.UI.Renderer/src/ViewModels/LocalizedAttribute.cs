using System;

namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
    /// <summary>
    /// Attribute to make sure that those properties can be localized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class LocalizedAttribute : Attribute
    {
    }
}
