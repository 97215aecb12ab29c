using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Telvimex.LabCore.UI
{
    /// <summary>The window host of the UI: the size of its content and when it changes.</summary>
    public interface IUIHost
    {
        double ContentActualWidth { get; }

        double ContentActualHeight { get; }

        event EventHandler ContentResized;
    }

    /// <summary>The user interface cultures an application offers.</summary>
    public interface ISupportedUICultures
    {
        IEnumerable<CultureInfo> Cultures { get; }
    }

    /// <summary>
    /// Gives the resources of a generated resource class to bindings (through <see cref="Resource"/>);
    /// <see cref="Refresh"/> makes the bindings read them again, e.g. after the culture changed.
    /// </summary>
    public class ResourceWrapper<T> : INotifyPropertyChanged
    {
        public ResourceWrapper(T resource)
        {
            Resource = resource;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public T Resource { get; private set; }

        public void Refresh()
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("Resource"));
            }
        }
    }
}

namespace Telvimex.LabCore.UI.AboutCallout
{
    /// <summary>A tab of the about callout: its header and its content.</summary>
    public interface IAboutTab
    {
        string Header { get; set; }

        object Content { get; set; }
    }
}

namespace Telvimex.LabCore.UI.Navigation
{
    /// <summary>Makes request parameters.</summary>
    public static class Parameter
    {
        public static IParameter Create(string name, object value)
        {
            return new SimpleParameter(name, value);
        }
    }
}
