/*
 * Lets the user pick which predefined detection channels a run uses, with their quant factor, melt
 * factor and integration time, and a measuring mode. The constructor clones every predefined
 * channel into a SelectableChannel held in one BindingList. It then splits those same objects by
 * distinct wavelength into four grids, with the fourth wavelength's calibrators in a separate
 * grid. Ticking a row raises ListChanged, and PredefinedChannelsOnListChanged runs
 * ManageDyeCoexistence, which unticks conflicting rows and enables or disables grids. The radio
 * group switches which value columns are visible. Callers construct the dialog, may call
 * SetDetectionFormat and SetModificationEnabled, show it, and read DetectionFormat after OK,
 * because only OkClick copies the ticked rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Telvimex.DMCore.CUI;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface.Configuration;
using Telvimex.LC120.RunEditor.Interface;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration;

namespace Telvimex.LC120.RunEditor
{
    /// <summary>
    /// Allows to select detection format parameters: wavelengths/quant factor/melt factor
    /// </summary>
    public class DetectionFormatDialog : DevExpress.XtraEditors.XtraForm
    {
        #region Fields

        /// <summary>
        /// Dye names are compared by exact, case-sensitive match against Channel.Name.
        /// </summary>
        private const string SybrGreen = "SYBR Green I";
        /// <summary>
        /// Matched by the same exact comparison as SybrGreen; selecting it clears every other
        /// channel but leaves the calibrator grid usable.
        /// </summary>
        private const string Resolight = "ResoLight";

        /// <summary>
        /// Source of the increment, minimum and maximum that the three Set*Config methods push into
        /// the spin editors; re-calling those methods re-reads it.
        /// </summary>
        private readonly RunEditorConstraintConfiguration constraintsConfig;
        /// <summary>
        /// Only its ChannelDefinition is read, in the constructor, for the channel list and the
        /// starting measuring mode.
        /// </summary>
        private readonly RunEditorPredefinedThermalProfiles predefinedThermalProfiles;
        /// <summary>
        /// Distinct wavelengths in first-seen order; entry 0 feeds gridChannel1, 1 feeds
        /// gridChannel2, 2 feeds gridChannel3, and 3 feeds gridChannel4 and the calibrator grid.
        /// </summary>
        private readonly string[] waveLenghts;
        /// <summary>
        /// Holds the value of ChannelDefinition.MeasuringMod as an int. It is set from the
        /// predefined profile, then from the radio group or SetDetectionFormat, and it is returned
        /// through DetectionFormat.
        /// </summary>
        private int measuringMode;
        /// <summary>
        /// Every grid row is one of these objects, so a change made in any grid is a change to this
        /// list and raises its ListChanged event.
        /// </summary>
        private BindingList<SelectableChannel> predefinedChannels;

        /// <summary>
        /// Stays empty until OK is clicked; it then holds the ticked SelectableChannel objects
        /// themselves, carrying any edited factors.
        /// </summary>
        private Channel[] selectedChannels = new Channel[0];
        /// <summary>
        /// Cleared by SetModificationEnabled(false), which makes PredefinedChannelsOnListChanged
        /// ignore every list change.
        /// </summary>
        private bool validationEnabled = true;

        #endregion

        #region Designer fields

        private IContainer components = null;
        private CUIButtonProvider cuiButtonProvider1;
        private CUIStyleProvider cuiStyleProvider1;
        /// <summary>
        /// Its two items come from resources. Its EditValue is cast straight to int by
        /// MeasuringModeEditValueChanged.
        /// </summary>
        private RadioGroup rdGrpMeasuringMode;
        /// <summary>
        /// Bound to the rows whose WaveLength equals waveLenghts[0]; no rule in this class ever
        /// disables it.
        /// </summary>
        private GridControl gridChannel1;
        private GridView viewChannel1;
        private GridColumn colSelectedChannel1;
        /// <summary>
        /// Its EditValueChanged handler posts the tick at once, so the dye rules run as soon as the
        /// box is clicked.
        /// </summary>
        private RepositoryItemCheckEdit repItemCheckEditSelectedChannel1;
        private GridColumn colDyeChannel1;
        private GridColumn colQuantFactorChannel1;
        /// <summary>
        /// Only the Channel1 spin editors have EditValueChanging handlers, and those handlers read
        /// their MaxValue and MinValue from these Channel1 editors.
        /// </summary>
        private RepositoryItemSpinEdit repItemSpinEditQuantFactorChannel1;
        private GridColumn colMeltFactorChannel1;
        private RepositoryItemSpinEdit repItemSpinEditMeltFactorChannel1;
        private GridColumn colIntegrationTimeChannel1;
        private RepositoryItemSpinEdit repItemSpinEditIntegrationTimeChannel1;
        /// <summary>
        /// Bound to the rows of waveLenghts[2].
        /// </summary>
        private GridControl gridChannel3;
        private GridView viewChannel3;
        private GridColumn colSelectedChannel3;
        private RepositoryItemCheckEdit repItemCheckEditSelectedChannel3;
        private GridColumn colDyeChannel3;
        private GridColumn colQuantFactorChannel3;
        private RepositoryItemSpinEdit repItemSpinEditQuantFactorChannel3;
        private GridColumn colMeltFactorChannel3;
        private RepositoryItemSpinEdit repItemSpinEditMeltFactorChannel3;
        private GridColumn colIntegrationTimeChannel3;
        private RepositoryItemSpinEdit repItemSpinEditIntegrationTimeChannel3;
        /// <summary>
        /// Bound to the rows of waveLenghts[1].
        /// </summary>
        private GridControl gridChannel2;
        private GridView viewChannel2;
        private GridColumn colSelectedChannel2;
        private RepositoryItemCheckEdit repItemCheckEditSelectedChannel2;
        private GridColumn colDyeChannel2;
        private GridColumn colQuantFactorChannel2;
        private RepositoryItemSpinEdit repItemSpinEditQuantFactorChannel2;
        private GridColumn colMeltFactorChannel2;
        private RepositoryItemSpinEdit repItemSpinEditMeltFactorChannel2;
        private GridColumn colIntegrationTimeChannel2;
        private RepositoryItemSpinEdit repItemSpinEditIntegrationTimeChannel2;
        /// <summary>
        /// Bound to the non-calibrator rows of waveLenghts[3]; its column headers are hidden.
        /// </summary>
        private GridControl gridChannel4;
        private GridView viewChannel4;
        private GridColumn colSelectedChannel4;
        private RepositoryItemCheckEdit repItemCheckEditSelectedChannel4;
        private GridColumn colDyeChannel4;
        private GridColumn colQuantFactorChannel4;
        private RepositoryItemSpinEdit repItemSpinEditQuantFactorChannel4;
        private GridColumn colMeltFactorChannel4;
        private RepositoryItemSpinEdit repItemSpinEditMeltFactorChannel4;
        private GridColumn colIntegrationTimeChannel4;
        private RepositoryItemSpinEdit repItemSpinEditIntegrationTimeChannel4;
        /// <summary>
        /// DialogResult.Cancel closes the dialog without running OkClick, so DetectionFormat keeps
        /// its earlier selection.
        /// </summary>
        private SimpleButton btnCancel;
        /// <summary>
        /// DialogResult.OK closes the dialog, and its Click handler OkClick stores the selection.
        /// </summary>
        private SimpleButton btnOk;
        private TableLayoutPanel tableLayoutPanel1;
        private LcPanel panel1;
        private LcGroupPanel grpMode;
        private LcGroupPanel grpChannel1;
        private LcGroupPanel grpChannel3;
        private LcGroupPanel grpChannel2;
        private LcGroupPanel grpChannel4;
        private LcGroupPanel buttonPanel;
        /// <summary>
        /// Holds only rows of waveLenghts[3] with IsRunCalibrator set. It is enabled only while
        /// ResoLight is ticked, and its headers are hidden.
        /// </summary>
        private GridControl gridChannel4Calibrator;
        private GridView gridViewChannel4Calibrator;
        private GridColumn colSelectedChannel4Calibrator;
        private RepositoryItemCheckEdit repItemCheckEditSelectedChannel4Calibrator;
        private GridColumn colDyeChannel4Calibrator;
        private GridColumn colQuantFactorChannel4Calibrator;
        private RepositoryItemSpinEdit repItemSpinEditQuantFactorChannel4Calibrator;
        private GridColumn colMeltFactorChannel4Calibrator;
        private RepositoryItemSpinEdit repItemSpinEditMeltFactorChannel4Calibrator;
        private GridColumn colIntegrationTimeChannel4Calibrator;
        private RepositoryItemSpinEdit repItemSpinEditIntegrationTimeChannel4Calibrator;
        /// <summary>
        /// Gets no DataSource and no repository items. It shows headers only, for the two
        /// headerless channel-4 grids beneath it.
        /// </summary>
        private GridControl gridChannel4Header;
        /// <summary>
        /// Its columns take the same visibility as the data grids through DisplayMode.
        /// </summary>
        private GridView gridView1;
        private GridColumn colSelectedChannel4Header;
        private GridColumn colDyeChannel4Header;
        private GridColumn colQuantFactorChannel4Header;
        private GridColumn colMeltFactorChannel4Header;
        private GridColumn colIntegrationTimeChannel4Header;

        #endregion Designer fields

        #region ctor

        /// <summary>
        /// Both arguments are dereferenced here, so null throws NullReferenceException. If Clone
        /// does not return a Channel, the as cast gives null and the SelectableChannel constructor
        /// throws.
        /// </summary>
        public DetectionFormatDialog(RunEditorPredefinedThermalProfiles predefinedThermalProfiles, RunEditorConstraintConfiguration constraintsConfig)
        {
            // Must run first, because every later step reads or writes the designer fields it
            // creates.
            InitializeComponent();

            this.predefinedThermalProfiles = predefinedThermalProfiles;
            this.constraintsConfig = constraintsConfig;

            // Each predefined channel is cloned and wrapped, so ticking rows and editing factors
            // changes these wrappers rather than the Channel objects held in ChannelDefinition.
            predefinedChannels = new BindingList<SelectableChannel>(predefinedThermalProfiles.ChannelDefinition.Channels.Select(x => new SelectableChannel(x.Clone() as Channel)).ToArray());
            // Distinct keeps the order in which wavelengths first appear, and that order picks
            // which grid shows which wavelength. SetDetectionFormatDataSource reads indexes 0 to
            // 3, so fewer than four distinct wavelengths throws IndexOutOfRangeException there.
            waveLenghts = predefinedChannels.Select(x => x.WaveLength).Distinct().ToArray();
            // ListChanged only reports a Selected change if the item type raises PropertyChanged,
            // which SelectableChannel does. The handler must be attached before any rule logic can
            // run.
            SubscribeToEvents();

            // Read before SetDetectionFormatDataSource, which copies it into the radio group;
            // OnLoad later applies the column layout for it.
            measuringMode = predefinedThermalProfiles.ChannelDefinition.MeasuringMode;

            // These run after InitializeComponent, so the configured limits replace the fixed
            // limits set by InitializeFactorSpinEdit and InitializeIntegrationTimeSpinEdit.
            SetIntegrationTimeConfig();
            // The three config calls touch separate editors, so their order among themselves does
            // not matter.
            SetMeltFactorConfig();
            SetQuantFactorConfig();
            // Needs waveLenghts and measuringMode to be set already.
            SetDetectionFormatDataSource();
        }

        #endregion ctor

        #region Subscription/unsubscription

        private void SubscribeToEvents()
        {
            // Unsubscribing when the form is disposed detaches the handler from
            // predefinedChannels.
            Disposed += OnDisposed;
            predefinedChannels.ListChanged += PredefinedChannelsOnListChanged;
        }

        /// <summary>
        /// Only ListChanged is detached; the Disposed handler belongs to the form itself.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            predefinedChannels.ListChanged -= PredefinedChannelsOnListChanged;
        }

        #endregion Subscription/unsubscription

        #region Methods

        /// <summary>
        /// Gets the selected detection format.
        /// </summary>
        public ChannelDefinition DetectionFormat => new ChannelDefinition
        {
            Channels = selectedChannels,
            MeasuringMode = measuringMode
        };

        /// <summary>
        /// Display the dynamic mode
        /// </summary>
        public void DisplayDynamicMode()
        {
            // Dynamic mode shows the quant and melt factor columns and hides integration time.
            DisplayMode(true, true, false);
        }

        /// <summary>
        /// Display the manual mode
        /// </summary>
        public void DisplayManualMode()
        {
            // Manual mode shows only integration time.
            DisplayMode(false, false, true);
        }

        /// <summary>
        /// Select all predefined channels that match the input detection format.
        /// </summary>
        public void SetDetectionFormat(ChannelDefinition detectionFormat)
        {
            // List events are off while the selection is rebuilt. Otherwise each Selected
            // assignment would run ManageDyeCoexistence, and a channel ticked early in the loop
            // could clear one ticked later.
            predefinedChannels.RaiseListChangedEvents = false;

            foreach (var predefinedChannel in predefinedChannels)
            {
                // Every row is unticked first, so channels that are missing from detectionFormat
                // stay unselected.
                predefinedChannel.Selected = false;
            }

            // A null detectionFormat or a null Channels throws NullReferenceException, after every
            // row has already been unticked and with list events still off.
            foreach (var channel in detectionFormat.Channels)
            {
                // SingleOrDefault throws if two predefined channels share a name. A name with no
                // predefined match is ignored without notice.
                var item = predefinedChannels.SingleOrDefault(x => x.Name == channel.Name);
                if (item != null)
                {
                    item.Selected = true;
                    // These values are copied as given and are not held to the spin editor limits,
                    // which ValueLimitationCheck applies only to edits typed into the grid.
                    item.IntegrationTime = channel.IntegrationTime;
                    item.MeltFactor = channel.MeltFactor;
                    item.QuantFactor = channel.QuantFactor;
                }
            }

            measuringMode = detectionFormat.MeasuringMode;
            // Keeps the radio group showing the same mode as the field that DetectionFormat
            // returns.
            rdGrpMeasuringMode.EditValue = measuringMode;

            // The coexistence rules were skipped during the load, so grid states are worked out
            // once here from the final selection.
            predefinedChannels.RaiseListChangedEvents = true;
            // Needed because the grids are bound to arrays and received no notice of the silent
            // changes.
            RefreshViews();
            // For example, if detectionFormat lists SYBR Green and another dye, both stay ticked
            // because the rules were skipped, and this call then disables grids 2 to 4 and the
            // calibrator grid.
            UpdateGridEnabledStates();
        }

        /// <summary>
        /// Set the limit of the column IntegrationTime: incrementIntegrationTime, minIntegrationTime, maxIntegrationTime
        /// </summary>
        public void SetIntegrationTimeConfig()
        {
            // The five editors of a column kind get identical limits; the header grid has no
            // editors to set.
            var incrementIntegrationTime = constraintsConfig.DetectionFormatIncrementIntegrationTime;
            var minIntegrationTime = constraintsConfig.DetectionFormatMinIntegrationTime;
            var maxIntegrationTime = constraintsConfig.DetectionFormatMaxIntegrationTime;
            SetMinMaxIncrementConstraints(repItemSpinEditIntegrationTimeChannel1, incrementIntegrationTime, minIntegrationTime, maxIntegrationTime);
            SetMinMaxIncrementConstraints(repItemSpinEditIntegrationTimeChannel2, incrementIntegrationTime, minIntegrationTime, maxIntegrationTime);
            SetMinMaxIncrementConstraints(repItemSpinEditIntegrationTimeChannel3, incrementIntegrationTime, minIntegrationTime, maxIntegrationTime);
            SetMinMaxIncrementConstraints(repItemSpinEditIntegrationTimeChannel4, incrementIntegrationTime, minIntegrationTime, maxIntegrationTime);
            SetMinMaxIncrementConstraints(repItemSpinEditIntegrationTimeChannel4Calibrator, incrementIntegrationTime, minIntegrationTime, maxIntegrationTime);
        }

        /// <summary>
        /// Set the limit of the column MeltFactor: incrementMeltFactor, minMeltFactor, maxMeltFactor
        /// </summary>
        public void SetMeltFactorConfig()
        {
            var incrementMeltFactor = constraintsConfig.DetectionFormatIncrementMeltFactor;
            var minMeltFactor = constraintsConfig.DetectionFormatMinMeltFactor;
            var maxMeltFactor = constraintsConfig.DetectionFormatMaxMeltFactor;
            SetMinMaxIncrementConstraints(repItemSpinEditMeltFactorChannel1, incrementMeltFactor, minMeltFactor, maxMeltFactor);
            SetMinMaxIncrementConstraints(repItemSpinEditMeltFactorChannel2, incrementMeltFactor, minMeltFactor, maxMeltFactor);
            SetMinMaxIncrementConstraints(repItemSpinEditMeltFactorChannel3, incrementMeltFactor, minMeltFactor, maxMeltFactor);
            SetMinMaxIncrementConstraints(repItemSpinEditMeltFactorChannel4, incrementMeltFactor, minMeltFactor, maxMeltFactor);
            SetMinMaxIncrementConstraints(repItemSpinEditMeltFactorChannel4Calibrator, incrementMeltFactor, minMeltFactor, maxMeltFactor);
        }

        /// <summary>
        /// Enables or disables modification of the channels.
        /// </summary>
        public void SetModificationEnabled(bool enabled)
        {
            // When false, PredefinedChannelsOnListChanged stops applying dye exclusion and
            // refreshing. The grids are enabled so their contents can still be viewed, while the
            // editors below are made read-only.
            validationEnabled = enabled;
            // When enabled is true, grid enabled states are left as they are and are not
            // recomputed here.
            if (!enabled)
            {
                gridChannel1.Enabled = true;
                gridChannel2.Enabled = true;
                gridChannel3.Enabled = true;
                gridChannel4.Enabled = true;
                gridChannel4Calibrator.Enabled = true;
                gridChannel4Header.Enabled = true;
            }

            // The repository items are shared by every row of a grid, so one ReadOnly flag covers
            // the whole column.
            repItemCheckEditSelectedChannel1.ReadOnly = !enabled;
            // The Selected column is covered by ReadOnly only. Its AllowFocus is not changed
            // below, unlike the other columns.
            repItemCheckEditSelectedChannel2.ReadOnly = !enabled;
            repItemCheckEditSelectedChannel3.ReadOnly = !enabled;
            repItemCheckEditSelectedChannel4.ReadOnly = !enabled;
            repItemCheckEditSelectedChannel4Calibrator.ReadOnly = !enabled;
            repItemSpinEditIntegrationTimeChannel1.ReadOnly = !enabled;
            repItemSpinEditIntegrationTimeChannel2.ReadOnly = !enabled;
            repItemSpinEditIntegrationTimeChannel3.ReadOnly = !enabled;
            repItemSpinEditIntegrationTimeChannel4.ReadOnly = !enabled;
            repItemSpinEditIntegrationTimeChannel4Calibrator.ReadOnly = !enabled;
            repItemSpinEditMeltFactorChannel1.ReadOnly = !enabled;
            repItemSpinEditMeltFactorChannel2.ReadOnly = !enabled;
            repItemSpinEditMeltFactorChannel3.ReadOnly = !enabled;
            repItemSpinEditMeltFactorChannel4.ReadOnly = !enabled;
            repItemSpinEditMeltFactorChannel4Calibrator.ReadOnly = !enabled;
            repItemSpinEditQuantFactorChannel1.ReadOnly = !enabled;
            repItemSpinEditQuantFactorChannel2.ReadOnly = !enabled;
            repItemSpinEditQuantFactorChannel3.ReadOnly = !enabled;
            repItemSpinEditQuantFactorChannel4.ReadOnly = !enabled;
            repItemSpinEditQuantFactorChannel4Calibrator.ReadOnly = !enabled;

            // With AllowFocus false, the dye, time and factor cells cannot take focus, so no
            // editor opens on them.
            colDyeChannel1.OptionsColumn.AllowFocus = enabled;
            colDyeChannel2.OptionsColumn.AllowFocus = enabled;
            colDyeChannel3.OptionsColumn.AllowFocus = enabled;
            colDyeChannel4.OptionsColumn.AllowFocus = enabled;
            colDyeChannel4Calibrator.OptionsColumn.AllowFocus = enabled;
            colIntegrationTimeChannel1.OptionsColumn.AllowFocus = enabled;
            colIntegrationTimeChannel2.OptionsColumn.AllowFocus = enabled;
            colIntegrationTimeChannel3.OptionsColumn.AllowFocus = enabled;
            colIntegrationTimeChannel4.OptionsColumn.AllowFocus = enabled;
            colIntegrationTimeChannel4Calibrator.OptionsColumn.AllowFocus = enabled;
            colMeltFactorChannel1.OptionsColumn.AllowFocus = enabled;
            colMeltFactorChannel2.OptionsColumn.AllowFocus = enabled;
            colMeltFactorChannel3.OptionsColumn.AllowFocus = enabled;
            colMeltFactorChannel4.OptionsColumn.AllowFocus = enabled;
            colMeltFactorChannel4Calibrator.OptionsColumn.AllowFocus = enabled;
            colQuantFactorChannel1.OptionsColumn.AllowFocus = enabled;
            colQuantFactorChannel2.OptionsColumn.AllowFocus = enabled;
            colQuantFactorChannel3.OptionsColumn.AllowFocus = enabled;
            colQuantFactorChannel4.OptionsColumn.AllowFocus = enabled;
            colQuantFactorChannel4Calibrator.OptionsColumn.AllowFocus = enabled;

            // A disabled radio group cannot change measuringMode.
            rdGrpMeasuringMode.Enabled = enabled;
        }

        /// <summary>
        /// Set the limit of the column QuantFactor: incrementQuantFactor, minQuantFactor, maxQuantFactor
        /// </summary>
        public void SetQuantFactorConfig()
        {
            // Uses the same pattern as SetIntegrationTimeConfig: three config values applied
            // unchanged to all five quant factor editors.
            var incrementQuantFactor = constraintsConfig.DetectionFormatIncrementQuantFactor;
            var minQuantFactor = constraintsConfig.DetectionFormatMinQuantFactor;
            var maxQuantFactor = constraintsConfig.DetectionFormatMaxQuantFactor;
            SetMinMaxIncrementConstraints(repItemSpinEditQuantFactorChannel1, incrementQuantFactor, minQuantFactor, maxQuantFactor);
            SetMinMaxIncrementConstraints(repItemSpinEditQuantFactorChannel2, incrementQuantFactor, minQuantFactor, maxQuantFactor);
            SetMinMaxIncrementConstraints(repItemSpinEditQuantFactorChannel3, incrementQuantFactor, minQuantFactor, maxQuantFactor);
            SetMinMaxIncrementConstraints(repItemSpinEditQuantFactorChannel4, incrementQuantFactor, minQuantFactor, maxQuantFactor);
            SetMinMaxIncrementConstraints(repItemSpinEditQuantFactorChannel4Calibrator, incrementQuantFactor, minQuantFactor, maxQuantFactor);
        }

        #endregion Methods

        #region Overrides

        /// <summary>
        /// Runs once, before the form is first shown, so the visible columns match measuringMode,
        /// including a value set by SetDetectionFormat before the dialog opened.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The sender is null here, so the handler keeps the measuringMode field rather than
            // reading the radio group.
            MeasuringModeEditValueChanged(null, null);
        }

        #endregion Overrides

        #region Private methods

        /// <summary>
        /// Applies the same visibility to all six grids, so the header grid shows the same set of
        /// columns as the channel-4 grids it labels.
        /// </summary>
        private void DisplayMode(bool quantFactor, bool meltFactor, bool intTime)
        {
            colQuantFactorChannel1.Visible = quantFactor;
            colMeltFactorChannel1.Visible = meltFactor;
            colIntegrationTimeChannel1.Visible = intTime;

            colQuantFactorChannel2.Visible = quantFactor;
            colMeltFactorChannel2.Visible = meltFactor;
            colIntegrationTimeChannel2.Visible = intTime;

            colQuantFactorChannel3.Visible = quantFactor;
            colMeltFactorChannel3.Visible = meltFactor;
            colIntegrationTimeChannel3.Visible = intTime;

            colQuantFactorChannel4.Visible = quantFactor;
            colMeltFactorChannel4.Visible = meltFactor;
            colIntegrationTimeChannel4.Visible = intTime;

            colQuantFactorChannel4Calibrator.Visible = quantFactor;
            colMeltFactorChannel4Calibrator.Visible = meltFactor;
            colIntegrationTimeChannel4Calibrator.Visible = intTime;

            colQuantFactorChannel4Header.Visible = quantFactor;
            colMeltFactorChannel4Header.Visible = meltFactor;
            colIntegrationTimeChannel4Header.Visible = intTime;
        }

        /// <summary>
        /// The parameter names say integration time, but this method also sets the quant and melt
        /// factor limits.
        /// </summary>
        private void SetMinMaxIncrementConstraints(RepositoryItemSpinEdit spinEdit, decimal incrementIntegrationTime, decimal minIntegrationTime, decimal maxIntegrationTime)
        {
            // The values are applied unchanged; ValueLimitationCheck later reads MaxValue and
            // MinValue back from the Channel1 editors.
            spinEdit.MaxValue = maxIntegrationTime;
            spinEdit.MinValue = minIntegrationTime;
            spinEdit.Increment = incrementIntegrationTime;
        }

        /// <summary>
        /// Enforces SYBR Green and Resolights exlusion with remaining channels
        /// SYBR Green is exclusive with Resolights and other channels, more than 1 SYBR Green is forbiden
        /// </summary>
        private void ManageDyeCoexistence(SelectableChannel currentChannel)
        {
            // Events are suspended because the Selected assignments below would otherwise call
            // back into this method through PredefinedChannelsOnListChanged.
            predefinedChannels.RaiseListChangedEvents = false;

            // Matches by exact string on Name, so a dye whose name differs only in case falls to
            // the default branch.
            switch (currentChannel.Name)
            {
                // SYBR Green excludes every other channel, including calibrators. Deselecting it
                // enables grids 2 to 4 again, but the calibrator grid stays disabled.
                case SybrGreen:
                    {
                        if (currentChannel.Selected)
                        {
                            // This takes every channel except the current one, across all
                            // wavelengths.
                            var othersDyeChannels = predefinedChannels.Except(new[] { currentChannel }).ToList();
                            // With list events off, these assignments do not reach
                            // PredefinedChannelsOnListChanged and cause no nested rule runs.
                            othersDyeChannels.ForEach(x => x.Selected = false);
                        }

                        // For example, ticking SYBR Green disables grids 2, 3 and 4 and the
                        // calibrator grid, and the header grid gets false || (false && ...) =
                        // false. Unticking it enables grids 2 to 4 and the header grid again.
                        EnableSecondGrid(!currentChannel.Selected);
                        EnableThirdGrid(!currentChannel.Selected);
                        EnableForthGrid(!currentChannel.Selected, false);
                        break;
                    }
                // ResoLight also clears all other channels, but unlike SYBR Green it enables the
                // calibrator grid.
                case Resolight:
                    {
                        if (currentChannel.Selected)
                        {
                            // Also unticks every calibrator, so ResoLight starts with no
                            // calibrators, which the user may then tick in the enabled calibrator
                            // grid.
                            var othersDyeChannels = predefinedChannels.Except(new[] { currentChannel }).ToList();
                            othersDyeChannels.ForEach(x => x.Selected = false);
                        }
                        else
                        {
                            // Calibrators are only allowed together with ResoLight, so unticking
                            // ResoLight unticks them too.
                            predefinedChannels.Where(x => x.IsRunCalibrator).ToList().ForEach(x => x.Selected = false);
                        }

                        EnableSecondGrid(!currentChannel.Selected);
                        EnableThirdGrid(!currentChannel.Selected);
                        // Ticking ResoLight enables the calibrator grid. The header grid stays
                        // enabled only if that grid has at least one row, since the channel-4 dye
                        // grid is disabled.
                        EnableForthGrid(!currentChannel.Selected, currentChannel.Selected);
                        break;
                    }
                // For ordinary dyes, only one channel per wavelength may be selected, and any such
                // change also unticks every calibrator. Calibrator rows themselves get no handling
                // here.
                default:
                    {
                        if (!currentChannel.IsRunCalibrator)
                        {
                            // Rows with the same wavelength or with IsRunCalibrator set, apart
                            // from the current row. A SYBR Green or ResoLight row of another
                            // wavelength is not in this set.
                            var booleans = predefinedChannels.Where(x => x.WaveLength == currentChannel.WaveLength || x.IsRunCalibrator).Except(new[] { currentChannel }).ToList();
                            // This also runs on deselection, so unticking an ordinary dye unticks
                            // every calibrator as well.
                            booleans.ForEach(x => x.Selected = false);
                            
                            // Grids are only enabled again on selection. On deselection the
                            // current enabled states stay as they are.
                            if (currentChannel.Selected)
                            {
                                // Ticking an ordinary dye after SYBR Green or ResoLight re-enables
                                // grids 2 to 4, while the calibrator grid stays disabled.
                                EnableSecondGrid(true);
                                EnableThirdGrid(true);
                                EnableForthGrid(true, false);
                            }
                        }
                        break;
                    }
            }

            // Grids are bound to arrays rather than to the list, so they are refreshed by hand
            // after the silent changes.
            predefinedChannels.RaiseListChangedEvents = true;
            RefreshViews();
        }

        /// <summary>
        /// The header grid has no data, so only the five bound views are refreshed.
        /// </summary>
        private void RefreshViews()
        {
            viewChannel1.RefreshData();
            viewChannel2.RefreshData();
            viewChannel3.RefreshData();
            viewChannel4.RefreshData();
            gridViewChannel4Calibrator.RefreshData();
        }

        /// <summary>
        /// Enables or disables channel grids in accordance with regards to eachother.
        /// </summary>
        private void UpdateGridEnabledStates()
        {
            // All grids start enabled and are then restricted. SYBR Green is checked first and
            // returns, so it wins if both special dyes are somehow selected.
            var selectedChannels = predefinedChannels.Where(x => x.Selected).ToArray();

            // Baseline before the checks: grids 2 to 4 enabled and the calibrator grid disabled,
            // which is also the result when nothing is ticked.
            EnableSecondGrid(true);
            EnableThirdGrid(true);
            EnableForthGrid(true, false);

            if (selectedChannels.Length > 0)
            {
                if (selectedChannels.Any(x => x.Name == SybrGreen))
                {
                    EnableSecondGrid(false);
                    EnableThirdGrid(false);
                    EnableForthGrid(false, false);
                    return;
                }
                if (selectedChannels.Any(x => x.Name == Resolight))
                {
                    EnableSecondGrid(false);
                    EnableThirdGrid(false);
                    // With ResoLight ticked, only gridChannel1 and the calibrator grid accept
                    // input, and the header grid follows the calibrator grid's row count.
                    EnableForthGrid(false, true);
                }
            }
        }

        /// <summary>
        /// Enables second channels grid and all of the editors on it.
        /// </summary>
        /// <param name="enabled">True to enable grid, false to disable it.</param>
        private void EnableSecondGrid(bool enabled)
        {
            // gridChannel1 has no matching method, which is why the rules never disable it.
            gridChannel2.Enabled = enabled;
            // Editors are only forced read-only on disable. Enabling leaves them as they are until
            // a ShowingEditor handler sets them by row selection.
            if (!enabled)
            {
                SpinEditorsReadOnly(true, repItemSpinEditIntegrationTimeChannel2, repItemSpinEditMeltFactorChannel2, repItemSpinEditQuantFactorChannel2 );
            }
        }

        /// <summary>
        /// Enables third channels grid and all of the editors on it.
        /// </summary>
        /// <param name="enabled">True to enable grid, false to disable it.</param>
        private void EnableThirdGrid(bool enabled)
        {
            gridChannel3.Enabled = enabled;
            // Follows the same rule as EnableSecondGrid, for the waveLenghts[2] editors.
            if (!enabled)
            {
                SpinEditorsReadOnly(true, repItemSpinEditIntegrationTimeChannel3, repItemSpinEditMeltFactorChannel3, repItemSpinEditQuantFactorChannel3);
            }
        }

        /// <summary>
        /// Enables forth channels grid and all of the editors on it.
        /// Also enables calibrator grid.
        /// </summary>
        /// <param name="enabled">True to enable grid, false to disable it.</param>
        private void EnableForthGrid(bool enabled, bool calibratorEnabled)
        {
            gridChannel4.Enabled = enabled;
            // Set apart from enabled, so a call can disable the channel-4 dyes while enabling
            // their calibrators, as the ResoLight branch does.
            gridChannel4Calibrator.Enabled = calibratorEnabled;
            // The header grid stays enabled while channel 4 dyes are enabled, or while the
            // calibrator grid is enabled and has at least one row.
            gridChannel4Header.Enabled = (enabled || (calibratorEnabled && gridChannel4Calibrator.MainView.RowCount > 0));
            if (!enabled)
            {
                SpinEditorsReadOnly(true, repItemSpinEditIntegrationTimeChannel4, repItemSpinEditMeltFactorChannel4, repItemSpinEditQuantFactorChannel4);
            }
            if (!calibratorEnabled)
            {
                SpinEditorsReadOnly(true, repItemSpinEditIntegrationTimeChannel4Calibrator, repItemSpinEditMeltFactorChannel4Calibrator, repItemSpinEditQuantFactorChannel4Calibrator);
            }
        }

        /// <summary>
        /// For example, predefined wavelengths w1, w2, w1, w3, w4, w4 with the last one a
        /// calibrator give waveLenghts [w1, w2, w3, w4]. Grid 1 then gets rows 1 and 3, grid 2 row
        /// 2, grid 3 row 4, gridChannel4 row 5 and the calibrator grid row 6.
        /// </summary>
        private void SetDetectionFormatDataSource()
        {
            // Each array is a fixed snapshot of the same SelectableChannel objects, so edits reach
            // predefinedChannels but row membership never changes afterwards.
            gridChannel1.DataSource = predefinedChannels.Where(x => x.WaveLength == waveLenghts[0]).ToArray();
            gridChannel2.DataSource = predefinedChannels.Where(x => x.WaveLength == waveLenghts[1]).ToArray();
            // Any distinct wavelength after the fourth is never read, so its channels appear in no
            // grid and cannot be selected.
            gridChannel3.DataSource = predefinedChannels.Where(x => x.WaveLength == waveLenghts[2]).ToArray();
            // The fourth wavelength is split: non-calibrator dyes go in gridChannel4 and
            // calibrators go in their own grid.
            gridChannel4.DataSource = predefinedChannels.Where(x => (x.WaveLength == waveLenghts[3]) && (!x.IsRunCalibrator)).ToArray();
            gridChannel4Calibrator.DataSource = predefinedChannels.Where(x => (x.WaveLength == waveLenghts[3]) && (x.IsRunCalibrator)).ToArray();
            rdGrpMeasuringMode.EditValue = measuringMode;
        }

        /// <summary>
        /// Refuses a new value outside the editor's limits; the editor keeps its old value.
        /// </summary>
        private void ValueLimitationCheck(ChangingEventArgs e, decimal maxValue, decimal minValue)
        {
            decimal newValue;
            // The value goes through its current-culture string form and is parsed back with the
            // same culture, so a null or unparseable value leaves e.Cancel untouched and the
            // change goes ahead.
            if (e.NewValue != null && decimal.TryParse(Convert.ToString(e.NewValue, System.Globalization.CultureInfo.CurrentCulture), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out newValue))
            {
                // Both limits are inclusive. With max 10 and min 0.1, a value of 12 or 0.05 is
                // refused, while 10 and 0.1 are accepted.
                e.Cancel = newValue > maxValue || newValue < minValue;
            }
        }

        /// <summary>
        /// Sets ReadOnly property value on each of the given editors.
        /// </summary>
        /// <param name="isReadOnly">True to set ReadOnly property of the editors to true.</param>
        /// <param name="editors">Editors to change.</param>
        private void SpinEditorsReadOnly(bool isReadOnly, params RepositoryItemSpinEdit[] editors)
        {
            // The params array lets each caller pass the three spin editors of one grid in a
            // single call.
            editors.ToList().ForEach(editor => editor.ReadOnly = isReadOnly);
        }

        #endregion Private methods

        #region Event handlers

        /// <summary>
        /// Called both by the radio group, with a sender, and by OnLoad, with null.
        /// </summary>
        private void MeasuringModeEditValueChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                // EditValue must unbox to int, so the radio item values have to be ints.
                measuringMode = (int) ((DevExpress.XtraEditors.RadioGroup) sender).EditValue;
            }
            // 1 is dynamic mode (quant and melt factors), 2 is manual mode (integration time), and
            // any other value is shown as dynamic.
            switch (measuringMode)
            {
                // The enum is cast to int because both the field and the radio values are plain
                // ints.
                case (int)ChannelDefinition.MeasuringMod.Dynamic:
                {
                    DisplayDynamicMode();
                    break;
                }
                case (int)ChannelDefinition.MeasuringMod.Manual:
                {
                    DisplayManualMode();
                    break;
                }
                default:
                {
                    DisplayDynamicMode();
                    break;
                }
            }
        }

        /// <summary>
        /// Runs on the OK click, before the caller reads DetectionFormat, and captures the edited
        /// factor values held by the wrappers.
        /// </summary>
        private void OkClick(object sender, EventArgs e)
        {
            // The selection is copied only when OK is clicked. After Cancel, DetectionFormat still
            // returns the previous array, which starts empty.
            selectedChannels = predefinedChannels.Where(channels => channels.Selected).ToArray();
        }

        private void OnDisposed(object sender, EventArgs eventArgs)
        {
            UnsubscribeFromEvents();
        }

        /// <summary>
        /// Attached to predefinedChannels, so it sees changes made from any grid and from this
        /// class's own assignments while list events are raised.
        /// </summary>
        private void PredefinedChannelsOnListChanged(object sender, ListChangedEventArgs listChangedEventArgs)
        {
            // When modification is disabled, both the dye rules and the Reset refresh are skipped.
            if (validationEnabled)
            {
                // Only a Selected change runs the dye rules. Edits to factors or time do not.
                if (listChangedEventArgs.ListChangedType == ListChangedType.ItemChanged
                    && listChangedEventArgs.PropertyDescriptor != null
                    && listChangedEventArgs.PropertyDescriptor.Name == "Selected")
                {
                    // NewIndex is a position in predefinedChannels, not in the grid that raised
                    // the change.
                    ManageDyeCoexistence(predefinedChannels[listChangedEventArgs.NewIndex]);
                }

                if (listChangedEventArgs.ListChangedType == ListChangedType.Reset)
                {
                    RefreshViews();
                }
            }
        }

        private void RepItemSpinEditIntegrationTimeEditValueChanging(object sender, ChangingEventArgs e)
        {
            // All five integration time editors get the same limits from SetIntegrationTimeConfig,
            // so the Channel1 limits match every grid's limits.
            ValueLimitationCheck(e, repItemSpinEditIntegrationTimeChannel1.MaxValue, repItemSpinEditIntegrationTimeChannel1.MinValue);
        }

        private void RepItemSpinEditMeltFactorEditValueChanging(object sender, ChangingEventArgs e)
        {
            // Uses the Channel1 melt factor limits, which SetMeltFactorConfig sets identically on
            // all five melt factor editors.
            ValueLimitationCheck(e, repItemSpinEditMeltFactorChannel1.MaxValue, repItemSpinEditMeltFactorChannel1.MinValue);
        }

        private void RepItemSpinEditQuantFactorEditValueChanging(object sender, ChangingEventArgs e)
        {
            // Uses the Channel1 quant factor limits, which SetQuantFactorConfig sets identically
            // on all five quant factor editors.
            ValueLimitationCheck(e, repItemSpinEditQuantFactorChannel1.MaxValue, repItemSpinEditQuantFactorChannel1.MinValue);
        }

        /// <summary>
        /// Shared by the check editors of all five data grids through InitializeCheckEdit.
        /// </summary>
        private void RepItemCheckEditSelectedChannelEditValueChanged(object sender, EventArgs e)
        {
            var check = sender as DevExpress.XtraEditors.CheckEdit;
            if (check != null)
            {
                // An in-place grid editor is hosted by its GridControl, which is how the right
                // grid is found without knowing which one raised the event.
                var grid = check.Parent as DevExpress.XtraGrid.GridControl;
                if (grid != null)
                {
                    // Posting commits the tick at once, so Selected changes and the dye rules run
                    // on click rather than when the cell loses focus.
                    grid.MainView.PostEditor();
                }
            }
        }

        #region Grid1
        /// <summary>
        /// Runs before any in-place editor opens and never sets e.Cancel. Because the spin editors
        /// are shared by every row, ReadOnly is reset for the row being edited. For example, on an
        /// unticked row the quant factor editor opens read-only; once the row is ticked, it opens
        /// editable.
        /// </summary>
        private void ViewChannel1ShowingEditor(object sender, CancelEventArgs e)
        {
            var view = sender as GridView;
            bool readOnly = false;
            if (view != null)
            {
                object row = view.GetFocusedRow();
                SelectableChannel channel = row as SelectableChannel;
                // A spin editor is editable only on a ticked row. With no focused channel it stays
                // editable.
                if (channel != null)
                    readOnly = !channel.Selected;
            }
            SpinEditorsReadOnly(readOnly, repItemSpinEditIntegrationTimeChannel1, repItemSpinEditMeltFactorChannel1, repItemSpinEditQuantFactorChannel1);
        }
        #endregion

        #region Grid2
        /// <summary>
        /// Same rule as ViewChannel1ShowingEditor, applied to grid 2's editors.
        /// </summary>
        private void ViewChannel2ShowingEditor(object sender, CancelEventArgs e)
        {
            var view = sender as GridView;
            bool readOnly = false;
            if (view != null)
            {
                object row = view.GetFocusedRow();
                SelectableChannel channel = row as SelectableChannel;
                if (channel != null)
                    readOnly = !channel.Selected;
            }
            SpinEditorsReadOnly(readOnly, repItemSpinEditIntegrationTimeChannel2, repItemSpinEditMeltFactorChannel2, repItemSpinEditQuantFactorChannel2);
        }
        #endregion

        #region Grid3
        /// <summary>
        /// Same rule as ViewChannel1ShowingEditor, applied to grid 3's editors.
        /// </summary>
        private void ViewChannel3ShowingEditor(object sender, CancelEventArgs e)
        {
            var view = sender as GridView;
            bool readOnly = false;
            if (view != null)
            {
                object row = view.GetFocusedRow();
                SelectableChannel channel = row as SelectableChannel;
                if (channel != null)
                    readOnly = !channel.Selected;
            }
            SpinEditorsReadOnly(readOnly, repItemSpinEditIntegrationTimeChannel3, repItemSpinEditMeltFactorChannel3, repItemSpinEditQuantFactorChannel3);
        }
        #endregion

        #region Grid4
        /// <summary>
        /// Same rule as ViewChannel1ShowingEditor, applied to the channel-4 dye editors.
        /// </summary>
        private void ViewChannel4ShowingEditor(object sender, CancelEventArgs e)
        {
            var view = sender as GridView;
            bool readOnly = false;
            if (view != null)
            {
                object row = view.GetFocusedRow();
                SelectableChannel channel = row as SelectableChannel;
                if (channel != null)
                    readOnly = !channel.Selected;
            }
            SpinEditorsReadOnly(readOnly, repItemSpinEditIntegrationTimeChannel4, repItemSpinEditMeltFactorChannel4, repItemSpinEditQuantFactorChannel4);
        }
        #endregion

        #region Calibrator
        /// <summary>
        /// Same rule for the calibrator grid's editors, which EnableForthGrid made read-only while
        /// the grid was disabled.
        /// </summary>
        private void ViewChannel4CalibShowingEditor(object sender, CancelEventArgs e)
        {
            var view = sender as GridView;
            bool readOnly = false;
            if (view != null)
            {
                object row = view.GetFocusedRow();
                SelectableChannel channel = row as SelectableChannel;
                if (channel != null)
                    readOnly = !channel.Selected;
            }
            SpinEditorsReadOnly(readOnly, repItemSpinEditIntegrationTimeChannel4Calibrator, repItemSpinEditMeltFactorChannel4Calibrator, repItemSpinEditQuantFactorChannel4Calibrator);
        }
        #endregion

        #endregion Event handlers

        #region IDispose

        /// <summary>
        /// The ListChanged handler is removed through the Disposed event rather than here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion IDispose

        #region Designer

        /// <summary>
        /// Builds every control in code, taking texts, sizes and positions from the
        /// DetectionFormatDialog resources. BeginInit and SuspendLayout bracket the setup so the
        /// controls settle only once at the end. It also wires the handlers: OK click, radio
        /// EditValueChanged, one ShowingEditor per data view, check-edit EditValueChanged, and
        /// EditValueChanging on the Channel1 spin editors only. The table layout puts channels 1 to
        /// 4 in rows 0 to 3 and the mode group in row 4.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(DetectionFormatDialog));
            cuiButtonProvider1 = new CUIButtonProvider();
            btnCancel = new SimpleButton();
            btnOk = new SimpleButton();
            cuiStyleProvider1 = new CUIStyleProvider();
            grpMode = new LcGroupPanel();
            rdGrpMeasuringMode = new RadioGroup();
            gridChannel1 = new GridControl();
            viewChannel1 = new GridView();
            colSelectedChannel1 = new GridColumn();
            repItemCheckEditSelectedChannel1 = new RepositoryItemCheckEdit();
            colDyeChannel1 = new GridColumn();
            colQuantFactorChannel1 = new GridColumn();
            repItemSpinEditQuantFactorChannel1 = new RepositoryItemSpinEdit();
            colMeltFactorChannel1 = new GridColumn();
            repItemSpinEditMeltFactorChannel1 = new RepositoryItemSpinEdit();
            colIntegrationTimeChannel1 = new GridColumn();
            repItemSpinEditIntegrationTimeChannel1 = new RepositoryItemSpinEdit();
            grpChannel1 = new LcGroupPanel();
            grpChannel3 = new LcGroupPanel();
            gridChannel3 = new GridControl();
            viewChannel3 = new GridView();
            colSelectedChannel3 = new GridColumn();
            repItemCheckEditSelectedChannel3 = new RepositoryItemCheckEdit();
            colDyeChannel3 = new GridColumn();
            colQuantFactorChannel3 = new GridColumn();
            repItemSpinEditQuantFactorChannel3 = new RepositoryItemSpinEdit();
            colMeltFactorChannel3 = new GridColumn();
            repItemSpinEditMeltFactorChannel3 = new RepositoryItemSpinEdit();
            colIntegrationTimeChannel3 = new GridColumn();
            repItemSpinEditIntegrationTimeChannel3 = new RepositoryItemSpinEdit();
            grpChannel2 = new LcGroupPanel();
            gridChannel2 = new GridControl();
            viewChannel2 = new GridView();
            colSelectedChannel2 = new GridColumn();
            repItemCheckEditSelectedChannel2 = new RepositoryItemCheckEdit();
            colDyeChannel2 = new GridColumn();
            colQuantFactorChannel2 = new GridColumn();
            repItemSpinEditQuantFactorChannel2 = new RepositoryItemSpinEdit();
            colMeltFactorChannel2 = new GridColumn();
            repItemSpinEditMeltFactorChannel2 = new RepositoryItemSpinEdit();
            colIntegrationTimeChannel2 = new GridColumn();
            repItemSpinEditIntegrationTimeChannel2 = new RepositoryItemSpinEdit();
            grpChannel4 = new LcGroupPanel();
            gridChannel4Calibrator = new GridControl();
            gridViewChannel4Calibrator = new GridView();
            colSelectedChannel4Calibrator = new GridColumn();
            repItemCheckEditSelectedChannel4Calibrator = new RepositoryItemCheckEdit();
            colDyeChannel4Calibrator = new GridColumn();
            colQuantFactorChannel4Calibrator = new GridColumn();
            repItemSpinEditQuantFactorChannel4Calibrator = new RepositoryItemSpinEdit();
            colMeltFactorChannel4Calibrator = new GridColumn();
            repItemSpinEditMeltFactorChannel4Calibrator = new RepositoryItemSpinEdit();
            colIntegrationTimeChannel4Calibrator = new GridColumn();
            repItemSpinEditIntegrationTimeChannel4Calibrator = new RepositoryItemSpinEdit();
            gridChannel4 = new GridControl();
            viewChannel4 = new GridView();
            colSelectedChannel4 = new GridColumn();
            repItemCheckEditSelectedChannel4 = new RepositoryItemCheckEdit();
            colDyeChannel4 = new GridColumn();
            colQuantFactorChannel4 = new GridColumn();
            repItemSpinEditQuantFactorChannel4 = new RepositoryItemSpinEdit();
            colMeltFactorChannel4 = new GridColumn();
            repItemSpinEditMeltFactorChannel4 = new RepositoryItemSpinEdit();
            colIntegrationTimeChannel4 = new GridColumn();
            repItemSpinEditIntegrationTimeChannel4 = new RepositoryItemSpinEdit();
            gridChannel4Header = new GridControl();
            gridView1 = new GridView();
            colSelectedChannel4Header = new GridColumn();
            colDyeChannel4Header = new GridColumn();
            colQuantFactorChannel4Header = new GridColumn();
            colMeltFactorChannel4Header = new GridColumn();
            colIntegrationTimeChannel4Header = new GridColumn();
            buttonPanel = new LcGroupPanel();
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new LcPanel();

            var initializables = new ISupportInitialize[]
            {
                rdGrpMeasuringMode.Properties,
                gridChannel1, viewChannel1, repItemCheckEditSelectedChannel1, repItemSpinEditQuantFactorChannel1, repItemSpinEditMeltFactorChannel1, repItemSpinEditIntegrationTimeChannel1,
                gridChannel3, viewChannel3, repItemCheckEditSelectedChannel3, repItemSpinEditQuantFactorChannel3, repItemSpinEditMeltFactorChannel3, repItemSpinEditIntegrationTimeChannel3,
                gridChannel2, viewChannel2, repItemCheckEditSelectedChannel2, repItemSpinEditQuantFactorChannel2, repItemSpinEditMeltFactorChannel2, repItemSpinEditIntegrationTimeChannel2,
                gridChannel4Calibrator, gridViewChannel4Calibrator, repItemCheckEditSelectedChannel4Calibrator, repItemSpinEditQuantFactorChannel4Calibrator, repItemSpinEditMeltFactorChannel4Calibrator, repItemSpinEditIntegrationTimeChannel4Calibrator,
                gridChannel4, viewChannel4, repItemCheckEditSelectedChannel4, repItemSpinEditQuantFactorChannel4, repItemSpinEditMeltFactorChannel4, repItemSpinEditIntegrationTimeChannel4,
                gridChannel4Header, gridView1,
                panel1
            };
            var layoutControls = new Control[] { grpMode, grpChannel1, grpChannel3, grpChannel2, grpChannel4, buttonPanel, tableLayoutPanel1, panel1 };

            foreach (var control in layoutControls)
            {
                control.SuspendLayout();
            }
            foreach (var initializable in initializables)
            {
                initializable.BeginInit();
            }
            SuspendLayout();

            // Buttons
            InitializeDialogButton(resources, btnCancel, "btnCancel", DialogResult.Cancel);
            InitializeDialogButton(resources, btnOk, "btnOk", DialogResult.OK);
            btnOk.Click += OkClick;

            // Measuring mode
            InitializeGroupPanel(resources, grpMode, "grpMode", Color.FromArgb(229, 238, 245), 20, rdGrpMeasuringMode);
            grpMode.ForeColor = Color.FromArgb(0, 0, 0);
            cuiStyleProvider1.SetCUIColorScheme(rdGrpMeasuringMode, new CUIColorScheme());
            resources.ApplyResources(rdGrpMeasuringMode, "rdGrpMeasuringMode");
            rdGrpMeasuringMode.Name = "rdGrpMeasuringMode";
            rdGrpMeasuringMode.Properties.Appearance.BackColor = Color.FromArgb(212, 226, 239);
            rdGrpMeasuringMode.Properties.Appearance.Options.UseBackColor = true;
            rdGrpMeasuringMode.Properties.BorderStyle = BorderStyles.NoBorder;
            rdGrpMeasuringMode.Properties.EditFormat.FormatType = FormatType.Numeric;
            rdGrpMeasuringMode.Properties.Items.AddRange(new[]
            {
                new RadioGroupItem(resources.GetObject("rdGrpMeasuringMode.Properties.Items"), resources.GetString("rdGrpMeasuringMode.Properties.Items1")),
                new RadioGroupItem(resources.GetObject("rdGrpMeasuringMode.Properties.Items2"), resources.GetString("rdGrpMeasuringMode.Properties.Items3"))
            });
            rdGrpMeasuringMode.EditValueChanged += MeasuringModeEditValueChanged;

            // Channel 1
            InitializeGrid(resources, gridChannel1, "gridChannel1", viewChannel1, repItemCheckEditSelectedChannel1, repItemSpinEditQuantFactorChannel1, repItemSpinEditMeltFactorChannel1, repItemSpinEditIntegrationTimeChannel1);
            InitializeView(viewChannel1, gridChannel1, "viewChannel1", true, false, colSelectedChannel1, colDyeChannel1, colQuantFactorChannel1, colMeltFactorChannel1, colIntegrationTimeChannel1);
            viewChannel1.ShowingEditor += ViewChannel1ShowingEditor;
            InitializeColumn(resources, colSelectedChannel1, "colSelectedChannel1", "Selected", repItemCheckEditSelectedChannel1);
            InitializeCheckEdit(resources, repItemCheckEditSelectedChannel1, "repItemCheckEditSelectedChannel1");
            InitializeDyeColumn(resources, colDyeChannel1, "colDyeChannel1");
            InitializeFactorColumn(resources, colQuantFactorChannel1, "colQuantFactorChannel1", "QuantFactor", repItemSpinEditQuantFactorChannel1);
            InitializeFactorSpinEdit(resources, repItemSpinEditQuantFactorChannel1, "repItemSpinEditQuantFactorChannel1");
            repItemSpinEditQuantFactorChannel1.EditValueChanging += RepItemSpinEditQuantFactorEditValueChanging;
            InitializeFactorColumn(resources, colMeltFactorChannel1, "colMeltFactorChannel1", "MeltFactor", repItemSpinEditMeltFactorChannel1);
            InitializeFactorSpinEdit(resources, repItemSpinEditMeltFactorChannel1, "repItemSpinEditMeltFactorChannel1");
            repItemSpinEditMeltFactorChannel1.EditValueChanging += RepItemSpinEditMeltFactorEditValueChanging;
            InitializeFactorColumn(resources, colIntegrationTimeChannel1, "colIntegrationTimeChannel1", "IntegrationTime", repItemSpinEditIntegrationTimeChannel1);
            InitializeIntegrationTimeSpinEdit(resources, repItemSpinEditIntegrationTimeChannel1, "repItemSpinEditIntegrationTimeChannel1");
            repItemSpinEditIntegrationTimeChannel1.EditValueChanging += RepItemSpinEditIntegrationTimeEditValueChanging;
            InitializeGroupPanel(resources, grpChannel1, "grpChannel1", Color.FromArgb(228, 238, 245), 20, gridChannel1);

            // Channel 3
            InitializeGroupPanel(resources, grpChannel3, "grpChannel3", Color.FromArgb(228, 238, 245), 20, gridChannel3);
            InitializeGrid(resources, gridChannel3, "gridChannel3", viewChannel3, repItemCheckEditSelectedChannel3, repItemSpinEditQuantFactorChannel3, repItemSpinEditMeltFactorChannel3, repItemSpinEditIntegrationTimeChannel3);
            InitializeView(viewChannel3, gridChannel3, "viewChannel3", true, false, colSelectedChannel3, colDyeChannel3, colQuantFactorChannel3, colMeltFactorChannel3, colIntegrationTimeChannel3);
            viewChannel3.ShowingEditor += ViewChannel3ShowingEditor;
            InitializeColumn(resources, colSelectedChannel3, "colSelectedChannel3", "Selected", repItemCheckEditSelectedChannel3);
            InitializeCheckEdit(resources, repItemCheckEditSelectedChannel3, "repItemCheckEditSelectedChannel3");
            InitializeDyeColumn(resources, colDyeChannel3, "colDyeChannel3");
            InitializeFactorColumn(resources, colQuantFactorChannel3, "colQuantFactorChannel3", "QuantFactor", repItemSpinEditQuantFactorChannel3);
            InitializeFactorSpinEdit(resources, repItemSpinEditQuantFactorChannel3, "repItemSpinEditQuantFactorChannel3");
            InitializeFactorColumn(resources, colMeltFactorChannel3, "colMeltFactorChannel3", "MeltFactor", repItemSpinEditMeltFactorChannel3);
            InitializeFactorSpinEdit(resources, repItemSpinEditMeltFactorChannel3, "repItemSpinEditMeltFactorChannel3");
            InitializeFactorColumn(resources, colIntegrationTimeChannel3, "colIntegrationTimeChannel3", "IntegrationTime", repItemSpinEditIntegrationTimeChannel3);
            InitializeIntegrationTimeSpinEdit(resources, repItemSpinEditIntegrationTimeChannel3, "repItemSpinEditIntegrationTimeChannel3");

            // Channel 2
            InitializeGroupPanel(resources, grpChannel2, "grpChannel2", Color.FromArgb(228, 238, 245), 20, gridChannel2);
            InitializeGrid(resources, gridChannel2, "gridChannel2", viewChannel2, repItemCheckEditSelectedChannel2, repItemSpinEditQuantFactorChannel2, repItemSpinEditMeltFactorChannel2, repItemSpinEditIntegrationTimeChannel2);
            InitializeView(viewChannel2, gridChannel2, "viewChannel2", true, false, colSelectedChannel2, colDyeChannel2, colQuantFactorChannel2, colMeltFactorChannel2, colIntegrationTimeChannel2);
            viewChannel2.ShowingEditor += ViewChannel2ShowingEditor;
            InitializeColumn(resources, colSelectedChannel2, "colSelectedChannel2", "Selected", repItemCheckEditSelectedChannel2);
            InitializeCheckEdit(resources, repItemCheckEditSelectedChannel2, "repItemCheckEditSelectedChannel2");
            InitializeDyeColumn(resources, colDyeChannel2, "colDyeChannel2");
            InitializeFactorColumn(resources, colQuantFactorChannel2, "colQuantFactorChannel2", "QuantFactor", repItemSpinEditQuantFactorChannel2);
            InitializeFactorSpinEdit(resources, repItemSpinEditQuantFactorChannel2, "repItemSpinEditQuantFactorChannel2");
            InitializeFactorColumn(resources, colMeltFactorChannel2, "colMeltFactorChannel2", "MeltFactor", repItemSpinEditMeltFactorChannel2);
            InitializeFactorSpinEdit(resources, repItemSpinEditMeltFactorChannel2, "repItemSpinEditMeltFactorChannel2");
            InitializeFactorColumn(resources, colIntegrationTimeChannel2, "colIntegrationTimeChannel2", "IntegrationTime", repItemSpinEditIntegrationTimeChannel2);
            InitializeIntegrationTimeSpinEdit(resources, repItemSpinEditIntegrationTimeChannel2, "repItemSpinEditIntegrationTimeChannel2");

            // Channel 4
            InitializeGroupPanel(resources, grpChannel4, "grpChannel4", Color.FromArgb(228, 238, 245), 20, gridChannel4Calibrator, gridChannel4, gridChannel4Header);

            // Channel 4 calibrator
            InitializeGrid(resources, gridChannel4Calibrator, "gridChannel4Calibrator", gridViewChannel4Calibrator, repItemCheckEditSelectedChannel4Calibrator, repItemSpinEditQuantFactorChannel4Calibrator, repItemSpinEditMeltFactorChannel4Calibrator, repItemSpinEditIntegrationTimeChannel4Calibrator);
            InitializeView(gridViewChannel4Calibrator, gridChannel4Calibrator, "gridViewChannel4Calibrator", false, true, colSelectedChannel4Calibrator, colDyeChannel4Calibrator, colQuantFactorChannel4Calibrator, colMeltFactorChannel4Calibrator, colIntegrationTimeChannel4Calibrator);
            gridViewChannel4Calibrator.ShowingEditor += ViewChannel4CalibShowingEditor;
            InitializeColumn(resources, colSelectedChannel4Calibrator, "colSelectedChannel4Calibrator", "Selected", repItemCheckEditSelectedChannel4Calibrator);
            InitializeCheckEdit(resources, repItemCheckEditSelectedChannel4Calibrator, "repItemCheckEditSelectedChannel4Calibrator");
            InitializeDyeColumn(resources, colDyeChannel4Calibrator, "colDyeChannel4Calibrator");
            InitializeFactorColumn(resources, colQuantFactorChannel4Calibrator, "colQuantFactorChannel4Calibrator", "QuantFactor", repItemSpinEditQuantFactorChannel4Calibrator);
            InitializeFactorSpinEdit(resources, repItemSpinEditQuantFactorChannel4Calibrator, "repItemSpinEditQuantFactorChannel4Calibrator");
            InitializeFactorColumn(resources, colMeltFactorChannel4Calibrator, "colMeltFactorChannel4Calibrator", "MeltFactor", repItemSpinEditMeltFactorChannel4Calibrator);
            InitializeFactorSpinEdit(resources, repItemSpinEditMeltFactorChannel4Calibrator, "repItemSpinEditMeltFactorChannel4Calibrator");
            InitializeFactorColumn(resources, colIntegrationTimeChannel4Calibrator, "colIntegrationTimeChannel4Calibrator", "IntegrationTime", repItemSpinEditIntegrationTimeChannel4Calibrator);
            InitializeIntegrationTimeSpinEdit(resources, repItemSpinEditIntegrationTimeChannel4Calibrator, "repItemSpinEditIntegrationTimeChannel4Calibrator");

            // Channel 4 dyes
            InitializeGrid(resources, gridChannel4, "gridChannel4", viewChannel4, repItemCheckEditSelectedChannel4, repItemSpinEditQuantFactorChannel4, repItemSpinEditMeltFactorChannel4, repItemSpinEditIntegrationTimeChannel4);
            InitializeView(viewChannel4, gridChannel4, "viewChannel4", false, true, colSelectedChannel4, colDyeChannel4, colQuantFactorChannel4, colMeltFactorChannel4, colIntegrationTimeChannel4);
            viewChannel4.ShowingEditor += ViewChannel4ShowingEditor;
            InitializeColumn(resources, colSelectedChannel4, "colSelectedChannel4", "Selected", repItemCheckEditSelectedChannel4);
            InitializeCheckEdit(resources, repItemCheckEditSelectedChannel4, "repItemCheckEditSelectedChannel4");
            InitializeDyeColumn(resources, colDyeChannel4, "colDyeChannel4");
            InitializeFactorColumn(resources, colQuantFactorChannel4, "colQuantFactorChannel4", "QuantFactor", repItemSpinEditQuantFactorChannel4);
            InitializeFactorSpinEdit(resources, repItemSpinEditQuantFactorChannel4, "repItemSpinEditQuantFactorChannel4");
            InitializeFactorColumn(resources, colMeltFactorChannel4, "colMeltFactorChannel4", "MeltFactor", repItemSpinEditMeltFactorChannel4);
            InitializeFactorSpinEdit(resources, repItemSpinEditMeltFactorChannel4, "repItemSpinEditMeltFactorChannel4");
            InitializeFactorColumn(resources, colIntegrationTimeChannel4, "colIntegrationTimeChannel4", "IntegrationTime", repItemSpinEditIntegrationTimeChannel4);
            InitializeIntegrationTimeSpinEdit(resources, repItemSpinEditIntegrationTimeChannel4, "repItemSpinEditIntegrationTimeChannel4");

            // Channel 4 header
            InitializeGrid(resources, gridChannel4Header, "gridChannel4Header", gridView1);
            InitializeView(gridView1, gridChannel4Header, "gridView1", true, true, colSelectedChannel4Header, colDyeChannel4Header, colQuantFactorChannel4Header, colMeltFactorChannel4Header, colIntegrationTimeChannel4Header);
            InitializeColumn(resources, colSelectedChannel4Header, "colSelectedChannel4Header", "Selected", null);
            InitializeDyeColumn(resources, colDyeChannel4Header, "colDyeChannel4Header");
            InitializeFactorColumn(resources, colQuantFactorChannel4Header, "colQuantFactorChannel4Header", "QuantFactor", null);
            InitializeFactorColumn(resources, colMeltFactorChannel4Header, "colMeltFactorChannel4Header", "MeltFactor", null);
            InitializeFactorColumn(resources, colIntegrationTimeChannel4Header, "colIntegrationTimeChannel4Header", "IntegrationTime", null);

            // Button panel
            InitializeGroupPanel(resources, buttonPanel, "buttonPanel", Color.FromArgb(228, 238, 245), 0, btnOk, btnCancel);

            // Layout
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(grpChannel2, 0, 1);
            tableLayoutPanel1.Controls.Add(grpMode, 0, 4);
            tableLayoutPanel1.Controls.Add(grpChannel4, 0, 3);
            tableLayoutPanel1.Controls.Add(grpChannel3, 0, 2);
            tableLayoutPanel1.Controls.Add(grpChannel1, 0, 0);
            cuiStyleProvider1.SetCUIColorScheme(tableLayoutPanel1, new CUIColorScheme());
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            panel1.Appearance.BackColor = Color.FromArgb(212, 226, 239);
            panel1.Appearance.Options.UseBackColor = true;
            panel1.Controls.Add(tableLayoutPanel1);
            cuiStyleProvider1.SetCUIColorScheme(panel1, new CUIColorScheme());
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";

            // Form
            AcceptButton = btnOk;
            Appearance.BackColor = Color.FromArgb(212, 226, 239);
            Appearance.ForeColor = Color.FromArgb(0, 0, 0);
            Appearance.Options.UseBackColor = true;
            Appearance.Options.UseFont = true;
            Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(panel1);
            Controls.Add(buttonPanel);
            cuiStyleProvider1.SetCUIColorScheme(this, new CUIColorScheme());
            FormBorderStyle = FormBorderStyle.FixedSingle;
            LookAndFeel.SkinName = "CUI 30";
            LookAndFeel.UseDefaultLookAndFeel = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DetectionFormatDialog";
            ShowIcon = false;
            ShowInTaskbar = false;

            foreach (var initializable in initializables)
            {
                initializable.EndInit();
            }
            foreach (var control in layoutControls)
            {
                control.ResumeLayout(false);
            }
            ResumeLayout(false);
        }

        /// <summary>
        /// The DialogResult closes the modal form. The form's AcceptButton and CancelButton map
        /// Enter to OK and Escape to Cancel.
        /// </summary>
        private void InitializeDialogButton(ComponentResourceManager resources, SimpleButton button, string name, DialogResult dialogResult)
        {
            resources.ApplyResources(button, name);
            cuiButtonProvider1.SetButtonKind(button, ButtonKind.Standard);
            cuiStyleProvider1.SetCUIColorScheme(button, new CUIColorScheme());
            button.DialogResult = dialogResult;
            button.LookAndFeel.SkinName = "CUI 30";
            button.LookAndFeel.UseDefaultLookAndFeel = false;
            button.Name = name;
        }

        /// <summary>
        /// Child controls are added before ApplyResources so that resource values such as docking
        /// apply with the children present.
        /// </summary>
        private void InitializeGroupPanel(ComponentResourceManager resources, LcGroupPanel panel, string name, Color headerColor, int headerPanelHeight, params Control[] controls)
        {
            panel.BackColor = Color.FromArgb(212, 226, 239);
            panel.BorderColor = Color.FromArgb(250, 250, 250);
            foreach (var control in controls)
            {
                panel.Controls.Add(control);
            }
            cuiStyleProvider1.SetCUIColorScheme(panel, new CUIColorScheme());
            resources.ApplyResources(panel, name);
            panel.HeaderColor = headerColor;
            panel.HeaderPanelHeight = headerPanelHeight;
            panel.Name = name;
        }

        /// <summary>
        /// The header grid passes no repository items, so the AddRange step is skipped for it.
        /// </summary>
        private void InitializeGrid(ComponentResourceManager resources, GridControl grid, string name, GridView view, params RepositoryItem[] repositoryItems)
        {
            cuiStyleProvider1.SetCUIColorScheme(grid, new CUIColorScheme());
            resources.ApplyResources(grid, name);
            grid.LookAndFeel.SkinName = "CUI 30";
            grid.LookAndFeel.UseDefaultLookAndFeel = false;
            grid.MainView = view;
            grid.Name = name;
            if (repositoryItems.Length > 0)
            {
                grid.RepositoryItems.AddRange(repositoryItems);
            }
            grid.ViewCollection.AddRange(new BaseView[] { view });
        }

        /// <summary>
        /// Sorting, grouping, filtering and adding or deleting rows are all turned off, so rows
        /// stay in the order of their bound array.
        /// </summary>
        private static void InitializeView(GridView view, GridControl grid, string name, bool showColumnHeaders, bool noScrollStyle, params GridColumn[] columns)
        {
            view.ActiveFilterEnabled = false;
            SetTransparentBackColor(view.Appearance.FocusedCell);
            SetTransparentBackColor(view.Appearance.FocusedRow);
            SetTransparentBackColor(view.Appearance.HideSelectionRow);
            SetTransparentBackColor(view.Appearance.SelectedRow);
            view.BorderStyle = BorderStyles.NoBorder;
            view.Columns.AddRange(columns);
            view.GridControl = grid;
            view.GroupFooterShowMode = GroupFooterShowMode.Hidden;
            view.Name = name;
            view.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            view.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            view.OptionsCustomization.AllowColumnMoving = false;
            view.OptionsCustomization.AllowColumnResizing = false;
            view.OptionsCustomization.AllowFilter = false;
            view.OptionsCustomization.AllowGroup = false;
            view.OptionsCustomization.AllowQuickHideColumns = false;
            view.OptionsCustomization.AllowSort = false;
            view.OptionsDetail.EnableMasterViewMode = false;
            view.OptionsDetail.ShowDetailTabs = false;
            view.OptionsFilter.AllowColumnMRUFilterList = false;
            view.OptionsFilter.AllowFilterEditor = false;
            view.OptionsFilter.AllowMRUFilterList = false;
            view.OptionsMenu.EnableColumnMenu = false;
            view.OptionsMenu.EnableFooterMenu = false;
            view.OptionsMenu.EnableGroupPanelMenu = false;
            view.OptionsSelection.EnableAppearanceFocusedCell = false;
            // Only the channel-4 dye and calibrator views pass false; the other views keep their
            // default headers.
            if (!showColumnHeaders)
            {
                view.OptionsView.ShowColumnHeaders = false;
            }
            view.OptionsView.ShowDetailButtons = false;
            view.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            view.OptionsView.ShowGroupExpandCollapseButtons = false;
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsView.ShowIndicator = false;
            // The two channel-4 data views and the header view are set to ScrollStyleFlags.None.
            if (noScrollStyle)
            {
                view.ScrollStyle = ScrollStyleFlags.None;
            }
        }

        /// <summary>
        /// A transparent focus and selection background keeps focused or selected rows looking like
        /// the other rows.
        /// </summary>
        private static void SetTransparentBackColor(AppearanceObject appearance)
        {
            appearance.BackColor = Color.Transparent;
            appearance.Options.UseBackColor = true;
        }

        /// <summary>
        /// FieldName binds the column to the SelectableChannel property of that name. A null
        /// columnEdit keeps the column's default editor, as in the header grid.
        /// </summary>
        private static void InitializeColumn(ComponentResourceManager resources, GridColumn column, string name, string fieldName, RepositoryItem columnEdit)
        {
            resources.ApplyResources(column, name);
            if (columnEdit != null)
            {
                column.ColumnEdit = columnEdit;
            }
            column.FieldName = fieldName;
            column.Name = name;
            column.OptionsColumn.AllowGroup = DefaultBoolean.False;
            column.OptionsColumn.AllowMerge = DefaultBoolean.False;
            column.OptionsColumn.AllowMove = false;
            column.OptionsColumn.AllowShowHide = false;
            column.OptionsColumn.AllowSize = false;
            column.OptionsColumn.AllowSort = DefaultBoolean.False;
            column.OptionsColumn.FixedWidth = true;
        }

        /// <summary>
        /// Bound to Name and read-only, so dye names are shown but never edited.
        /// </summary>
        private static void InitializeDyeColumn(ComponentResourceManager resources, GridColumn column, string name)
        {
            InitializeColumn(resources, column, name, "Name", null);
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.ReadOnly = true;
            column.OptionsFilter.AllowFilter = false;
        }

        private static void InitializeFactorColumn(ComponentResourceManager resources, GridColumn column, string name, string fieldName, RepositoryItem columnEdit)
        {
            InitializeColumn(resources, column, name, fieldName, columnEdit);
            column.OptionsFilter.AllowAutoFilter = false;
            column.OptionsFilter.AllowFilter = false;
        }

        /// <summary>
        /// The handler attached here is shared by all five check editors.
        /// </summary>
        private void InitializeCheckEdit(ComponentResourceManager resources, RepositoryItemCheckEdit checkEdit, string name)
        {
            resources.ApplyResources(checkEdit, name);
            checkEdit.Name = name;
            // A null Selected value is drawn as unchecked instead of indeterminate.
            checkEdit.NullStyle = StyleIndeterminate.Unchecked;
            checkEdit.EditValueChanged += RepItemCheckEditSelectedChannelEditValueChanged;
        }

        /// <summary>
        /// Uses a default EditorButton, unlike the integration time editors, whose button comes
        /// from resources.
        /// </summary>
        private static void InitializeFactorSpinEdit(ComponentResourceManager resources, RepositoryItemSpinEdit spinEdit, string name)
        {
            resources.ApplyResources(spinEdit, name);
            // These limits (0.05 step, 1 to 999) are defaults that the configured limits replace
            // in the constructor.
            InitializeSpinEdit(resources, spinEdit, name, new EditorButton(), 0.05m, 999.0m, 1.0m);
        }

        /// <summary>
        /// Each resource entry is cast straight to its type, so a missing entry fails here with an
        /// exception when the form is built.
        /// </summary>
        private static void InitializeIntegrationTimeSpinEdit(ComponentResourceManager resources, RepositoryItemSpinEdit spinEdit, string name)
        {
            resources.ApplyResources(spinEdit, name);
            var button = new EditorButton(
                (ButtonPredefines)resources.GetObject(name + ".Buttons"),
                resources.GetString(name + ".Buttons1"),
                (int)resources.GetObject(name + ".Buttons2"),
                (bool)resources.GetObject(name + ".Buttons3"),
                (bool)resources.GetObject(name + ".Buttons4"),
                (bool)resources.GetObject(name + ".Buttons5"),
                (DevExpress.XtraEditors.ImageLocation)resources.GetObject(name + ".Buttons6"),
                (Image)resources.GetObject(name + ".Buttons7"),
                new KeyShortcut(Keys.None),
                new SerializableAppearanceObject(),
                resources.GetString(name + ".Buttons8"),
                resources.GetObject(name + ".Buttons9"),
                (SuperToolTip)resources.GetObject(name + ".Buttons10"),
                (bool)resources.GetObject(name + ".Buttons11"));
            // The integration time defaults are a 0.25 step within 0.1 to 10, later replaced by
            // the configured values.
            InitializeSpinEdit(resources, spinEdit, name, button, 0.25m, 10m, 0.1m);
        }

        /// <summary>
        /// Takes its limits in the order increment, maxValue, minValue, which differs from
        /// SetMinMaxIncrementConstraints.
        /// </summary>
        private static void InitializeSpinEdit(ComponentResourceManager resources, RepositoryItemSpinEdit spinEdit, string name, EditorButton button, decimal increment, decimal maxValue, decimal minValue)
        {
            spinEdit.Buttons.AddRange(new[] { button });
            spinEdit.DisplayFormat.FormatString = "0.00";
            spinEdit.DisplayFormat.FormatType = FormatType.Numeric;
            spinEdit.EditFormat.FormatString = "0.00";
            spinEdit.EditFormat.FormatType = FormatType.Numeric;
            spinEdit.Increment = increment;
            // The edit mask comes from resources, while both display formats are fixed at two
            // decimals, for example 1.5 shown as 1.50.
            spinEdit.Mask.EditMask = resources.GetString(name + ".Mask.EditMask");
            spinEdit.MaxValue = maxValue;
            spinEdit.MinValue = minValue;
            spinEdit.Name = name;
            // Validation also runs when Enter is pressed in the editor.
            spinEdit.ValidateOnEnterKey = true;
        }

        #endregion Designer

        #region Selectable channel

        /// <summary>
        /// Defines selectable channel.
        /// </summary>
        private class SelectableChannel : Channel
        {
            #region Fields

            /// <summary>
            /// Kept outside Channel, so the tick state does not reach Channel's own copied
            /// properties.
            /// </summary>
            private bool selected;

            #endregion Fields

            #region Ctor

            /// <summary>
            /// Selected starts false, and only the listed properties are copied from the source
            /// channel.
            /// </summary>
            public SelectableChannel(Channel channel)
            {
                // The constructor copies eight properties, including IsRunCalibrator and
                // WaveLength, which the grouping and the dye rules depend on.
                FilterPosition = channel.FilterPosition;
                IntegrationTime = channel.IntegrationTime;
                MaxIntegrationTime = channel.MaxIntegrationTime;
                MeltFactor = channel.MeltFactor;
                Name = channel.Name;
                QuantFactor = channel.QuantFactor;
                WaveLength = channel.WaveLength;
                IsRunCalibrator = channel.IsRunCalibrator;
            }

            #endregion Ctor

            #region Properties

            /// <summary>
            /// Gets or sets a value indicating whether this channel is selected as part of detection format.
            /// </summary>
            public bool Selected
            {
                get
                {
                    return selected;
                }
                // While the list has RaiseListChangedEvents off, this notice does not reach the
                // handler, which is how ManageDyeCoexistence and SetDetectionFormat make silent
                // changes.
                set
                {
                    selected = value;
                    // The event is raised on every set, even when the value does not change, so
                    // unticking an already unticked row still reaches
                    // PredefinedChannelsOnListChanged.
                    OnPropertyChanged(new PropertyChangedEventArgs("Selected"));
                }
            }

            #endregion Properties
        }

        #endregion Selectable channel
    }
}
