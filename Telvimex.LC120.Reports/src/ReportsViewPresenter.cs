/*
 * Drives the report dialog. When the view is ready, it collects the registered modules that can
 * produce reports and fills in the default directory and report name. GenerateReport then makes
 * sure the target directory exists and prepares a folder named after the report, with
 * report_resources, images and scripts subfolders. It asks each reporting module to write its
 * pages, then writes the main HTML page with a navigation menu, a stylesheet, a script and images.
 * Failures are logged and shown in error dialogs, and the view is moved back to an editable state.
 * The two Validate methods return warning text, which is empty when the input is acceptable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Reports.Interface;
using Telvimex.LC120.Reports.Properties;

namespace Telvimex.LC120.Reports.Views.ReportsView
{
    public class ReportsViewPresenter : Presenter<IReportsView>
    {
        /// <summary>
        /// Names longer than this get the invalid-name warning from ValidateReportName.
        /// </summary>
        private const int MaxReportNameLength = 100;

        /// <summary>
        /// Allows only letters, digits, spaces, dots, hyphens, underscores and parentheses, and the
        /// lookahead rejects names made only of spaces and dots; for example "Run 1 (final)"
        /// matches, while "..." and "a/b" do not.
        /// </summary>
        private const string ValidReportNameExpression = @"^(?![ .]+$)[a-zA-Z0-9 .\-_()]+$";

        /// <summary>
        /// Id of the top-level navigation list; every generated link passes this id to selectItem,
        /// including links inside nested lists.
        /// </summary>
        private const string MainNavigationId = "main_nav_list";

        private const string ReportResourcesFolderName = "report_resources";

        private const string ImagesFolderName = "images";

        private const string ScriptsFolderName = "scripts";

        private static readonly ILog log = LogManager.GetLogger(typeof(ReportsViewPresenter));

        private readonly IShellInformationProviderService shellInformationProviderService;

        private readonly IModuleInformationProvider moduleInfoProviderService;

        private readonly IWindowsProviderService windowsProviderServiceProvider;

        /// <summary>
        /// Deferred LINQ query assigned in OnViewReady and re-evaluated each time it is counted or
        /// enumerated, so GenerateReport depends on OnViewReady having run first.
        /// </summary>
        private IEnumerable<IReportableModule> reportModules;

        /// <summary>
        /// Each service is required; a null one fails construction at once rather than at first
        /// use.
        /// </summary>
        [InjectionConstructor]
        public ReportsViewPresenter(
            [ServiceDependency]IShellInformationProviderService shellInformationProvider,
            [ServiceDependency]IWindowsProviderService windowsProviderServiceProvider,
            [ServiceDependency]IModuleInformationProvider moduleInfoProvider)
        {
            if (shellInformationProvider == null)
            {
                throw new ArgumentNullException("shellInformationProvider");
            }

            if (windowsProviderServiceProvider == null)
            {
                throw new ArgumentNullException("windowsProviderServiceProvider");
            }

            if (moduleInfoProvider == null)
            {
                throw new ArgumentNullException("moduleInfoProvider");
            }

            this.shellInformationProviderService = shellInformationProvider;
            this.windowsProviderServiceProvider = windowsProviderServiceProvider;
            this.moduleInfoProviderService = moduleInfoProvider;
        }

        public override void OnViewReady()
        {
            // Keeps only modules implementing IReportableModule, so the "as" cast after the type
            // check never yields null.
            this.reportModules = from m in this.moduleInfoProviderService.GetRegisteredModules()
                                 where m is IReportableModule
                                 select m as IReportableModule;
            base.OnViewReady();

            this.View.SetDefualtDirectory(this.shellInformationProviderService.GetDefaultExperimentsDirectory());
            // The suggested report name is the active experiment's name with its last extension
            // removed, e.g. "Run42.xml" gives "Run42".
            this.View.SetDefualtRepotName(Path.GetFileNameWithoutExtension(this.shellInformationProviderService.GetExperimentName(this.shellInformationProviderService.ActiveExperimentId)));
        }

        public override void OnCloseView()
        {
            base.CloseView();
        }

        /// <summary>
        /// Builds the report in path\reportName\ and ends by putting the view into the completed
        /// state. Each early return first logs the problem and shows it in a dialog, then leaves
        /// the view in the definition state (or in the failed state when the base directory cannot
        /// be created), so the user can change the input and retry.
        /// </summary>
        public void GenerateReport(string path, string reportName)
        {
            DirectoryInfo reportDirectory = new DirectoryInfo(path);

            // A missing base directory is created only after the user agrees; declining returns
            // the view to the definition state without touching the disk.
            if (!reportDirectory.Exists)
            {
                if (this.windowsProviderServiceProvider.ShowQuestion(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryQuestion, path), ReportsViewResource.ReportDirectoryDialogsCaption))
                {
                    try
                    {
                        Directory.CreateDirectory(reportDirectory.FullName);
                    }
                    catch (IOException ex)
                    {
                        // Each of these three handlers logs the failure, puts the view in the
                        // failed state with the same message, shows the exception text in a detail
                        // dialog and stops.
                        log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName), ex);
                        this.View.HandleReportGenerationFailedState(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName));
                        this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                        return;
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName), ex);
                        this.View.HandleReportGenerationFailedState(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName));
                        this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                        return;
                    }
                    catch (NotSupportedException ex)
                    {
                        log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName), ex);
                        this.View.HandleReportGenerationFailedState(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName));
                        this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                        return;
                    }
                }
                else
                {
                    this.View.HandleReportDefinitionState();
                    return;
                }
            }

            DirectoryInfo reportFilesFolder = null;
            try
            {
                // The trailing backslash makes FullName end with a separator, which the later
                // string concatenations ("report.html", "report_resources\...") and the base Uri
                // for relative links rely on; e.g. path C:\Reports and name Run42 give
                // C:\Reports\Run42\.
                reportFilesFolder = new DirectoryInfo(Path.Combine(path, reportName + "\\"));
            }
            catch (System.Security.SecurityException ex)
            {
                log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, Path.Combine(path, reportName + "\\")), ex);
                this.View.HandleReportDefinitionState();
                this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, Path.Combine(path, reportName + "\\")), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                return;
            }
            catch (PathTooLongException ex)
            {
                log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.OverwriteDirectoryFailedError, Path.Combine(path, reportName + "\\")), ex);
                this.View.HandleReportDefinitionState();
                this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, Path.Combine(path, reportName + "\\")), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                return;
            }

            // An existing folder holding both subfolders and files is replaced only after
            // confirmation; in every other case the else branch builds the structure, where Create
            // on an already existing folder leaves it in place.
            if (reportFilesFolder.Exists && reportFilesFolder.GetDirectories().Length > 0 && reportFilesFolder.GetFiles().Length > 0)
            {
                if (this.windowsProviderServiceProvider.ShowQuestion(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.ReplaceExistingReportDirectoryQuestion, reportFilesFolder.FullName), ReportsViewResource.ReportDirectoryDialogsCaption))
                {
                    try
                    {
                        // Only the folder's contents are cleared, subfolders recursively, and then
                        // the resource subfolders are recreated, so the report folder itself keeps
                        // existing throughout.
                        foreach (var d in reportFilesFolder.GetDirectories())
                        {
                            d.Delete(true);
                        }

                        foreach (var f in reportFilesFolder.GetFiles())
                        {
                            f.Delete();
                        }

                        reportFilesFolder.CreateSubdirectory(ReportResourcesFolderName);
                        DirectoryInfo reportResoucesFolder = reportFilesFolder.CreateSubdirectory(ReportResourcesFolderName);
                        reportResoucesFolder.CreateSubdirectory(ImagesFolderName);
                        reportResoucesFolder.CreateSubdirectory(ScriptsFolderName);
                    }
                    catch (IOException ex)
                    {
                        // Any failure while clearing or recreating returns the view to the
                        // definition state after logging and showing the error; files already
                        // deleted stay deleted.
                        log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.OverwriteDirectoryFailedError, reportDirectory.FullName), ex);
                        this.View.HandleReportDefinitionState();
                        this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.OverwriteDirectoryFailedError, reportDirectory.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                        return;
                    }
                    catch (System.Security.SecurityException ex)
                    {
                        log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.OverwriteDirectoryFailedError, reportDirectory.FullName), ex);
                        this.View.HandleReportDefinitionState();
                        this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.OverwriteDirectoryFailedError, reportDirectory.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                        return;
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.OverwriteDirectoryFailedError, reportDirectory.FullName), ex);
                        this.View.HandleReportDefinitionState();
                        this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportDirectory.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                        return;
                    }
                }
                else
                {
                    // Declining the replacement leaves the existing report untouched and lets the
                    // user pick another name or directory.
                    this.View.HandleReportDefinitionState();
                    return;
                }
            }
            else
            {
                try
                {
                    // Creates reportName\report_resources with its images and scripts subfolders,
                    // which the files written below expect to exist.
                    reportFilesFolder.Create();
                    DirectoryInfo reportResoucesFolder = reportFilesFolder.CreateSubdirectory(ReportResourcesFolderName);
                    reportResoucesFolder.CreateSubdirectory(ImagesFolderName);
                    reportResoucesFolder.CreateSubdirectory(ScriptsFolderName);
                }
                catch (IOException ex)
                {
                    log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportFilesFolder.FullName), ex);
                    this.View.HandleReportDefinitionState();
                    this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportFilesFolder.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                    return;
                }
                catch (UnauthorizedAccessException ex)
                {
                    log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportFilesFolder.FullName), ex);
                    this.View.HandleReportDefinitionState();
                    this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportFilesFolder.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                    return;
                }
                catch (NotSupportedException ex)
                {
                    log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportFilesFolder.FullName), ex);
                    this.View.HandleReportDefinitionState();
                    this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.CreateDirectoryFailedErrorMessage, reportFilesFolder.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                    return;
                }
            }

            // navigation collects the menu entries that modules return; failedPages collects one
            // message per module that threw.
            List<INavigationItem> navigation = new List<INavigationItem>();
            List<string> failedPages = new List<string>();

            try
            {
                // One progress step per module plus eight for the files written after the loop
                // (main page, stylesheet, script and five images); e.g. three modules give a
                // maximum of 11.
                this.View.SetGenerationProgressMaximum(this.reportModules.Count() + 8);
                foreach (var reportModule in this.reportModules)
                {
                    // A module's page that fails is left out of the navigation and reported once the
                    // other pages are written; a module without a page (null) is left out too.
                    try
                    {
                        // Each module receives the active experiment, the resource folder path
                        // (FullName already ends with a separator, giving
                        // ...\Run42\report_resources) and its own file name.
                        INavigationItem navigationItem = reportModule.CreateReportHtml(this.shellInformationProviderService.ActiveExperimentId, reportFilesFolder.FullName + ReportResourcesFolderName, reportModule.ReportFileName);
                        if (navigationItem != null)
                        {
                            navigation.Add(navigationItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.ReportGenerationFailed, reportModule.ReportFileName), ex);
                        failedPages.Add(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.ReportGenerationFailed, reportModule.ReportFileName) + " (" + ex.Message + ")");
                    }
                    // The step is taken whether or not the module succeeded, so every module
                    // counts toward the maximum.
                    this.View.PerformProgressStep();
                }

                StreamWriter detailedHTMLWriter = new StreamWriter(reportFilesFolder.FullName + "report.html");
                // The template is filled with the id that BuildNavigation gives its first
                // non-expandable top-level link (NavigationItemIdBase followed by "0") and with
                // the menu markup, whose links are made relative to the report folder.
                detailedHTMLWriter.Write(string.Format(CultureInfo.InvariantCulture, Resources.DetailReportHTML, Resources.NavigationItemIdBase + 0, this.BuildNavigation(new Uri(reportFilesFolder.FullName), navigation, MainNavigationId, Resources.NavigationItemIdBase)));
                detailedHTMLWriter.Close();
                this.View.PerformProgressStep();
                // Stylesheet and script paths are written with backslashes under report_resources,
                // matching the folders created above.
                StreamWriter cssWriter = new StreamWriter(reportFilesFolder.FullName + @"report_resources\report_style.css");
                cssWriter.Write(Resources.DetailReportStyle);
                cssWriter.Close();
                this.View.PerformProgressStep();
                StreamWriter scriptWriter = new StreamWriter(reportFilesFolder.FullName + @"report_resources\scripts\clmenu.js");
                scriptWriter.Write(Resources.ReportScript);
                scriptWriter.Close();
                this.View.PerformProgressStep();
                // The images are written by the native image library, which takes the path as it
                // is: it is built with the system's separator.
                Resources.logo.Save(Path.Combine(reportFilesFolder.FullName, ReportResourcesFolderName, ImagesFolderName, "logo.png"));
                this.View.PerformProgressStep();
                Resources.rochelogo.Save(Path.Combine(reportFilesFolder.FullName, ReportResourcesFolderName, ImagesFolderName, "rochelogo.jpg"));
                this.View.PerformProgressStep();
                Resources.collapse_icon.Save(Path.Combine(reportFilesFolder.FullName, ReportResourcesFolderName, ImagesFolderName, "collapse_icon.png"));
                this.View.PerformProgressStep();
                Resources.expand_icon.Save(Path.Combine(reportFilesFolder.FullName, ReportResourcesFolderName, ImagesFolderName, "expand_icon.png"));
                this.View.PerformProgressStep();
                Resources.hr.Save(Path.Combine(reportFilesFolder.FullName, ReportResourcesFolderName, ImagesFolderName, "hr.png"));
                this.View.PerformProgressStep();
            }
            catch (Exception ex)
            {
                // A failure while counting modules or writing the shared files aborts generation;
                // module pages already written stay on disk.
                log.Error(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.ReportGenerationFailed, reportFilesFolder.FullName), ex);
                this.View.HandleReportDefinitionState();
                this.windowsProviderServiceProvider.ShowDetailedErrorMessage(string.Format(CultureInfo.InvariantCulture, ReportsViewResource.ReportGenerationFailed, reportFilesFolder.FullName), ex.Message, ReportsViewResource.ReportDirectoryDialogsCaption);
                return;
            }

            // Module failures do not stop the report: after all other files are written they are
            // shown together, one per line, and the report still ends in the completed state.
            if (failedPages.Count > 0)
            {
                this.windowsProviderServiceProvider.ShowDetailedErrorMessage(ReportsViewResource.GeneratingReportError, string.Join(Environment.NewLine, failedPages.ToArray()), ReportsViewResource.ReportDirectoryDialogsCaption);
            }

            this.View.HandleReportGeneratioCompletedState();
        }

        public void ShowReport(string path)
        {
            // path must end with a separator, as the report folder's FullName does, because the
            // file name is appended directly before the page is handed to Process.Start.
            System.Diagnostics.Process.Start(path + "report.html");
        }

        /// <summary>
        /// Renders the items, sorted by Index, as a &lt;dl&gt; with the given id, and recurses into
        /// SubNodes; elementId names the list and menuItemId is the prefix of the link ids.
        /// </summary>
        private string BuildNavigation(Uri baseUri, IEnumerable<INavigationItem> navigation, string elementId, string menuItemId)
        {
            StringBuilder navigaionHtml = new StringBuilder();
            navigaionHtml.AppendLine(string.Format(CultureInfo.InvariantCulture, "<dl id=\"{0}\">", elementId));
            if (navigation != null)
            {
                // i counts only non-expandable links, so their ids stay consecutive: for a link, a
                // group and a link at one level, the two links get prefix+"0" and prefix+"1".
                int i = 0;
                foreach (var e in navigation.OrderBy(e => e.Index))
                {
                    if (!e.IsExpandable)
                    {
                        // href is the item's Uri made relative to the report folder, and target is
                        // ReportPageViewerId; the id and the top-level list id go to selectItem on
                        // click.
                        navigaionHtml.AppendLine(string.Format(CultureInfo.InvariantCulture, "<dt><a id=\"{0}\"onclick=\"selectItem('{0}', '{1}')\" href=\"{2}\" target=\"{3}\">{4}</a></dt>", menuItemId + (i++).ToString(CultureInfo.InvariantCulture), MainNavigationId, baseUri.MakeRelativeUri(e.Uri), Resources.ReportPageViewerId, e.Title));
                    }
                    else
                    {
                        // Expandable items have no href; clicking calls toggleMenu with the item's
                        // Id, the same id the nested list below receives, and the icon path is
                        // relative to the main page.
                        navigaionHtml.AppendLine(string.Format(CultureInfo.InvariantCulture, "<dt><a onclick=\"toggleMenu('{0}')\" target=\"{1}\">{2}<img id=\"expandStateIcon\" src=\"report_resources/images/expand_icon.png\"/></a></dt>", e.Id, Resources.ReportPageViewerId, e.Title));
                    }

                    if (e.SubNodes != null && e.SubNodes.Any())
                    {
                        // Sub-items become a nested <dl> with id e.Id inside its own <dt>, and
                        // their link ids use e.Id + "_menuItem" as prefix with a counter that
                        // starts again at 0.
                        navigaionHtml.Append(string.Format(CultureInfo.InvariantCulture, "<dt>{0}</dt>", this.BuildNavigation(baseUri, e.SubNodes, e.Id, e.Id + "_menuItem")));
                    }
                }
            }

            navigaionHtml.AppendLine("</dl>");
            return navigaionHtml.ToString();
        }

        internal string ValidateReportName(string name)
        {
            string warning = string.Empty;
            // Null or empty names produce no warning here; otherwise a name over 100 characters or
            // one failing the pattern gets the invalid-name warning.
            if (!string.IsNullOrEmpty(name) && (name.Length > MaxReportNameLength || !Regex.IsMatch(name, ValidReportNameExpression)))
            {
                warning = ReportsViewResource.InvalidReportNameWarning;
            }

            return warning;
        }

        /// <summary>
        /// Returns an empty string when the path is rooted and a DirectoryInfo can be built from
        /// it; otherwise it returns a warning chosen by the exception type. Only the path's form is
        /// checked, not whether the directory exists.
        /// </summary>
        internal string ValidateReportDirectory(string directory)
        {
            string warning = string.Empty;
            try
            {
                // A relative path such as "reports\out" gets the invalid-directory warning without
                // further checks.
                if (!Path.IsPathRooted(directory))
                {
                    warning = ReportsViewResource.InvalidDirectoryWarning;
                }
                else
                {
                    // ReSharper disable once UnusedVariable, this exists to make sure the directory path is valid before the report is generated.
                    var testDirectoryExistance = new DirectoryInfo(directory);
                }
            }
            catch (ArgumentNullException)
            {
                warning = ReportsViewResource.EmptyReportDirectoryWarning;
            }
            catch (System.Security.SecurityException)
            {
                warning = ReportsViewResource.RestrictedAccessDirectoryWarning;
            }
            catch (ArgumentException)
            {
                // ArgumentNullException derives from ArgumentException, so it has to be caught
                // first to get its own warning; the C# compiler rejects the reverse order.
                warning = ReportsViewResource.InvalidDirectoryWarning;
            }
            catch (PathTooLongException)
            {
                warning = ReportsViewResource.PathTooLongWarning;
            }
            catch (NotSupportedException)
            {
                warning = ReportsViewResource.InvalidDirectoryWarning;
            }

            return warning;
        }
    }
}
