/*
 * Shows a grid of curve statistics for each gene setting that has standard points, taken from the
 * data provider's GeneSettings list. QuantGenesListChanged rebuilds that grid when the list
 * changes and when a new provider or dye comparer is assigned. A right-click on the grid builds a
 * popup menu on first use, with two actions: copy to clipboard and export to file. Both actions
 * render the grid through the printable component link into the printing system, then export it as
 * tab-separated text. On disposal the control stops listening to the list and clears its binding
 * source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;
using Telvimex.LC120.Infrastructure.Common.Properties;
using DevExpress.XtraVerticalGrid;
using Telvimex.LC120.Infrastructure.Common.Utils;
using Telvimex.LC120.Infrastructure.Interface.Services;
using log4net;

namespace Telvimex.LC120.Infrastructure.Common.Controls.StandardCurves
{
    /// <summary>
    /// A legend for a <see cref="StandardCurvesPlotter{TDataSource,TGeneSettings,TSampleSettings}"/>.
    /// </summary>
    public partial class StandardCurvesLegend<TDataSource, TGeneSettings, TSampleSettings> : XtraUserControl
        where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings> 
        where TGeneSettings : QuantGeneSettings 
        where TSampleSettings : SampleSettings
    {
        /// <summary>
        /// Being static in a generic class, one logger exists per closed combination of type
        /// arguments.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof (StandardCurvesLegend<TDataSource, TGeneSettings, TSampleSettings>));

        /// <summary>
        /// While set, this control is subscribed to the provider's GeneSettings.ListChanged; the
        /// setter and the Disposed handler remove that subscription.
        /// </summary>
        private IStandardCurvesDataProvider<TDataSource, TGeneSettings, TSampleSettings> dataProvider;
        /// <summary>
        /// When null, the grid keeps the order of the GeneSettings list.
        /// </summary>
        private PredefinedStringComparer dyeComparer;
        /// <summary>
        /// Stays null until the first right-click, when CreatePopupMenu builds it together with
        /// popupMenu.
        /// </summary>
        private BarManager barManager;
        /// <summary>
        /// Shared by file export and clipboard copy, so both produce the same tab-separated UTF-8
        /// text.
        /// </summary>
        private CsvExportOptions csvExportOptions;
        private PopupMenu popupMenu;
        /// <summary>
        /// Wraps vGridMain; CreateDocument is called on it before every export so the output
        /// matches the grid's current contents.
        /// </summary>
        private PrintableComponentLink printableComponentLink;
        private PrintingSystem printingSystem;
        
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public StandardCurvesLegend()
        {
            // Must run first, because the captions below overwrite those applied from resources
            // inside InitializeComponent.
            this.InitializeComponent();
            this.Disposed += StandardCurvesLegendDisposed;

            rowCorrelationCoefficient.Properties.Caption = Settings.Default.CorrelationCoefficentRowHeaderText;
            rowEfficiency.Properties.Caption = Settings.Default.EfficiencyRowHeaderText;
            rowGeneName.Properties.Caption = Settings.Default.GeneNameRowHeaderText;
            rowSlope.Properties.Caption = Settings.Default.SlopeRowHeaderText;
            rowStandardErrorOfEstimate.Properties.Caption = Settings.Default.StandardErrorOfEstimateRowHeaderText;
            rowYIntercept.Properties.Caption = Settings.Default.YInterceptRowHeaderText;

            csvExportOptions = new CsvExportOptions();
            // Despite the CSV option type, the output is tab-separated.
            csvExportOptions.Separator = "\t";
            csvExportOptions.TextExportMode = TextExportMode.Text;
            csvExportOptions.Encoding = Encoding.UTF8;

            printableComponentLink = new PrintableComponentLink();
            printableComponentLink.Component = vGridMain;
            printingSystem = new PrintingSystem();
            // The link and the printing system reference each other; exports go through
            // printingSystem, which renders this link.
            printingSystem.Links.AddRange(new object[] { printableComponentLink });
            printableComponentLink.PrintingSystem = printingSystem;
            printableComponentLink.PrintingSystemBase = printingSystem;
        }

        /// <summary>
        /// Gets/Sets the standard curves data provider.
        /// </summary>
        public IStandardCurvesDataProvider<TDataSource, TGeneSettings, TSampleSettings> DataProvider
        {
            get { return dataProvider; }
            set
            {
                // Unhooks from the old list before replacing the provider, so the old list no
                // longer calls back into this control.
                if (dataProvider != null && dataProvider.GeneSettings != null)
                {
                    dataProvider.GeneSettings.ListChanged -= QuantGenesListChanged;
                }

                dataProvider = value;

                if (dataProvider != null && dataProvider.GeneSettings != null)
                {
                    dataProvider.GeneSettings.ListChanged += QuantGenesListChanged;
                    // Fills the grid right away instead of waiting for a list change; the handler
                    // ignores its arguments, so nulls are passed. If the new provider's
                    // GeneSettings is null, the grid keeps whatever it showed before.
                    QuantGenesListChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the dye comparer.
        /// </summary>
        public PredefinedStringComparer DyeComparer
        {
            get { return dyeComparer; }
            set
            {
                dyeComparer = value;
                // Re-sorts the grid with the new comparer; assigning null falls back to the
                // unsorted branch of the handler, and nothing happens while no provider is set.
                QuantGenesListChanged(null, null);
            }
        }

        /// <summary>
        /// Gets/Sets a Windows provider service.
        /// </summary>
        public IWindowsProviderService WindowsProviderService { get; set; }

        /// <summary>
        /// Gets/Sets a shell extension service.
        /// </summary>
        public IShellExtensionService ShellExtensionService { get; set; }

        /// <summary>
        /// Gets/Sets a shell information provider service.
        /// </summary>
        public IShellInformationProviderService ShellInformationProviderService { get; set; }

        /// <summary>
        /// Keeps only gene settings whose StandardPoints is non-null and non-empty, then stores a
        /// snapshot array in the binding source. For example, with genes A (first dye "X"), B (no
        /// points) and C (first dye "Y"), B is dropped and A and C are ordered by DyeComparer on
        /// "X" and "Y". Because the result is an array, later list edits appear only when this
        /// handler runs again.
        /// </summary>
        private void QuantGenesListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (DyeComparer != null && dataProvider != null)
            {
                // OrderBy is stable, so gene settings whose first point has the same dye keep
                // their list order.
                iStatisticalDataBindingSource.DataSource = (from geneSetting in dataProvider.GeneSettings
                                                            where geneSetting.StandardPoints != null &&
                                                                  geneSetting.StandardPoints.Length > 0
                                                            select geneSetting)
                                                            .OrderBy(geneSetting => geneSetting.StandardPoints.First().DyeName,
                                                                     DyeComparer)
                                                            .ToArray();
            }
            else if (dataProvider != null)
            {
                iStatisticalDataBindingSource.DataSource = (from geneSetting in dataProvider.GeneSettings
                                                            where geneSetting.StandardPoints != null &&
                                                                  geneSetting.StandardPoints.Length > 0
                                                            select geneSetting).ToArray();
            }
        }

        /// <summary>
        /// Called once, on first right-click. BarManager.Form is taken from FindForm at that
        /// moment, so it is the form hosting the control when the menu is first used. The item Ids
        /// 0 and 1 are distinct within the manager.
        /// </summary>
        private void CreatePopupMenu()
        {
            barManager = new BarManager();
            popupMenu = new PopupMenu();
            barManager.BeginInit();
            popupMenu.BeginInit();

            BarButtonItem copyToClipboardItem = new BarButtonItem();
            copyToClipboardItem.Caption = StandardCurvesLegendNames.CopyToClipboardCaption;
            copyToClipboardItem.Id = 0;
            copyToClipboardItem.Name = "copyToClipboardItem";
            copyToClipboardItem.ItemClick += CopyToClipboardItemOnItemClick;

            BarButtonItem exportButtonItem = new BarButtonItem();
            exportButtonItem.Caption = StandardCurvesLegendNames.ExportToFileCaption;
            exportButtonItem.Id = 1;
            exportButtonItem.Name = "exportButtonItem";
            exportButtonItem.ItemClick += ExportButtonItemItemClick;

            barManager.Form = this.FindForm();
            barManager.Items.Add(copyToClipboardItem);
            barManager.Items.Add(exportButtonItem);
            popupMenu.ItemLinks.Add(copyToClipboardItem);
            popupMenu.ItemLinks.Add(exportButtonItem);
            popupMenu.Manager = barManager;
            popupMenu.Name = "popupMenu";
            barManager.EndInit();
            popupMenu.EndInit();
        }

        private void ShowContextMenu()
        {
            if (popupMenu == null)
            {
                CreatePopupMenu();
            }
            // Opens the menu at the current cursor position in screen coordinates.
            popupMenu.ShowPopup(Cursor.Position);
        }

        /// <summary>
        /// Produces "name - Tag", where name is the active experiment's name without directory or
        /// extension. For example, an experiment named "Run1.xyz" with Tag "FAM" yields "Run1 -
        /// FAM", and a null Tag yields "Run1 - ". Returns an empty string, after logging, when the
        /// service is not set.
        /// </summary>
        private String BuildDefaultFileName()
        {
            string defaultFileName = String.Empty;

            if (ShellInformationProviderService != null)
            {
                var experimentName = ShellInformationProviderService.GetExperimentName(ShellInformationProviderService.ActiveExperimentId);
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(experimentName);

                defaultFileName = String.Format("{0} - {1}", fileNameWithoutExtension, Tag);
            }
            else
            {
                log.Error("The ShellInformationProviderService was not initialized.");
            }

            return defaultFileName;
        }

        private void GridMainClick(object sender, EventArgs e)
        {
            // The Click event's arguments are only MouseEventArgs for mouse clicks; any other kind
            // gives null and is ignored, as is every button but the right one.
            var args = e as MouseEventArgs;

            if (args != null && args.Button == MouseButtons.Right)
            {
                ShowContextMenu();
            }
        }

        /// <summary>
        /// Unhooks the list subscription and drops the binding source; the field is null
        /// afterwards.
        /// </summary>
        private void StandardCurvesLegendDisposed(object sender, EventArgs e)
        {
            if (dataProvider != null && dataProvider.GeneSettings != null)
            {
                dataProvider.GeneSettings.ListChanged -= QuantGenesListChanged;
                dataProvider = null;
            }

            iStatisticalDataBindingSource.DataSource = null;
            iStatisticalDataBindingSource = null;
        }

        private void ExportButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            // Both services are needed: one shows the save dialog, the other reports failures.
            if (WindowsProviderService != null && ShellExtensionService != null)
            {
                var fileName = ShellExtensionService.ShowSaveFileDialog(BuildDefaultFileName(), Settings.Default.ExportGridToFileFilter);
                // A null or empty name, as returned when the dialog is cancelled, skips the
                // export.
                if (!String.IsNullOrEmpty(fileName))
                {
                    // Regenerates the document from the grid's current rows before exporting.
                    printableComponentLink.CreateDocument();
                    try
                    {
                        printingSystem.ExportToCsv(fileName, csvExportOptions);
                    }
                    catch (Exception exception)
                    {
                        // Failures are logged with the target file name and then shown to the user
                        // with the exception message.
                        log.Error(
                            String.Format(CultureInfo.CurrentCulture,
                                          "Error while exporting standard curve legend to file \"{0}\".",
                                          fileName), exception);
                        WindowsProviderService.ShowDetailedErrorMessage(exception.Message, StandardCurvesLegendNames.ExportErrorCaption);
                    }
                }
            }
            else
            {
                log.Error("The WindowsProviderService or ShellExtensionService was not initialized.");
            }
        }

        private void CopyToClipboardItemOnItemClick(object sender, ItemClickEventArgs itemClickEventArgs)
        {
            printableComponentLink.CreateDocument();
            try
            {
                MemoryStream stream = new MemoryStream();
                printingSystem.ExportToCsv(stream, csvExportOptions);
                // The export leaves the stream at its end, so it is rewound before being read back
                // as text.
                stream.Position = 0;
                StreamReader streamReader = new StreamReader(stream);
                string result = streamReader.ReadToEnd();
                // The clipboard receives the same tab-separated text that a file export would
                // write.
                Clipboard.SetText(result);
            }
            catch (Exception exception)
            {
                log.Error(
                    String.Format(CultureInfo.CurrentCulture,
                                  "Error while exporting standard curve legend to clipboard."), exception);
                WindowsProviderService.ShowDetailedErrorMessage(exception.Message, StandardCurvesLegendNames.ExportErrorCaption);
            }
        }
    }
}
