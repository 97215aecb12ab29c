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

    /// <summary>Loads resource dictionaries (themes) into the application's resources.</summary>
    public interface IResourceDictionaryLoader
    {
        void MergeResourceDictionary(Uri source);
    }

    /// <summary>Merges resource dictionaries into the resources of the running application.</summary>
    public class ApplicationResourceDictionaryLoader : IResourceDictionaryLoader
    {
        public void MergeResourceDictionary(Uri source)
        {
            Guard.ArgumentIsNotNull(source, () => source);
            var application = Application.Current;
            if (application != null)
            {
                application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = source });
            }
        }
    }
}
