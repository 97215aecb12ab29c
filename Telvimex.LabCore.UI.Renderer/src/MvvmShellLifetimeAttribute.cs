namespace Telvimex.LabCore.UI.Renderer
{
    using System;

    /// <summary>
    /// Marks a <see cref="System.ComponentModel.Composition.ExportAttribute"/> to be MVVM shell specific, as opposed to Pmd shells only.
    /// </summary>
    /// <remarks>
    /// MVVM shell specific means that the 
    /// -Instance is only created if a shell instance does not yet exist
    /// -Instance will be disposed, if the shell itself is disposed (like during a light weight ownerControl use case)
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class MvvmShellLifetimeAttribute : Attribute
    {
    }    
}
