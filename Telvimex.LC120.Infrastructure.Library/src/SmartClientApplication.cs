using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Services;

namespace Telvimex.LC120.Infrastructure.Library
{
    /// <summary>
    /// The program's start: a form shell application that registers the program's services in
    /// the root work item before the shell is created and the modules named in
    /// ProfileCatalog.xml are loaded, so that the shell and every module find them.
    /// </summary>
    /// <typeparam name="TWorkItem">The root work item.</typeparam>
    /// <typeparam name="TShell">The main form.</typeparam>
    public abstract class SmartClientApplication<TWorkItem, TShell> : FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        protected override void AddServices()
        {
            base.AddServices();

            ServiceCollection services = RootWorkItem.Services;
            services.AddNew<WorkspaceLocatorService, IWorkspaceLocatorService>();
            services.AddNew<ModuleInformationProvider, IModuleInformationProvider>();
            services.AddNew<WindowsProviderService, IWindowsProviderService>();
            services.AddNew<UserConfigurationService, IUserConfigurationService>();
            services.AddNew<RecentlyOpenedFilesService, IRecentlyOpenedFilesService>();
            services.AddNew<GlobalConfigurationService, IGlobalConfigurationService>();
            services.AddNew<GradientCalculator, IGradientCalculator>();
            services.AddNew<ColorResolvers, IColorResolvers>();
            services.AddNew<ExperimentInformationService, IExperimentInformationService>();
            services.AddNew<DefaultModelFactoryService, IDefaultModelFactoryService>();
            services.AddNew<Lc96FileHandlerService, ILc96FileHandlerService>();
            services.AddNew<RdmlFileHandlerService, IRdmlFileHandlerService>();
            services.AddNew<FileHandlerService, IFileHandlerService>();
            services.AddNew<MathService, IMathService>();
            services.AddNew<CalculationPackageService, ICalculationPackageService>();
            services.AddNew<CalculationService, ICalculationService>();
        }
    }
}
