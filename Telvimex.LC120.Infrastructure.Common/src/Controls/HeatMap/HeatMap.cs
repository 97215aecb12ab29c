/*
 * Wraps a plate grid in a user control that colours each well of one selected dye by a chosen
 * measure, such as Cq, call or concentration, or by one supplied through a custom provider, and
 * shows a matching legend beside the grid. A DyeValueSelector picks the dye and the measure. Its
 * change events recompute the value ranges from the plate items, refresh the legends and repaint,
 * while Plate_CustomItemDraw fills each cell through IColorResolvers. Plate selections go to an
 * AnalyticalViewsControllerBase, and selections published on its work item's SelectionChanged
 * topic are mirrored back, with a flag that stops the echo. The selected dye, measure and legend
 * visibility are kept in a HeatMapUserSettings object that is applied only when a data source is
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.EventBroker;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Common.Properties;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap
{
    /// <summary>
    /// T must be an IHeatMapItem, but drawing, tooltips and selection also cast items to
    /// IRemovableItem and, for each measure, to a provider interface such as ICqProvider; an item
    /// type lacking one of these throws InvalidCastException when that path runs.
    /// </summary>
    public class HeatMap<T> : XtraUserControl where T : IHeatMapItem
    {
        #region Constructor

        /// <summary>
        /// Overload for heat maps without a custom measure; passing a type that includes
        /// HeatMapType.Custom through it throws, because the provider is null.
        /// </summary>
        public HeatMap(HeatMapType heatMapType, IColorResolvers colorResolvers, IShellExtensionService shellExtensionService)
            : this(heatMapType, colorResolvers, shellExtensionService, null)
        {
        }

        public HeatMap(HeatMapType heatMapType, IColorResolvers colorResolvers, IShellExtensionService shellExtensionService, IHeatMapDataProvider customDataProvider)
        {
            InitializeComponent();

            // Cells are custom drawn, so user painting is double buffered; UpdateStyles applies
            // the changed styles at once.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();

            this.customDataProvider = customDataProvider;
            // The Custom check runs on the type exactly as passed in, before Kind() narrows it
            // below; the provider is needed later by InitializeLegends and by custom drawing and
            // tooltips.
            if ((heatMapType & HeatMapType.Custom) == HeatMapType.Custom && this.customDataProvider == null)
            {
                throw new ArgumentNullException("customDataProvider", "If the heatMapType contains HeatMapType.Custom, customDataProvider cannot be null.");
            }

            // The plate is created here but only added to pnPlate in OnLoad. Its three events
            // drive the control: selection goes to the controller, item drawing colours the cells,
            // and tooltip requests build the hover text.
            plate = new Plate<T>();
            plate.Dock = DockStyle.Fill;
            plate.LookAndFeel.SkinName = "CUI 30";
            plate.LookAndFeel.UseDefaultLookAndFeel = false;
            plate.RowBackColor = Color.White;
            plate.SquareCellsOnlyWhenAutoSized = false;
            plate.SelectionChanged += Plate_SelectionChanged;
            plate.CustomItemDraw += Plate_CustomItemDraw;
            plate.GetToolTipObjectInfo += Plate_GetToolTipObjectInfo;

            this.colorResolvers = colorResolvers;
            ShellExtensionService = shellExtensionService;

            // Dye and measure changes both end in a repaint; dye changes also recompute ranges and
            // legends, because those depend on the selected dye.
            dyeValueSelector.SelectedDyeChanged += DyeValueSelector_SelectedDyeChanged;
            dyeValueSelector.SelectedHeatMapTypeChanged += DyeValueSelector_SelectedHeatMapTypeChanged;
            dyeValueSelector.CustomHeatMapDataProvider = this.customDataProvider;
            // The callers' own names of the heat maps (report captions) draw as the built-in ones.
            heatMapType = heatMapType.Kind();
            dyeValueSelector.HeatMapType = heatMapType;

            // The detail check boxes only affect the text drawn in maximized mode, so toggling one
            // just repaints the plate.
            displayedDetailsSelector.chkbSampleName.CheckedChanged += (sender, args) => plate.Refresh();
            displayedDetailsSelector.chkbGeneName.CheckedChanged += (sender, args) => plate.Refresh();
            displayedDetailsSelector.chkbConditionName.CheckedChanged += (sender, args) => plate.Refresh();

            // isMaximized is still false here, so this removes the details panel that
            // InitializeComponent placed in the right column.
            UpdateMaximizedState();

            // Order matters: colorResolvers and customDataProvider must be set before
            // InitializeLegends uses them, and SelectLegend must follow it because legendWidths is
            // only created there.
            InitializeLegends(heatMapType);

            mapType = heatMapType;
            SelectLegend();

            // Disposal unhooks the event-broker subscription and the list-change handler, so
            // neither calls into a disposed control.
            Disposed += HeatMap_Disposed;
        }

        #endregion

        #region Fields

        private IColorResolvers colorResolvers;
        /// <summary>
        /// Holds the last saved dye, measure and legend visibility. SaveControlState writes it from
        /// the live controls, and ApplyControlState writes it back, which only happens during
        /// InitializeFromDataSource.
        /// </summary>
        private HeatMapUserSettings controlState = new HeatMapUserSettings();
        private List<string> dyeOrderDefinition = new List<string>();
        /// <summary>
        /// Lazy LINQ queries over plate.Items, rebuilt by UpdateMinMaxValues; every Count, Max or
        /// Min call enumerates the plate items again.
        /// </summary>
        private IEnumerable<double> concentrationValues;
        private IEnumerable<double> cqValues;
        private IEnumerable<double> epfValues;
        /// <summary>
        /// Cleared while SelectSeries selects cells in code, so a selection that came from the
        /// controller is not sent back to it.
        /// </summary>
        private bool handlePlateSelectionChange = true;
        /// <summary>
        /// Set while InitializeFromDataSource pushes the saved state into the selector, so selector
        /// change events in that window do not overwrite controlState.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// One legend control per single measure flag, filled by InitializeLegends. SelectLegend
        /// shows the entry for the selected measure, and a measure without an entry shows no
        /// legend.
        /// </summary>
        private Dictionary<HeatMapType, XtraUserControl> legends = new Dictionary<HeatMapType, XtraUserControl>();
        /// <summary>
        /// Right-column width for each legend, created in InitializeLegends: 135 pixels for the
        /// built-in legends, and the provider's width for the custom one.
        /// </summary>
        private Dictionary<HeatMapType, int> legendWidths;
        /// <summary>
        /// Bounds of the selected dye's usable values, null when no item qualifies; they feed both
        /// the cell colours and the floating-value legends.
        /// </summary>
        private double? maxConcentration = null;
        private double? maxCq = null;
        private double? maxEpf = null;
        /// <summary>
        /// Full flag set of measures this instance supports after Kind(); UpdateLegends only
        /// touches legends whose flag is in it.
        /// </summary>
        private HeatMapType mapType;
        private double? minConcentration = null;
        private double? minCq = null;
        private double? minEpf = null;
        private int numberOfCycles = 1;
        private Plate<T> plate;
        private MenuItem showLegendMenuItem;
        private bool showLegend = true;
        private bool enableLegendSwitching = true;
        private IHeatMapDataProvider customDataProvider;

        #endregion

        #region Control Event Handler

        /// <summary>
        /// Builds the plate layout and the context menu once the control loads. The legend menu
        /// item exists only from here on, so an EnableLegendSwitching value set earlier is applied
        /// when the item is created, and later values through the property setter.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            pnPlate.Controls.Add(plate);
            // WinForms docks controls from the back of the z-order forward, so bringing the
            // fill-docked plate to the front makes it take only the space left beside the
            // right-docked legend column.
            plate.BringToFront();

            var contextMenu = new ContextMenu();

            var copyToClipBoardItem = new MenuItem("Copy");
            copyToClipBoardItem.Click += CopyToClipBoardItemOnClick;
            var exportAsImageItem = new MenuItem("Export as Image");
            exportAsImageItem.Click += ExportAsImageItemOnClick;
            showLegendMenuItem = new MenuItem();
            // The legend starts visible because showLegend is true, so the item first offers to
            // hide it; UpdateLegendMenuItem keeps the text in step after that.
            showLegendMenuItem.Text = Properties.Resources.HideLegendLabel;
            showLegendMenuItem.Tag = "ShowLegend";
            showLegendMenuItem.Visible = EnableLegendSwitching;
            showLegendMenuItem.Click += MenuItemClick;

            contextMenu.MenuItems.Add(copyToClipBoardItem);
            contextMenu.MenuItems.Add(exportAsImageItem);
            contextMenu.MenuItems.Add("-");
            contextMenu.MenuItems.Add(showLegendMenuItem);

            ContextMenu = contextMenu;
        }

        #endregion

        #region Public Accessors

        public IShellExtensionService ShellExtensionService { get; set; }

        private AnalyticalViewsControllerBase analyticalViewsControllerBase;

        /// <summary>
        /// A null value is ignored and the current controller stays. Otherwise the old controller's
        /// SelectionChanged subscription is removed before subscribing on the new one, so the
        /// control never listens to two work items, and the new controller's current selection is
        /// copied onto the plate at once.
        /// </summary>
        public AnalyticalViewsControllerBase AnalyticalViewsControllerBase
        {
            get
            {
                return analyticalViewsControllerBase;
            }
            set
            {
                if (null != value)
                {
                    if (analyticalViewsControllerBase != null && analyticalViewsControllerBase.WorkItem != null)
                    {
                        analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(this, "SelectSeriesRange");
                    }

                    analyticalViewsControllerBase = value;

                    if (analyticalViewsControllerBase.WorkItem != null)
                    {
                        // The broker finds the handler by the method name "SelectSeriesRange", so
                        // renaming that public method is not caught by the compiler;
                        // ThreadOption.UserInterface asks for delivery on the UI thread because
                        // the handler touches controls.
                        analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].AddSubscription(this, "SelectSeriesRange", analyticalViewsControllerBase.WorkItem, ThreadOption.UserInterface);
                    }

                    UpdateSelection();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IEnumerable<string> DyeOrderDefinition
        {
            // Returns a copy, so callers cannot change the stored order, and assigning null clears
            // it. The order reaches the selector together with the dyes in
            // InitializeFromDataSource, so a new order takes effect on the next data load or list
            // change.
            get
            {
                return dyeOrderDefinition.ToArray();
            }
            set
            {
                dyeOrderDefinition.Clear();
                if (value != null)
                {
                    dyeOrderDefinition.AddRange(value);
                }
            }
        }

        /// <summary>
        /// This name, the two homozygote names and UnknownDisplayName label the Group legend. They
        /// are read only when that legend is built, so after changing them call
        /// UpdateGenotypeDisplayNamesInLegend.
        /// </summary>
        private string heterozygoteDisplayName;

        public string HeterozygoteDisplayName
        {
            get
            {
                return heterozygoteDisplayName;
            }
            set
            {
                heterozygoteDisplayName = value;
            }
        }

        private string homozygoteA;

        public string HomozygoteA
        {
            get
            {
                return homozygoteA;
            }
            set
            {
                homozygoteA = value;
            }
        }

        private string homozygoteB;

        public string HomozygoteB
        {
            get
            {
                return homozygoteB;
            }
            set
            {
                homozygoteB = value;
            }
        }

        private string negativeDisplayName;

        public string NegativeDisplayName
        {
            get
            {
                return negativeDisplayName;
            }
            set
            {
                negativeDisplayName = value;
            }
        }

        public System.Drawing.Size PlateSize
        {
            get
            {
                return plate.PlateSize;
            }
            set
            {
                plate.PlateSize = value;
            }
        }

        /// <summary>
        /// Showing sets the right column to 135 pixels and hiding collapses it to 0. SelectLegend
        /// also sets this width from legendWidths, so whichever of the two runs last decides the
        /// column width.
        /// </summary>
        public bool ShowLegend
        {
            get
            {
                return showLegend;
            }
            set
            {
                showLegend = value;
                pnlRightColumn.Width = showLegend ? 135 : 0;
            }
        }

        [DefaultValue(true)]
        public bool EnableLegendSwitching
        {
            get
            {
                return enableLegendSwitching;
            }
            set
            {
                if (enableLegendSwitching != value)
                {
                    enableLegendSwitching = value;

                    if (showLegendMenuItem != null)
                    {
                        showLegendMenuItem.Visible = enableLegendSwitching;
                    }
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public bool ShowDyeFilterPanel
        {
            get
            {
                return dyeValueSelector.ShowDyeFilterPanel;
            }
            set
            {
                dyeValueSelector.ShowDyeFilterPanel = value;

                if (!this.ShowDyeFilterPanel && !this.ShowTypeFilterPanel)
                {
                    this.dyeValueSelector.Visible = false;
                }
                else
                {
                    this.dyeValueSelector.Visible = true;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowTypeFilterPanel
        {
            get
            {
                return dyeValueSelector.ShowTypeFilterPanel;
            }
            set
            {
                dyeValueSelector.ShowTypeFilterPanel = value;

                if (!this.ShowDyeFilterPanel && !this.ShowTypeFilterPanel)
                {
                    this.dyeValueSelector.Visible = false;
                }
                else
                {
                    this.dyeValueSelector.Visible = true;
                }
            }
        }

        private string unknownDisplayName;

        public string UnknownDisplayName
        {
            get
            {
                return unknownDisplayName;
            }
            set
            {
                unknownDisplayName = value;
            }
        }

        /// <summary>
        /// The Group legend is built in the constructor, before callers can set the display-name
        /// properties, so this rebuilds it with the current names.
        /// </summary>
        public void UpdateGenotypeDisplayNamesInLegend()
        {
            UpdateGroupLegend();
        }

        private bool isMaximized = false;

        /// <summary>
        /// Maximized mode shows the details panel in the right column and draws the checked names
        /// as text in each cell; the setter applies both at once.
        /// </summary>
        public bool IsMaximized
        {
            get
            {
                return isMaximized;
            }
            set
            {
                isMaximized = value;
                UpdateMaximizedState();
            }
        }

        private bool isConditionDetailEnabled = true;

        /// <summary>
        /// Only controls whether the condition-name check box is visible in maximized mode. Drawing
        /// also requires it to be visible, so hiding it suppresses condition text even when it is
        /// checked.
        /// </summary>
        public bool IsConditionDetailEnabled
        {
            get
            {
                return isConditionDetailEnabled;
            }
            set
            {
                isConditionDetailEnabled = value;
                this.UpdateMaximizedState();
            }
        }

        /// <summary>
        /// Pushes the colour to every panel, to the plate and to the existing legends, so the empty
        /// plate area and exported images match the control.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;

                pnlRightColumn.BackColor = value;
                pnPlate.BackColor = value;
                pnlLegend.BackColor = value;
                displayedDetailsSelector.BackColor = value;
                plate.EmptyBackColor = value;
                plate.BackColor = value;
                dyeValueSelector.BackColor = value;

                if (legends != null)
                {
                    foreach (var legend in legends)
                    {
                        legend.Value.BackColor = value;
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the saved state back into the selector and the legend. It runs only inside
        /// InitializeFromDataSource, where isInitializing holds; so if setting the dye raises
        /// SelectedDyeChanged, the handler does not save the selector's old measure over
        /// controlState before the next line reads it.
        /// </summary>
        private void ApplyControlState()
        {
            dyeValueSelector.SelectedDye = controlState.SelectedDye;
            dyeValueSelector.SelectedHeatMapType = controlState.SelectedHeatMapType;
            ShowLegend = controlState.ShowLegend;

            UpdateLegendMenuItem();
        }

        /// <summary>
        /// Every ListChanged notification from the bound list reruns the whole data-source
        /// initialization, including reapplying the saved state.
        /// </summary>
        private void Data_ListChanged(object sender, ListChangedEventArgs e)
        {
            InitializeFromDataSource();
        }

        /// <summary>
        /// Colour ranges and legend contents depend on the selected dye, so they are recomputed
        /// before the repaint. User changes are saved to controlState; changes made during
        /// initialization are not.
        /// </summary>
        private void DyeValueSelector_SelectedDyeChanged(object sender, EventArgs e)
        {
            UpdateMinMaxValues();
            UpdateLegends();

            plate.Refresh();

            if (!isInitializing)
            {
                SaveControlState();
            }
        }

        /// <summary>
        /// Ranges depend only on the dye, not on the measure, so a measure change just repaints and
        /// swaps the visible legend.
        /// </summary>
        private void DyeValueSelector_SelectedHeatMapTypeChanged(object sender, EventArgs e)
        {
            plate.Refresh();

            SelectLegend();

            if (!isInitializing)
            {
                SaveControlState();
            }
        }

        /// <summary>
        /// Asks the shell for a path and saves the rendered control in the format matching the
        /// extension. An extension other than .png or .gif keeps the PNG default, e.g. "plate.bmp"
        /// is written as PNG data; a path without an extension saves nothing, and without a shell
        /// service nothing happens.
        /// </summary>
        private void ExportAsImageItemOnClick(object sender, EventArgs eventArgs)
        {
            if (ShellExtensionService != null)
            {
                var filePath = ShellExtensionService.ShowSaveFileDialog(string.Empty, "PNG image (*.png)|*.png|GIF image (*.gif)|*.gif");

                if (!string.IsNullOrEmpty(filePath))
                {
                    var fileExtension = Path.GetExtension(filePath);

                    if (!string.IsNullOrEmpty(fileExtension))
                    {
                        // Lower-casing with the invariant culture lets "Plate.GIF" match the
                        // ".gif" case.
                        fileExtension = fileExtension.ToLower(CultureInfo.InvariantCulture);
                        var imageFormat = ImageFormat.Png;

                        switch (fileExtension)
                        {
                            case ".png":
                                imageFormat = ImageFormat.Png;
                                break;

                            case ".gif":
                                imageFormat = ImageFormat.Gif;
                                break;
                        }

                        // GetHeatMapAsImage hands a new bitmap to the caller, so it is disposed
                        // here after saving.
                        using (var plateAsImage = GetHeatMapAsImage())
                        {
                            plateAsImage.Save(filePath, imageFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the same rendering used for image export to the clipboard.
        /// </summary>
        private void CopyToClipBoardItemOnClick(object sender, EventArgs eventArgs)
        {
            Clipboard.SetImage(GetHeatMapAsImage());
        }

        /// <summary>
        /// Names the genes at one position for the Group tooltip by comparing only the first and
        /// last items. If the two share a name, that name is used, e.g. "X" and "X" give "X";
        /// differing names give the MultipleOccurancesFormat setting; one item or none gives an
        /// empty string.
        /// </summary>
        private string GetGeneName(T[] positionItems)
        {
            var name = string.Empty;
            if (positionItems.Length > 1)
            {
                var firstGeneName = positionItems.First();

                if (firstGeneName.GeneName == positionItems.Last().GeneName)
                {
                    name = positionItems.First().GeneName;
                }
                else
                {
                    name = Settings.Default.MultipleOccurancesFormat;
                }
            }
            return name;
        }

        private void HeatMap_Disposed(object sender, EventArgs e)
        {
            UnsubscribeHandlers();
        }

        /// <summary>
        /// Ranges and legends are computed first, then the distinct dyes of all items are handed to
        /// the selector in the configured order, and only after that are the saved dye and measure
        /// applied to the selector.
        /// </summary>
        private void InitializeFromDataSource()
        {
            isInitializing = true;

            UpdateMinMaxValues();
            UpdateLegends();

            var dyes = plate.Items.Select(r => r.Dye).Distinct();
            dyeValueSelector.SetDyes(dyes, dyeOrderDefinition);

            ApplyControlState();

            isInitializing = false;
        }

        /// <summary>
        /// Only the legend item is handled here; the copy and export items have their own Click
        /// handlers. A user toggle is saved straight away.
        /// </summary>
        private void MenuItemClick(object sender, EventArgs e)
        {
            var menuItem = sender as MenuItem;
            if (menuItem != null)
            {
                if (menuItem == showLegendMenuItem)
                {
                    ShowLegend = !ShowLegend;
                    UpdateLegendMenuItem();
                    SaveControlState();
                }
            }
        }

        /// <summary>
        /// Only items of the selected dye are painted here. Custom colours come from the provider.
        /// Otherwise removed items get RemovedColor and excluded ones NullColor before any measure
        /// is read, and the rest are coloured by the selected measure. A selected measure not
        /// listed in the switch throws while painting.
        /// </summary>
        private void Plate_CustomItemDraw(object sender, CustomItemDrawEventArgs<T> e)
        {
            var currentDyeItem = e.Item;
            if (currentDyeItem.Dye.Equals(dyeValueSelector.SelectedDye, StringComparison.Ordinal))
            {
                var removableItem = (IRemovableItem)e.Item;
                Brush brush;

                if (dyeValueSelector.SelectedHeatMapType == HeatMapType.Custom)
                {
                    brush = new SolidBrush(customDataProvider.GetColor(e.Item));
                }
                else
                {
                    if (removableItem.RemovedBySettings)
                    {
                        brush = new SolidBrush(colorResolvers.RemovedColor);
                    }
                    else if (removableItem.Excluded)
                    {
                        brush = new SolidBrush(colorResolvers.NullColor);
                    }
                    else
                    {
                        switch (dyeValueSelector.SelectedHeatMapType)
                        {
                            // Cq, concentration and EPF colours are scaled between the bounds from
                            // UpdateMinMaxValues, so those bounds must be current for the selected
                            // dye before painting.
                            case HeatMapType.Cq:
                                brush = colorResolvers.GetCqColor(((ICqProvider)e.Item).Cq, minCq, maxCq);
                                break;

                            case HeatMapType.Call:
                                brush = colorResolvers.GetCallColor(((ICallProvider)e.Item).Call);
                                break;

                            case HeatMapType.Concentration:
                                brush = colorResolvers.GetConcentrationColor(((IConcentrationProvider)e.Item).Concentration, minConcentration, maxConcentration);
                                break;

                            case HeatMapType.Epf:
                                brush = colorResolvers.GetEpfColor(((IEPFProvider)e.Item).EPF, minEpf, maxEpf);
                                break;

                            case HeatMapType.Group:
                                brush = colorResolvers.GetGroupColor(((IGroupProvider)e.Item).CalculatedGroupType);
                                break;

                            case HeatMapType.TmCount:
                                brush = colorResolvers.GetTmCountColor(((ITmCountProvider)e.Item).TmCount);
                                break;

                            case HeatMapType.Failure:
                                brush = colorResolvers.GetFailureColor(((IFailureProvider)e.Item).FailureState);
                                break;

                            case HeatMapType.CombinedCall:
                                brush = colorResolvers.GetCombinedResultColor(((ICombinedCallProvider)e.Item).CombinedResult);
                                break;

                            default:
                                throw new InvalidOperationException("Unknown heat map type.");
                        }
                    }
                }

                e.Graphics.FillRectangle(brush, e.Bounds);

                // In maximized mode the checked names are stacked from the top of the cell, and ft
                // holds the height already used.
                if (IsMaximized)
                {
                    var centerStringFormat = new StringFormat();
                    centerStringFormat.Alignment = StringAlignment.Center;
                    centerStringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    var centerBothStringFormat = new StringFormat();
                    centerBothStringFormat.Alignment = StringAlignment.Center;
                    centerBothStringFormat.LineAlignment = StringAlignment.Center;

                    float ft = 0;

                    // Text turns white on dark fills, where the red, green and blue components sum
                    // to less than 300: (100, 80, 90) sums to 270 and gets white text, while (200,
                    // 200, 200) sums to 600 and keeps black. A fill that is not a SolidBrush keeps
                    // black.
                    var currentColor = brush as SolidBrush;
                    var fontColor = Color.Black;
                    if (currentColor != null && currentColor.Color.R + currentColor.Color.G + currentColor.Color.B < 300)
                    {
                        fontColor = Color.White;
                    }

                    if (displayedDetailsSelector.chkbSampleName.Checked)
                    {
                        var size = e.Graphics.MeasureString(e.Item.SampleName, Font);
                        // A line is drawn only if it fits in the height that is left. With a
                        // 40-pixel cell and 13-pixel lines, the sample name takes 0 to 13, the
                        // gene name 13 to 26, and the condition name still fits, since 13 is at
                        // most 40 minus 26, which is 14.
                        if (size.Height <= e.Bounds.Height - ft)
                        {
                            var rectangle = new RectangleF(e.Bounds.X, e.Bounds.Y + ft, e.Bounds.Width, size.Height);
                            ft += size.Height;

                            e.Graphics.DrawString(e.Item.SampleName, Font, new SolidBrush(fontColor), rectangle, centerStringFormat);
                        }
                    }

                    if (displayedDetailsSelector.chkbGeneName.Checked)
                    {
                        var size = e.Graphics.MeasureString(e.Item.GeneName, Font);
                        if (size.Height <= e.Bounds.Height - ft)
                        {
                            var rectangle = new RectangleF(e.Bounds.X, e.Bounds.Y + ft, e.Bounds.Width, size.Height);
                            ft += size.Height;

                            e.Graphics.DrawString(e.Item.GeneName, Font, new SolidBrush(fontColor), rectangle, centerStringFormat);
                        }
                    }

                    // The condition line also needs its check box to be visible, which
                    // UpdateMaximizedState ties to IsConditionDetailEnabled; it does not advance
                    // ft because nothing is stacked below it.
                    if (displayedDetailsSelector.chkbConditionName.Checked && displayedDetailsSelector.chkbConditionName.Visible)
                    {
                        var size = e.Graphics.MeasureString(e.Item.ConditionName, Font);
                        if (size.Height <= e.Bounds.Height - ft)
                        {
                            var rectangle = new RectangleF(e.Bounds.X, e.Bounds.Y + ft, e.Bounds.Width, size.Height);
                            e.Graphics.DrawString(e.Item.ConditionName, Font, new SolidBrush(fontColor), rectangle, centerStringFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the details panel to the right column when maximized and removes it otherwise,
        /// guarded by Contains so repeated calls never add it twice, then repaints so the cell text
        /// appears or disappears.
        /// </summary>
        void UpdateMaximizedState()
        {
            if (IsMaximized)
            {
                if (!pnlRightColumn.Contains(pnlMaximizedProperties))
                {
                    pnlRightColumn.Controls.Add(pnlMaximizedProperties);
                }

                if (IsConditionDetailEnabled == true)
                {
                    displayedDetailsSelector.chkbConditionName.Visible = true;
                }
                else
                {
                    displayedDetailsSelector.chkbConditionName.Visible = false;
                }
            }
            else
            {
                if (pnlRightColumn.Contains(pnlMaximizedProperties))
                {
                    pnlRightColumn.Controls.Remove(pnlMaximizedProperties);
                }
            }

            this.plate.Refresh();
        }

        /// <summary>
        /// Describes the first item at the hovered position whose dye is the selected one. Items
        /// that are removed or excluded or not IRemovableItem, and positions without that dye, get
        /// no tooltip. The text starts with the position and then adds lines that depend on the
        /// measure.
        /// </summary>
        private void Plate_GetToolTipObjectInfo(object sender, ToolTipInformationEventArgs<T> e)
        {
            var currentDyeItem = (IHeatMapItem)e.Items.FirstOrDefault(i => i.Dye.Equals(dyeValueSelector.SelectedDye, StringComparison.Ordinal));
            if (currentDyeItem != null)
            {
                var removableItem = currentDyeItem as IRemovableItem;
                if (removableItem != null && !removableItem.RemovedBySettings && !removableItem.Excluded)
                {
                    var info = new DevExpress.Utils.ToolTipControlInfo();
                    info.Title = currentDyeItem.SampleName ?? string.Empty;
                    info.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
                    var toolTipBuilder = new StringBuilder();
                    // {0,-8} pads the label to eight characters, left aligned, so the values line
                    // up beneath each other.
                    toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-8}{1}\n", Settings.Default.HeatMapToolTipPositionLabel + ":", currentDyeItem.Position);

                    if (dyeValueSelector.SelectedHeatMapType == HeatMapType.Custom)
                    {
                        toolTipBuilder.Append(customDataProvider.GetToolTipPart(currentDyeItem));
                    }
                    else if (dyeValueSelector.SelectedHeatMapType == HeatMapType.Group)
                    {
                        // Group tooltips show the gene name across all items at the position, not
                        // only across those of the selected dye.
                        toolTipBuilder.AppendFormat(CultureInfo.InvariantCulture, Settings.Default.HeatMapToolTipGeneNameLabel + " {0}\n", GetGeneName(e.Items.ToArray()));

                        var currentCallItem = currentDyeItem as IGroupProvider;
                        if (currentCallItem != null && currentCallItem.CalculatedGroupType != GroupType.Error)
                        {
                            // Items in the Error group show no genotype line.
                            toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-8}{1}", Settings.Default.HeatMapToolTipGroupLabel + ":", currentCallItem.Genotype);
                        }
                    }
                    else if (dyeValueSelector.SelectedHeatMapType == HeatMapType.Failure)
                    {
                        var currentTmCountItem = currentDyeItem as IFailureProvider;
                        if (currentTmCountItem != null && currentTmCountItem.FailureState == FailureStates.Failed)
                        {
                            toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-8}{1}", Settings.Default.HeatMapToolTipFailureLabel + ": ", currentTmCountItem.FailureFull);
                        }
                    }
                    else if (dyeValueSelector.SelectedHeatMapType == HeatMapType.CombinedCall)
                    {
                        var currentCombinedCallItem = currentDyeItem as ICombinedCallProvider;

                        if (currentCombinedCallItem != null && (currentCombinedCallItem.CombinedResult.HasValue))
                        {
                            // With a combined result the text is rebuilt from scratch with
                            // 20-character labels, so the longer combined-call label lines up with
                            // the others; the position line is written again in that width.
                            toolTipBuilder.Clear();
                            toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-20}{1}\n", Settings.Default.HeatMapToolTipPositionLabel + ":", currentDyeItem.Position);
                            toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-20}{1}\n", Settings.Default.HeatMapToolTipCombinedCallLabel + ": ", currentCombinedCallItem.CombinedResult);
                            toolTipBuilder.Append(BuildBasicTooltipInfoForCombinedResult(currentDyeItem));
                        }
                        else
                        {
                            // Without a combined result the text falls back to the basic
                            // eight-character lines.
                            toolTipBuilder.Append(BuildBasicTooltipInfo(currentDyeItem));
                        }
                    }
                    else
                    {
                        toolTipBuilder.Append(BuildBasicTooltipInfo(currentDyeItem));
                    }

                    info.Text = toolTipBuilder.ToString();
                    e.Info = info;
                }
            }
        }

        /// <summary>
        /// Forwards user selections to the controller as graph ids, leaving out items removed by
        /// settings. The control passes itself as sender, so its own SelectionChanged subscription
        /// ignores the echo. Without a controller, or while SelectSeries is selecting, nothing is
        /// sent; a null WellContent sends an empty array.
        /// </summary>
        private void Plate_SelectionChanged(object sender, PlateSelectionEventArgs<T> e)
        {
            if (handlePlateSelectionChange && AnalyticalViewsControllerBase != null)
            {
                var graphIds = new List<Guid>();
                if (e.WellContent != null)
                {
                    foreach (var selected in e.WellContent)
                    {
                        if (!((IRemovableItem)selected).RemovedBySettings)
                        {
                            graphIds.Add(selected.GraphId);
                        }
                    }
                }

                AnalyticalViewsControllerBase.ChangeSelection(this, graphIds.ToArray());
            }
        }

        /// <summary>
        /// Copies the live selector values and legend visibility into controlState, which
        /// GetUserSettings then clones.
        /// </summary>
        private void SaveControlState()
        {
            controlState.SelectedDye = dyeValueSelector.SelectedDye;
            controlState.SelectedHeatMapType = dyeValueSelector.SelectedHeatMapType;
            controlState.ShowLegend = showLegend;
        }

        /// <summary>
        /// Clears the legend panel and shows the legend for the selected measure, resizing the
        /// right column to that measure's width. A measure with no legend leaves the panel empty
        /// and the width unchanged. legendWidths must exist, so this cannot run before
        /// InitializeLegends.
        /// </summary>
        private void SelectLegend()
        {
            pnlLegend.Controls.Clear();

            if (legends.ContainsKey(dyeValueSelector.SelectedHeatMapType))
            {
                var legend = legends[dyeValueSelector.SelectedHeatMapType];

                if (legendWidths.ContainsKey(dyeValueSelector.SelectedHeatMapType))
                {
                    pnlRightColumn.Width = legendWidths[dyeValueSelector.SelectedHeatMapType];
                }

                pnlLegend.Controls.Add(legend);
            }
        }

        /// <summary>
        /// Adds one line for each provider interface the item implements, whatever the selected
        /// measure, so a Cq view can also list call, concentration, EPF and Tm count. Cq shows two
        /// decimals, EPF four, and concentration is written in scientific form with three decimals,
        /// e.g. 123400 becomes 1.234E+5.
        /// </summary>
        private string BuildBasicTooltipInfo(IHeatMapItem currentDyeItem)
        {
            var toolTipBuilder = new StringBuilder();

            var currentCallItem = currentDyeItem as ICallProvider;
            if (currentCallItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-8}{1}\n", Settings.Default.HeatMapToolTipCallLabel + ":", currentCallItem.Call);
            }

            var currentCqItem = currentDyeItem as ICqProvider;

            if (currentCqItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-8}{1:n2}\n", Settings.Default.HeatMapToolTipCqLabel + ":", currentCqItem.Cq);
            }

            var currentConcentrationItem = currentDyeItem as IConcentrationProvider;
            if (currentConcentrationItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-8}{1:0.000E+0}\n", Settings.Default.HeatMapToolTipConcentrationLabel + ":", currentConcentrationItem.Concentration);
            }

            var currentEPFItem = currentDyeItem as IEPFProvider;
            if (currentEPFItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-8}{1:n4}\n", Settings.Default.HeatMapToolTipEPFLabel + ":", currentEPFItem.EPF);
            }

            var currentTmCountItem = currentDyeItem as ITmCountProvider;
            if (currentTmCountItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, Settings.Default.HeatMapToolTipTmCountLabel + ": {0}", currentTmCountItem.TmCount);
            }

            return toolTipBuilder.ToString();
        }

        /// <summary>
        /// Same lines as BuildBasicTooltipInfo in the 20-character layout, without the Tm count
        /// line.
        /// </summary>
        private string BuildBasicTooltipInfoForCombinedResult(IHeatMapItem currentDyeItem)
        {
            var toolTipBuilder = new StringBuilder();

            var currentCallItem = currentDyeItem as ICallProvider;
            if (currentCallItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-20}{1}\n", Settings.Default.HeatMapToolTipCallLabel + ":", currentCallItem.Call);
            }

            var currentCqItem = currentDyeItem as ICqProvider;

            if (currentCqItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-20}{1:n2}\n", Settings.Default.HeatMapToolTipCqLabel + ":", currentCqItem.Cq);
            }

            var currentConcentrationItem = currentDyeItem as IConcentrationProvider;
            if (currentConcentrationItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-20}{1:0.000E+0}\n", Settings.Default.HeatMapToolTipConcentrationLabel + ":", currentConcentrationItem.Concentration);
            }

            var currentEPFItem = currentDyeItem as IEPFProvider;
            if (currentEPFItem != null)
            {
                toolTipBuilder.AppendFormat(CultureInfo.CurrentCulture, "{0,-20}{1:n4}\n", Settings.Default.HeatMapToolTipEPFLabel + ":", currentEPFItem.EPF);
            }

            return toolTipBuilder.ToString();
        }

        /// <summary>
        /// Maps graph ids to plate positions by scanning every item and selects those cells; a null
        /// id list selects an empty set. The ids are copied into a list first, so the incoming
        /// sequence is enumerated only once.
        /// </summary>
        private void SelectSeries(IEnumerable<Guid> graphIds)
        {
            var plateItems = new List<PlatePosition>();
            if (graphIds != null)
            {
                var graphIdsList = new List<Guid>(graphIds);

                foreach (var item in plate.Items)
                {
                    if (graphIdsList.Contains(item.GraphId))
                    {
                        plateItems.Add(new PlatePosition(item.ColumnIndex, item.RowIndex));
                    }
                }
            }

            // The flag is lowered around SelectCells, so the SelectionChanged this raises is not
            // forwarded back to the controller.
            handlePlateSelectionChange = false;
            plate.SelectCells(plateItems);
            handlePlateSelectionChange = true;
        }

        /// <summary>
        /// Undoes the event-broker subscription and the ListChanged hook; it runs from the Disposed
        /// event.
        /// </summary>
        private void UnsubscribeHandlers()
        {
            if (analyticalViewsControllerBase != null && analyticalViewsControllerBase.WorkItem != null)
            {
                analyticalViewsControllerBase.WorkItem.EventTopics["topic://SelectionChanged"].RemoveSubscription(this, "SelectSeriesRange");
            }

            plate.Items.ListChanged -= Data_ListChanged;
        }

        /// <summary>
        /// Renders the whole control at its current size through this class's DrawToBitmap, so the
        /// child panels are included in the image.
        /// </summary>
        Bitmap GetHeatMapAsImage()
        {
            var heatMap = new Bitmap(this.Width, this.Height);
            this.DrawToBitmap(heatMap, ClientRectangle);
            return heatMap;
        }

        /// <summary>
        /// Keeps the menu text the opposite of the current state: the hide label while the legend
        /// is shown, the show label while it is hidden.
        /// </summary>
        private void UpdateLegendMenuItem()
        {
            if (showLegendMenuItem != null)
            {
                if (ShowLegend)
                {
                    showLegendMenuItem.Text = Properties.Resources.HideLegendLabel;
                }
                else
                {
                    showLegendMenuItem.Text = Properties.Resources.ShowLegendLabel;
                }
            }
        }

        /// <summary>
        /// Refreshes the legends whose content depends on the data of the selected dye. Floating
        /// legends get the current bounds, while the Tm count and failure legends are rebuilt from
        /// the distinct values present. Fixed legends such as call and group are built once and are
        /// not touched here.
        /// </summary>
        private void UpdateLegends()
        {
            if (mapType.HasFlag(HeatMapType.Concentration) && legends.ContainsKey(HeatMapType.Concentration))
            {
                var control = legends[HeatMapType.Concentration] as HeatMapLegendFloatingValues;

                if (control != null)
                {
                    // When the minimum equals the maximum, the upper bound is passed as null, e.g.
                    // all concentrations at 2.5 give (2.5, null); both bounds are null when no
                    // item has a value.
                    control.SetLegend(minConcentration, minConcentration != maxConcentration ? maxConcentration : null, "0.000E+0", "0.000E+0");
                }
            }

            if (mapType.HasFlag(HeatMapType.TmCount) && legends.ContainsKey(HeatMapType.TmCount))
            {
                var control = legends[HeatMapType.TmCount] as HeatMapLegendFixedValues;

                if (control != null)
                {
                    // Lists each distinct Tm count of the selected dye's usable items in ascending
                    // order, then an N/A entry in NullColor; counts 2, 1 and 2 give entries 1, 2
                    // and N/A. The colour is read from the brush, so GetTmCountColor must return a
                    // SolidBrush or the cast throws.
                    control.ClearItems();
                    var values =
                        plate.Items.OfType<ITmCountProvider>()
                             .Where(
                                 r =>
                                 ((IHeatMapItem)r).Dye != null && ((IHeatMapItem)r).Dye.Equals(dyeValueSelector.SelectedDye, StringComparison.Ordinal) &&
                                 !r.Excluded && !r.RemovedBySettings)
                             .OrderBy(r => r.TmCount).Select(r => r.TmCount)
                             .Distinct();
                    foreach (var value in values)
                    {
                        control.AddLegendItem(((SolidBrush)colorResolvers.GetTmCountColor(value)).Color, string.Format(CultureInfo.InvariantCulture, "{0}", value));
                    }
                    control.AddLegendItem(colorResolvers.NullColor, string.Format(CultureInfo.InvariantCulture, "{0}", "N/A"));
                }
            }


            if (mapType.HasFlag(HeatMapType.Failure) && legends.ContainsKey(HeatMapType.Failure))
            {
                var control = legends[HeatMapType.Failure] as HeatMapLegendFixedValues;

                if (control != null)
                {
                    // Same pattern for failure states, ordered by their enum value.
                    control.ClearItems();
                    var values =
                        plate.Items.OfType<IFailureProvider>()
                             .Where(
                                 r =>
                                 ((IHeatMapItem)r).Dye != null && ((IHeatMapItem)r).Dye.Equals(dyeValueSelector.SelectedDye, StringComparison.Ordinal) &&
                                 !((IRemovableItem)r).Excluded && !((IRemovableItem)r).RemovedBySettings)
                             .OrderBy(r => r.FailureState).Select(r => r.FailureState)
                             .Distinct();
                    foreach (var value in values)
                    {
                        control.AddLegendItem(((SolidBrush)colorResolvers.GetFailureColor(value)).Color, string.Format(CultureInfo.InvariantCulture, "{0}", value));
                    }
                    control.AddLegendItem(colorResolvers.NullColor, string.Format(CultureInfo.InvariantCulture, "{0}", "N/A"));
                }
            }

            if ((mapType & HeatMapType.Cq) == HeatMapType.Cq && legends.ContainsKey(HeatMapType.Cq))
            {
                var control = legends[HeatMapType.Cq] as HeatMapLegendFloatingValues;

                if (control != null)
                {
                    // Cq bounds are shown with two decimals and EPF bounds with four, matching the
                    // tooltip formats.
                    control.SetLegend(minCq, minCq != maxCq ? maxCq : null, "n2", "n2");
                }
            }

            if ((mapType & HeatMapType.Epf) == HeatMapType.Epf && legends.ContainsKey(HeatMapType.Epf))
            {
                var control = legends[HeatMapType.Epf] as HeatMapLegendFloatingValues;

                if (control != null)
                {
                    control.SetLegend(minEpf, minEpf != maxEpf ? maxEpf : null, "n4", "n4");
                }
            }
        }


        /// <summary>
        /// For each measure, keeps the selected dye's items that have a value and are neither
        /// excluded nor removed, and stores their minimum and maximum; e.g. Cq values 22.1, 30.4
        /// and 25.0 give minCq 22.1 and maxCq 30.4. With no qualifying items both bounds are null.
        /// The descending sorts do not change Max or Min.
        /// </summary>
        private void UpdateMinMaxValues()
        {
            // Items without a concentration are skipped so that they do not distort the legend range.
            concentrationValues = plate.Items
                .OfType<IConcentrationProvider>()
                .Where(r => (((IHeatMapItem)r).Dye != null && ((IHeatMapItem)r).Dye.Equals(dyeValueSelector.SelectedDye, StringComparison.Ordinal) && (r).Concentration.HasValue && !r.Excluded && !r.RemovedBySettings))
                .Select(r => r.Concentration.Value);
            if (concentrationValues.Count() > 0)
            {
                maxConcentration = concentrationValues.Max();
                minConcentration = concentrationValues.Min();
            }
            else
            {
                maxConcentration = null;
                minConcentration = null;
            }

            epfValues = plate.Items
                .OfType<IEPFProvider>()
                .Where(r => (((IHeatMapItem)r).Dye != null && ((IHeatMapItem)r).Dye.Equals(dyeValueSelector.SelectedDye, StringComparison.Ordinal) && (r).EPF.HasValue && !r.Excluded && !r.RemovedBySettings))
                .OrderByDescending(r => r.EPF)
                .Select(r => r.EPF.Value);
            if (epfValues.Count() > 0)
            {
                maxEpf = epfValues.Max();
                minEpf = epfValues.Min();
            }
            else
            {
                maxEpf = null;
                minEpf = null;
            }

            cqValues = plate.Items
                .OfType<ICqProvider>()
                .Where(r => (((IHeatMapItem)r).Dye != null && ((IHeatMapItem)r).Dye.Equals(dyeValueSelector.SelectedDye, StringComparison.Ordinal) && (r).Cq.HasValue && !r.Excluded && !r.RemovedBySettings))
                .OrderByDescending(r => r.Cq)
                .Select(r => r.Cq.Value);

            // Only the first item is consulted, and an empty plate gives the 0 from
            // FirstOrDefault.
            numberOfCycles = plate.Items.Select(item => item.NumberOfCycles).FirstOrDefault();
            numberOfCycles = numberOfCycles == 0 ? 1 : numberOfCycles;  // If there are no wells with valid NumberOfCycles, default to 1
            if (cqValues.Count() > 0)
            {
                maxCq = cqValues.Max();
                minCq = cqValues.Min();
            }
            else
            {
                maxCq = null;
                minCq = null;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Saves the live state first, so the result reflects the current selection, then returns a
        /// clone so later changes on either side stay separate.
        /// </summary>
        public HeatMapUserSettings GetUserSettings()
        {
            SaveControlState();
            return (HeatMapUserSettings)controlState.Clone();
        }

        /// <summary>
        /// Stores a clone, or defaults for null, but applies nothing yet. The state reaches the
        /// selector only on the next InitializeFromDataSource, so call this before
        /// SetPlateDataSource or before the list next changes.
        /// </summary>
        public void InitializeFromUserSettings(HeatMapUserSettings heatMapUserSettings)
        {
            if (heatMapUserSettings != null)
            {
                controlState = (HeatMapUserSettings)heatMapUserSettings.Clone();
            }
            else
            {
                controlState = new HeatMapUserSettings();
            }
        }

        /// <summary>
        /// Event-broker handler for the SelectionChanged topic. Selections this control published
        /// itself are skipped and a null argument is ignored; a null id array inside it makes
        /// SelectSeries select an empty set.
        /// </summary>
        public void SelectSeriesRange(object sender, Telvimex.LC120.Infrastructure.Interface.EventArgs<Guid[]> e)
        {
            if (sender != this)
            {
                if (null != e)
                {
                    SelectSeries(e.Data);
                }
            }
        }

        /// <summary>
        /// Only changes the widths of legends that exist, and an unknown type is ignored.
        /// SelectLegend then applies the width if that type is the selected one.
        /// </summary>
        public void SetLegendWidth(HeatMapType type, int width)
        {
            if (legendWidths.ContainsKey(type))
            {
                legendWidths[type] = width;
            }

            SelectLegend();
        }

        /// <summary>
        /// Binds the plate and at once initializes ranges, legends, dyes and saved state, then
        /// listens for list changes. Each call adds another ListChanged handler to the list it is
        /// given.
        /// </summary>
        public void SetPlateDataSource(BindingList<T> data)
        {
            plate.SetDataSource(data);
            InitializeFromDataSource();

            data.ListChanged += Data_ListChanged;
        }

        /// <summary>
        /// Copies the controller's current selection onto the plate; without a controller the plate
        /// selection is left as it is.
        /// </summary>
        public void UpdateSelection()
        {
            if (AnalyticalViewsControllerBase != null)
            {
                SelectSeries(AnalyticalViewsControllerBase.SelectedGraphs);
            }
        }

        public DyeValueSelector DyeValueSelector
        {
            get
            {
                return dyeValueSelector;
            }
        }

        /// <summary>
        /// Creates one legend for each measure flag in heatMapType. Call, group and combined-call
        /// legends get their entries now, Tm count and failure legends start empty, and the
        /// floating-value legends get the resolver; UpdateLegends fills the rest later.
        /// Dictionary.Add throws on a duplicate key, so this can run only once per instance.
        /// </summary>
        private void InitializeLegends(HeatMapType heatMapType)
        {
            legendWidths = new Dictionary<HeatMapType, int>();

            if ((heatMapType & HeatMapType.Call) == HeatMapType.Call)
            {
                var legend = new HeatMapLegendFixedValues();
                // One entry for each CallValues member, with the text from the enum list as its
                // label.
                var values = Telvimex.LC120.Infrastructure.Interface.Extensions.ToList(typeof(CallValues));

                foreach (KeyValuePair<Enum, string> value in values)
                {
                    legend.AddLegendItem(((SolidBrush)colorResolvers.GetCallColor(((CallValues)value.Key))).Color, value.Value);
                }

                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.Call, legend);
                legendWidths.Add(HeatMapType.Call, 135);
            }

            if ((heatMapType & HeatMapType.TmCount) == HeatMapType.TmCount)
            {
                var legend = new HeatMapLegendFixedValues();
                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.TmCount, legend);
                legendWidths.Add(HeatMapType.TmCount, 135);
            }

            if ((heatMapType.HasFlag(HeatMapType.Failure)))
            {

                var legend = new HeatMapLegendFixedValues();
                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.Failure, legend);
                legendWidths.Add(HeatMapType.Failure, 135);


            }

            if ((heatMapType & HeatMapType.Concentration) == HeatMapType.Concentration)
            {
                var legend = new HeatMapLegendFloatingValues();
                legend.ColorResolver = colorResolvers;
                legend.NoneColor = colorResolvers.NullColor;
                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.Concentration, legend);
                legendWidths.Add(HeatMapType.Concentration, 135);
            }

            if ((heatMapType & HeatMapType.Cq) == HeatMapType.Cq)
            {
                var legend = new HeatMapLegendFloatingValues();
                legend.ColorResolver = colorResolvers;
                legend.NoneColor = colorResolvers.NullColor;
                // Only the Cq legend reverses its colour scale.
                legend.ReverseColors();
                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.Cq, legend);
                legendWidths.Add(HeatMapType.Cq, 135);
            }

            if ((heatMapType & HeatMapType.Epf) == HeatMapType.Epf)
            {
                var legend = new HeatMapLegendFloatingValues();
                legend.ColorResolver = colorResolvers;
                legend.NoneColor = colorResolvers.NullColor;
                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.Epf, legend);
                legendWidths.Add(HeatMapType.Epf, 135);
            }

            if ((heatMapType & HeatMapType.Group) == HeatMapType.Group)
            {
                var legend = new HeatMapLegendFixedValues();
                // The display-name fields are still null here, because the properties can only be
                // set after construction; UpdateGroupLegend rebuilds this legend with the names.
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.A)).Color, homozygoteA);
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.AA)).Color, heterozygoteDisplayName);
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.B)).Color, homozygoteB);
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.BB)).Color, negativeDisplayName);
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.Unknown)).Color, unknownDisplayName);
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.Error)).Color, GroupType.Error.GetDescription());
                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.Group, legend);
                legendWidths.Add(HeatMapType.Group, 135);
            }
            
            if ((heatMapType & HeatMapType.CombinedCall) == HeatMapType.CombinedCall)
            {
                var legend = new HeatMapLegendFixedValues();
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetCombinedResultColor(CombinedResult.Invalid)).Color, CombinedResult.Invalid.GetDescription());
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetCombinedResultColor(CombinedResult.Inconsistent)).Color, CombinedResult.Inconsistent.GetDescription());
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetCombinedResultColor(CombinedResult.Negative)).Color, CombinedResult.Negative.GetDescription());
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetCombinedResultColor(CombinedResult.Positive)).Color, CombinedResult.Positive.GetDescription());
                // A null combined result is listed with the Error group description as its label.
                legend.AddLegendItem(((SolidBrush)colorResolvers.GetCombinedResultColor(null)).Color, GroupType.Error.GetDescription());
                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.CombinedCall, legend);
                legendWidths.Add(HeatMapType.CombinedCall, 135);
            }

            if ((heatMapType & HeatMapType.Custom) == HeatMapType.Custom)
            {
                // A custom heat map must supply its own legend control and width; a null legend
                // throws here, inside the constructor.
                var legend = customDataProvider.CreateLegendControl();
                if (legend == null)
                {
                    throw new InvalidOperationException("Custom legend has to be provided.");
                }
                legend.Dock = DockStyle.Fill;
                legends.Add(HeatMapType.Custom, legend);
                legendWidths.Add(HeatMapType.Custom, customDataProvider.LegendWidth);
            }
        }

        /// <summary>
        /// Builds a fresh Group legend with the current display names, replaces any existing entry
        /// and shows the selected legend again. It adds a Group entry even when the heat map was
        /// created without that measure, and legendWidths is not changed.
        /// </summary>
        private void UpdateGroupLegend()
        {
            var legend = new HeatMapLegendFixedValues();
            legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.A)).Color, homozygoteA);
            legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.AA)).Color, heterozygoteDisplayName);
            legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.B)).Color, homozygoteB);
            legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.BB)).Color, negativeDisplayName);
            legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.Unknown)).Color, unknownDisplayName);
            legend.AddLegendItem(((SolidBrush)colorResolvers.GetGroupColor(GroupType.Error)).Color, GroupType.Error.GetDescription());
            legend.Dock = DockStyle.Fill;
            if (legends.ContainsKey(HeatMapType.Group))
            {
                legends.Remove(HeatMapType.Group);
            }
            legends.Add(HeatMapType.Group, legend);

            SelectLegend();
        }

        /// <summary>
        /// Hides Control.DrawToBitmap with new, so only calls made through a HeatMap reference use
        /// it, as GetHeatMapAsImage does. The plate is re-added and brought to the front so it is
        /// again the fill control of pnPlate, then the base rendering is overlaid with each child
        /// control.
        /// </summary>
        public new void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            pnPlate.Controls.Remove(this.plate);
            pnPlate.Controls.Add(this.plate);
            this.plate.BringToFront();
            base.DrawToBitmap(bitmap, targetBounds);

            // Mono draws a control without its child controls: the panels are drawn over it.
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Clipping keeps the overlaid children inside the requested bounds.
                graphics.SetClip(targetBounds);
                DrawChildControls(graphics, this, targetBounds.Location);
            }
        }

        /// <summary>
        /// Renders each visible child into its own bitmap and draws it at an offset accumulated
        /// from its parents: a legend at (2, 2) inside a column at (367, 2) lands at (369, 4) when
        /// location starts at (0, 0). Children drawn after their parent cover it, and grandchildren
        /// cover both.
        /// </summary>
        private static void DrawChildControls(Graphics graphics, Control parent, Point location)
        {
            // Back to front: the last control of the collection is the bottom one.
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control child = parent.Controls[i];
                // Hidden children are skipped, and so are zero-sized ones, because a Bitmap cannot
                // be created with zero width or height; the right column collapsed by ShowLegend
                // is one such case.
                if (!child.Visible || child.Width <= 0 || child.Height <= 0)
                {
                    continue;
                }

                var childLocation = new Point(location.X + child.Left, location.Y + child.Top);
                using (var image = new Bitmap(child.Width, child.Height))
                {
                    child.DrawToBitmap(image, new Rectangle(Point.Empty, child.Size));
                    graphics.DrawImage(image, childLocation);
                }

                DrawChildControls(graphics, child, childLocation);
            }
        }

        #endregion

        #region DesignerCode

        private System.ComponentModel.IContainer components;
        private DyeValueSelector dyeValueSelector;
        private LcPanel pnPlate;
        private LcPanel pnlLegend;
        private LcPanel pnlRightColumn;
        private LcPanel pnlMaximizedProperties;
        private DisplayedDetailsSelector displayedDetailsSelector;

        /// <summary>
        /// Disposes the designer components; the base class disposes the controls in the control
        /// collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the dye selector strip is docked at the bottom and the plate panel
        /// fills the rest, with a right column inside it holding the legend panel above the details
        /// panel. The HeatMapType and SelectedHeatMapType set here are defaults that the
        /// constructor and ApplyControlState replace.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnPlate = new LcPanel();
            this.pnlRightColumn = new LcPanel();
            this.pnlLegend = new LcPanel();
            this.pnlMaximizedProperties = new LcPanel();
            this.displayedDetailsSelector = new DisplayedDetailsSelector();
            this.dyeValueSelector = new DyeValueSelector();
            ((System.ComponentModel.ISupportInitialize)(this.pnPlate)).BeginInit();
            this.pnPlate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlRightColumn)).BeginInit();
            this.pnlRightColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlLegend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMaximizedProperties)).BeginInit();
            this.pnlMaximizedProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnPlate
            // 
            this.pnPlate.Controls.Add(this.pnlRightColumn);
            this.pnPlate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnPlate.Location = new System.Drawing.Point(0, 0);
            this.pnPlate.Name = "pnPlate";
            this.pnPlate.Size = new System.Drawing.Size(504, 391);
            this.pnPlate.TabIndex = 1;
            // 
            // pnlRightColumn
            // 
            this.pnlRightColumn.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.pnlRightColumn.Appearance.Options.UseBackColor = true;
            this.pnlRightColumn.Controls.Add(this.pnlLegend);
            this.pnlRightColumn.Controls.Add(this.pnlMaximizedProperties);
            this.pnlRightColumn.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRightColumn.Location = new System.Drawing.Point(367, 2);
            this.pnlRightColumn.Name = "pnlRightColumn";
            this.pnlRightColumn.Size = new System.Drawing.Size(135, 387);
            this.pnlRightColumn.TabIndex = 1;
            // 
            // pnlLegend
            // 
            this.pnlLegend.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.pnlLegend.Appearance.Options.UseBackColor = true;
            this.pnlLegend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLegend.Location = new System.Drawing.Point(2, 2);
            this.pnlLegend.Name = "pnlLegend";
            this.pnlLegend.Size = new System.Drawing.Size(131, 305);
            this.pnlLegend.TabIndex = 0;
            // 
            // pnlMaximizedProperties
            // 
            this.pnlMaximizedProperties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.pnlMaximizedProperties.Appearance.Options.UseBackColor = true;
            this.pnlMaximizedProperties.Controls.Add(this.displayedDetailsSelector);
            this.pnlMaximizedProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlMaximizedProperties.Location = new System.Drawing.Point(2, 307);
            this.pnlMaximizedProperties.Name = "pnlMaximizedProperties";
            this.pnlMaximizedProperties.Size = new System.Drawing.Size(131, 78);
            this.pnlMaximizedProperties.TabIndex = 1;
            // 
            // displayedDetailsSelector
            // 
            this.displayedDetailsSelector.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.displayedDetailsSelector.Appearance.Options.UseBackColor = true;
            this.displayedDetailsSelector.Location = new System.Drawing.Point(6, 7);
            this.displayedDetailsSelector.Name = "displayedDetailsSelector";
            this.displayedDetailsSelector.Size = new System.Drawing.Size(107, 69);
            this.displayedDetailsSelector.TabIndex = 0;
            // 
            // dyeValueSelector
            // 
            this.dyeValueSelector.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.dyeValueSelector.Appearance.Options.UseBackColor = true;
            this.dyeValueSelector.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dyeValueSelector.HeatMapType = ((HeatMapType)(((HeatMapType.Cq | HeatMapType.Call) 
            | (HeatMapType.Concentration | HeatMapType.Epf))));
            this.dyeValueSelector.Location = new System.Drawing.Point(0, 391);
            this.dyeValueSelector.Name = "dyeValueSelector";
            this.dyeValueSelector.SelectedDye = "";
            this.dyeValueSelector.SelectedHeatMapType = HeatMapType.Call;
            this.dyeValueSelector.Size = new System.Drawing.Size(504, 40);
            this.dyeValueSelector.TabIndex = 0;
            // 
            // HeatMap
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnPlate);
            this.Controls.Add(this.dyeValueSelector);
            this.Name = "HeatMap";
            this.Size = new System.Drawing.Size(504, 431);
            ((System.ComponentModel.ISupportInitialize)(this.pnPlate)).EndInit();
            this.pnPlate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlRightColumn)).EndInit();
            this.pnlRightColumn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlLegend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMaximizedProperties)).EndInit();
            this.pnlMaximizedProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
