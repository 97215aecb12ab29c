using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Telvimex.LabCore.UI.Navigation;

namespace Telvimex.LabCore.UI.Controls.Navigation
{
    /// <summary>How a navigation request made from a control places the target.</summary>
    public enum NavigationKind
    {
        /// <summary>The target is shown next to the current content.</summary>
        Drilldown,
        /// <summary>The target is shown next to the current content, replacing other drill-downs.</summary>
        DrilldownExclusive,
        /// <summary>The target replaces the shown content.</summary>
        JumpTo
    }

    /// <summary>Holds the request a navigation request extension built, for a binding to read.</summary>
    public class RequestExtensionProxy : INotifyPropertyChanged
    {
        private RequestData request;

        public event PropertyChangedEventHandler PropertyChanged;

        public RequestData Request
        {
            get { return request; }
            set
            {
                request = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Request"));
                }
            }
        }
    }

    /// <summary>A parameter of a navigation request written in markup; its value can be bound.</summary>
    public class RequestParameter : Freezable, IParameter
    {
        public static readonly DependencyProperty ParameterNameProperty =
            DependencyProperty.Register("ParameterName", typeof(string), typeof(RequestParameter), new PropertyMetadata(null));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(RequestParameter), new PropertyMetadata(null));

        public string ParameterName
        {
            get { return (string)GetValue(ParameterNameProperty); }
            set { SetValue(ParameterNameProperty, value); }
        }

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        string IParameter.Name
        {
            get { return ParameterName; }
        }

        Type IParameter.ValueType
        {
            get { return Value != null ? Value.GetType() : typeof(object); }
        }

        public bool IsPersistent { get; set; }

        public ParameterScope Scope { get; set; }

        protected override Freezable CreateInstanceCore()
        {
            return new RequestParameter();
        }
    }

    /// <summary>The parameters of a navigation request written in markup.</summary>
    public class RequestParameterCollection : ObservableCollection<IParameter>
    {
    }

    /// <summary>Asks the handler of <c>NavigatingCommand</c> whether a navigation may start.</summary>
    public class NavigatingCancelEventArgs : CancelEventArgs
    {
        public NavigatingCancelEventArgs(object dataContext)
        {
            DataContext = dataContext;
        }

        public object DataContext { get; private set; }
    }

    /// <summary>Tells the handler of <c>NavigatedCommand</c> how a navigation ended.</summary>
    public class NavigatedEventArgs : EventArgs
    {
        public NavigatedEventArgs(object dataContext, ResponseStatus responseStatus)
        {
            DataContext = dataContext;
            ResponseStatus = responseStatus;
        }

        public object DataContext { get; private set; }

        public ResponseStatus ResponseStatus { get; private set; }
    }
}
