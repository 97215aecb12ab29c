using System;
using System.Windows;

namespace Telvimex.LabCore.UI.Configuration
{
    /// <summary>The kind of screen and input the shell is laid out for.</summary>
    public enum InteractionModeKind
    {
        Standard = 0,
        MouseKeyboard = 1,
        Panel = 2,
        SmallTouch = 3,
        CompactTouch = 4,
        Virtual = 5,
        MultiWorkspace = 6
    }

    /// <summary>Where a merged resource dictionary ranks: application-wide styles first, module themes after them.</summary>
    public enum ResourceDictionaryKind
    {
        ApplicationLevel = 0,
        Module = 1
    }

    /// <summary>Loads resource dictionaries (themes) into the application's resources.</summary>
    public interface IResourceDictionaryLoader
    {
        void MergeResourceDictionary(Uri source);
    }

    /// <summary>
    /// Merges resource dictionaries into the resources of the running application. Application
    /// level dictionaries stay ahead of module dictionaries, so a module theme can override the
    /// application-wide styles whatever the order the modules load in.
    /// </summary>
    public class ResourceDictionaryLoader : IResourceDictionaryLoader
    {
        private int applicationLevelCount;

        public void MergeResourceDictionary(Uri source)
        {
            MergeResourceDictionary(source, ResourceDictionaryKind.Module);
        }

        public void MergeResourceDictionary(Uri source, ResourceDictionaryKind kind)
        {
            Guard.ArgumentIsNotNull(source, () => source);
            MergeResourceDictionary(new ResourceDictionary { Source = source }, kind);
        }

        public void MergeResourceDictionary(ResourceDictionary dictionary, ResourceDictionaryKind kind)
        {
            Guard.ArgumentIsNotNull(dictionary, () => dictionary);
            var application = Application.Current;
            if (application == null)
            {
                return;
            }
            var merged = application.Resources.MergedDictionaries;
            if (kind == ResourceDictionaryKind.ApplicationLevel)
            {
                merged.Insert(Math.Min(applicationLevelCount, merged.Count), dictionary);
                applicationLevelCount++;
            }
            else
            {
                merged.Add(dictionary);
            }
        }
    }
}

namespace Telvimex.LabCore.UI.Configuration
{
    using Telvimex.LabCore.UI.Parameterization.Mapping;

    /// <summary>Tells the interaction mode the shell runs in.</summary>
    public interface IInteractionModeInfo
    {
        InteractionModeKind InteractionMode { get; }
    }

    /// <summary>The interaction mode of the <see cref="InteractionModeMapping"/> the styles follow.</summary>
    public class InteractionModeInfo : IInteractionModeInfo
    {
        public InteractionModeKind InteractionMode
        {
            get { return InteractionModeMapping.Instance.InteractionMode; }
        }
    }
}
