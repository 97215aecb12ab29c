// Stand-in for Microsoft.Practices.CompositeUI.SmartParts (Composite UI Application Block),
// written for this project: the smart part attribute, workspace contract and smart part info.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>
    /// Marks a view class; a control of such a class nested in a control built by a work item
    /// joins that work item's SmartParts and is built there.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmartPartAttribute : Attribute
    {
    }

    /// <summary>What a workspace uses to show a smart part (e.g. the tab title).</summary>
    public interface ISmartPartInfo
    {
        string Title { get; set; }
    }

    public class SmartPartInfo : Component, ISmartPartInfo
    {
        public string Title { get; set; }
    }

    public interface IWorkspace
    {
        event EventHandler<WorkspaceEventArgs> SmartPartActivated;

        /// <summary>The smart parts the workspace shows.</summary>
        ReadOnlyCollection<object> SmartParts { get; }

        object ActiveSmartPart { get; }

        void Close(object smartPart);

        void Show(object smartPart);

        void Show(object smartPart, ISmartPartInfo smartPartInfo);
    }

    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(object smartPart)
        {
            SmartPart = smartPart;
        }

        public object SmartPart { get; private set; }
    }

    /// <summary>Finds the info to show a smart part with.</summary>
    internal static class SmartPartInfoLookup
    {
        /// <summary>
        /// The info registered for the smart part with WorkItem.RegisterSmartPartInfo, else a new
        /// TInfo.
        /// </summary>
        internal static TInfo Find<TInfo>(object smartPart) where TInfo : ISmartPartInfo, new()
        {
            return Convert<TInfo>(WorkItem.GetRegisteredSmartPartInfo(smartPart));
        }

        /// <summary>The info as TInfo; an info of another type gives its title.</summary>
        internal static TInfo Convert<TInfo>(ISmartPartInfo info) where TInfo : ISmartPartInfo, new()
        {
            if (info is TInfo)
            {
                return (TInfo)info;
            }
            TInfo converted = new TInfo();
            if (info != null)
            {
                converted.Title = info.Title;
            }
            return converted;
        }
    }
}
