using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telvimex.LabCore.ComponentModel;
using Telvimex.LabCore.UI.AboutCallout;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Renderer.AboutCallout;

namespace Telvimex.LabCore.UI.Renderer.ToolBarArea
{
    /// <summary>The model behind the header of a tool bar item.</summary>
    public interface IToolBarItemModel
    {
        IToolBarModel ToolBarModel { get; }
    }

    /// <summary>
    /// Base of tool bar items: the header and the item content are made once, on first use; the
    /// item tells when it is expanded.
    /// </summary>
    public abstract class ToolBarItemBase : ObservableObject, IToolBarItem
    {
        private object headerContent;
        private object itemContent;
        private bool isExpanded;

        /// <summary>The name of the item: its type name unless a subclass gives another.</summary>
        public virtual string Name
        {
            get { return GetType().Name; }
        }

        public object HeaderContent
        {
            get { return headerContent ?? (headerContent = CreateHeaderContent()); }
        }

        public object ItemContent
        {
            get { return itemContent ?? (itemContent = CreateItemContent()); }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    OnPropertyChanged(() => IsExpanded);
                }
            }
        }

        /// <summary>Whether the item is closed while the tool bar is locked; by default it is.</summary>
        public virtual bool IsLockable
        {
            get { return true; }
        }

        /// <summary>Where the item stands in the global area; by default with the primary items.</summary>
        public virtual ToolBarItemCategory Category
        {
            get { return ToolBarItemCategory.Primary; }
        }

        /// <summary>Makes the header shown in the global area (a view, or a view model shown by its implicit view).</summary>
        protected abstract object CreateHeaderContent();

        /// <summary>Makes the content shown while the item is expanded; null for none.</summary>
        protected abstract object CreateItemContent();
    }

    /// <summary>Base of the view models of tool bar item headers: tells whether the tool bar is expanded and expands or collapses it.</summary>
    public class ToolBarItemViewModel : ObservableObject, IToolBarItemModel, IDisposable
    {
        public ToolBarItemViewModel(IToolBarModel toolBarModel)
        {
            Guard.ArgumentIsNotNull(toolBarModel, () => toolBarModel);
            ToolBarModel = toolBarModel;
            ToolBarModel.ToolBarStateChanged += OnToolBarStateChanged;
        }

        public IToolBarModel ToolBarModel { get; private set; }

        public bool IsToolBarExpanded
        {
            get { return ToolBarModel.IsToolBarExpanded; }
            set { ToolBarModel.IsToolBarExpanded = value; }
        }

        public void Dispose()
        {
            ToolBarModel.ToolBarStateChanged -= OnToolBarStateChanged;
        }

        private void OnToolBarStateChanged(object sender, ToolBarStateChangedEventArgs e)
        {
            OnPropertyChanged(() => IsToolBarExpanded);
        }
    }
}

namespace Telvimex.LabCore.UI.Renderer.Branding
{
    using Telvimex.LabCore.UI.Renderer.ToolBarArea;

    /// <summary>The branding of the global area: the product name; it opens the about callout.</summary>
    public class BrandingToolBarItem : ToolBarItemBase
    {
        private readonly Func<BrandingToolBarItemHeaderViewModel> headerViewModel;

        public BrandingToolBarItem(Func<BrandingToolBarItemHeaderViewModel> headerViewModel)
        {
            Guard.ArgumentIsNotNull(headerViewModel, () => headerViewModel);
            this.headerViewModel = headerViewModel;
        }

        public override bool IsLockable
        {
            get { return false; }
        }

        public override ToolBarItemCategory Category
        {
            get { return ToolBarItemCategory.Branding; }
        }

        protected override object CreateHeaderContent()
        {
            return headerViewModel();
        }

        protected override object CreateItemContent()
        {
            return null;
        }
    }

    /// <summary>The header of the branding item: the product name of the application; its command shows the about callout.</summary>
    public class BrandingToolBarItemHeaderViewModel : ObservableObject
    {
        private readonly ICalloutService calloutService;
        private readonly Func<AboutPortletCalloutViewModel> aboutViewModel;

        public BrandingToolBarItemHeaderViewModel(ICalloutService calloutService, Func<AboutPortletCalloutViewModel> aboutViewModel)
        {
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(aboutViewModel, () => aboutViewModel);
            this.calloutService = calloutService;
            this.aboutViewModel = aboutViewModel;
        }

        /// <summary>The product name of the application (its entry assembly), else the assembly name.</summary>
        public string ProductName
        {
            get
            {
                var application = UIApplication.Current;
                var assembly = application == null ? Assembly.GetEntryAssembly() : application.Assembly;
                if (assembly == null)
                {
                    return string.Empty;
                }
                var product = assembly.GetCustomAttribute<AssemblyProductAttribute>();
                return product != null && !string.IsNullOrEmpty(product.Product) ? product.Product : assembly.GetName().Name;
            }
        }

        public ICommand ShowAboutCommand
        {
            get { return new DelegateCommand(() => calloutService.ShowCallout(aboutViewModel(), false)); }
        }
    }

    /// <summary>The view of the branding header: the product name as a button that opens the about callout.</summary>
    public class BrandingToolBarItemHeaderView : UserControl
    {
        public BrandingToolBarItemHeaderView()
        {
            var button = new Button();
            button.SetBinding(ContentControl.ContentProperty, new Binding("ProductName"));
            button.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, new Binding("ShowAboutCommand"));
            Content = button;
        }
    }
}

namespace Telvimex.LabCore.UI.Renderer.AboutCallout
{
    using Telvimex.LabCore.UI.Renderer.ToolBarArea;

    /// <summary>The header of an about tool bar item: its command shows the about callout.</summary>
    public class AboutPortletHeaderViewModel : ToolBarItemViewModel
    {
        private readonly ICalloutService calloutService;
        private readonly Func<AboutPortletCalloutViewModel> aboutViewModel;

        public AboutPortletHeaderViewModel(IToolBarModel toolBarModel, ICalloutService calloutService, Func<AboutPortletCalloutViewModel> aboutViewModel)
            : base(toolBarModel)
        {
            Guard.ArgumentIsNotNull(calloutService, () => calloutService);
            Guard.ArgumentIsNotNull(aboutViewModel, () => aboutViewModel);
            this.calloutService = calloutService;
            this.aboutViewModel = aboutViewModel;
        }

        public ICommand ShowAboutCommand
        {
            get { return new DelegateCommand(() => calloutService.ShowCallout(aboutViewModel(), false)); }
        }
    }

    /// <summary>The view of the about header: a button showing the about callout.</summary>
    public class AboutPortletHeaderView : UserControl
    {
        public AboutPortletHeaderView()
        {
            var button = new Button { Content = "i" };
            button.SetBinding(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, new Binding("ShowAboutCommand"));
            Content = button;
        }
    }

    /// <summary>The about callout: the tabs the modules register (<see cref="IAboutTab"/>, named registrations), in name order.</summary>
    public class AboutPortletCalloutViewModel : ObservableObject, ICalloutAware
    {
        public AboutPortletCalloutViewModel(IServiceLocator serviceLocator)
        {
            Guard.ArgumentIsNotNull(serviceLocator, () => serviceLocator);
            Tabs = new ObservableCollection<IAboutTab>(serviceLocator.ResolveAll<IAboutTab>());
            SelectedTab = Tabs.FirstOrDefault();
        }

        public ObservableCollection<IAboutTab> Tabs { get; private set; }

        public IAboutTab SelectedTab { get; set; }

        public ICallout Callout { get; set; }

        public ICommand CloseCommand
        {
            get { return new DelegateCommand(() => { if (Callout != null) { Callout.Close(); } }); }
        }
    }

    /// <summary>The view of the about callout: one tab for each about tab.</summary>
    public class AboutPortletCalloutView : UserControl
    {
        public AboutPortletCalloutView()
        {
            var tabControl = new TabControl();
            tabControl.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Tabs"));
            tabControl.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("SelectedTab"));
            tabControl.DisplayMemberPath = "Header";
            var contentTemplate = new DataTemplate();
            var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
            presenter.SetBinding(ContentPresenter.ContentProperty, new Binding("Content"));
            contentTemplate.VisualTree = presenter;
            tabControl.ContentTemplate = contentTemplate;
            Content = tabControl;
        }
    }
}
