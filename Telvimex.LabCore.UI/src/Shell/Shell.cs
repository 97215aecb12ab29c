using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.ComponentModel;

namespace Telvimex.LabCore.UI
{
    /// <summary>Finds the view type registered for a view model type.</summary>
    public interface IImplicitViewRegistry
    {
        void Register<TViewModel, TView>();

        void Register(Type viewModelType, Type viewType);

        /// <summary>The view type of the view model type (or of its nearest registered base type), or null.</summary>
        Type GetViewType(Type viewModelType);
    }

    public class ImplicitViewRegistry : IImplicitViewRegistry
    {
        private readonly Dictionary<Type, Type> views = new Dictionary<Type, Type>();

        public void Register<TViewModel, TView>()
        {
            Register(typeof(TViewModel), typeof(TView));
        }

        public void Register(Type viewModelType, Type viewType)
        {
            Guard.ArgumentIsNotNull(viewModelType, () => viewModelType);
            Guard.ArgumentIsNotNull(viewType, () => viewType);
            lock (views)
            {
                views[viewModelType] = viewType;
            }
            // The application shows a view model by its implicit data template: a view of the type.
            var application = Application.Current;
            if (application != null)
            {
                var template = new DataTemplate(viewModelType) { VisualTree = new FrameworkElementFactory(viewType) };
                application.Resources[new DataTemplateKey(viewModelType)] = template;
            }
        }

        public Type GetViewType(Type viewModelType)
        {
            lock (views)
            {
                for (var type = viewModelType; type != null; type = type.BaseType)
                {
                    Type viewType;
                    if (views.TryGetValue(type, out viewType))
                    {
                        return viewType;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>The window host of the application: its content size.</summary>
    public class UIApplicationHost : IUIHost
    {
        private readonly UIApplication application;
        private EventHandler contentResized;
        private Window observedWindow;

        internal UIApplicationHost(UIApplication application)
        {
            this.application = application;
        }

        /// <summary>Raised when the main window (and so its content) changed its size.</summary>
        public event EventHandler ContentResized
        {
            add
            {
                contentResized += value;
                ObserveMainWindow();
            }
            remove
            {
                contentResized -= value;
            }
        }

        private void ObserveMainWindow()
        {
            var window = application.MainWindow;
            if (window == null || ReferenceEquals(window, observedWindow))
            {
                return;
            }
            if (observedWindow != null)
            {
                observedWindow.SizeChanged -= OnWindowSizeChanged;
            }
            observedWindow = window;
            observedWindow.SizeChanged += OnWindowSizeChanged;
        }

        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var handler = contentResized;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public double ContentActualWidth
        {
            get
            {
                var root = application.RootVisual as FrameworkElement;
                return root == null ? 0 : root.ActualWidth;
            }
        }

        public double ContentActualHeight
        {
            get
            {
                var root = application.RootVisual as FrameworkElement;
                return root == null ? 0 : root.ActualHeight;
            }
        }
    }

    /// <summary>The running UI application: its main window, the visual root and resources.</summary>
    public class UIApplication
    {
        private static UIApplication current;

        public UIApplication(Application application)
        {
            Guard.ArgumentIsNotNull(application, () => application);
            Application = application;
            Host = new UIApplicationHost(this);
            Assembly = Assembly.GetEntryAssembly() ?? application.GetType().Assembly;
        }

        /// <summary>The UI application of the running WPF application (made on first use).</summary>
        public static UIApplication Current
        {
            get
            {
                if (current == null && Application.Current != null)
                {
                    current = new UIApplication(Application.Current);
                }
                return current;
            }
            set
            {
                current = value;
            }
        }

        public Application Application { get; private set; }

        public Window MainWindow
        {
            get { return Application.MainWindow; }
        }

        /// <summary>The content of the main window.</summary>
        public FrameworkElement RootVisual
        {
            get
            {
                var window = MainWindow;
                return window == null ? null : window.Content as FrameworkElement;
            }
        }

        public ResourceDictionary Resources
        {
            get { return Application.Resources; }
        }

        public UIApplicationHost Host { get; private set; }

        public Assembly Assembly { get; set; }

        public string AssemblyNamespace
        {
            get { return Assembly.GetName().Name; }
        }

        public object GetFocusedElement()
        {
            return Keyboard.FocusedElement;
        }

        /// <summary>The element that has the logical focus in the focus scope of the given element.</summary>
        public object GetFocusedElement(DependencyObject element)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            var scope = FocusManager.GetFocusScope(element);
            return scope == null ? null : FocusManager.GetFocusedElement(scope);
        }
    }
}

namespace Telvimex.LabCore.UI
{
    /// <summary>Names a view so that it can be looked up by that name.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ViewAttribute : Attribute
    {
        public ViewAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>Names a view model so that it can be looked up by that name.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ViewModelAttribute : Attribute
    {
        public ViewModelAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
