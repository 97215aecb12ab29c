/*
 * Exports a class as an IShortcutInvoker and attaches the ShortcutName metadata that
 * ShortcutRegistrationFactory reads to match invokers with configured shortcut names.
 */
using System;
using System.ComponentModel.Composition;


namespace Telvimex.LabCore.UI.Renderer.Shortcuts
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ShortcutInvokerAttribute : ExportAttribute, IShortcutInvokerMetadata
    {
        public ShortcutInvokerAttribute(string shortcutName)
            : base(typeof(IShortcutInvoker))
        {
            ShortcutName = shortcutName;
        }

        public string ShortcutName { get; private set; }
    }
}
