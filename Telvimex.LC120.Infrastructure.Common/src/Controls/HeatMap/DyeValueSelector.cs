/*
 * A DevExpress user control with two radio-button rows. The heat map type buttons are built by the
 * designer in typeFlowLayoutPanel, and the dye buttons are created at runtime by SetDyes in
 * dyePanel; because each row has its own parent, each row keeps one checked button independently.
 * The HeatMapType setter decides which type buttons show and checks one of them. The
 * checked-changed handlers turn button changes into selectedDye, SelectedDyeChanged and
 * SelectedHeatMapTypeChanged. Group is special: choosing it unchecks and remembers the dye and
 * disables the dye row, and leaving it restores that dye. CustomHeatMapDataProvider must be set
 * before HeatMapType includes Custom.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Telvimex.LC120.Core;

    /// <summary>
    /// User controls responsible for target filter selection.
    /// </summary>
    public class DyeValueSelector : XtraUserControl
    {
        #region Constants

        /// <summary>
        /// Left margin of the first dye button and the gap between neighbours; with auto-sized
        /// widths 40 and 55, three buttons land at x = 10, 60 and 125.
        /// </summary>
        private const int DyeRadioButtonSpacing = 10;
        #endregion
		
    #region Fields

    /// <summary>
    /// The last dye control which was selected.
    /// </summary>
    private RadioButton lastlySelectedDyeControl;

    /// <summary>
    /// Heat map data porvider for Custom Heat map type
    /// </summary>
    private IHeatMapDataProvider customHeatMapDataProvider;

    /// <summary>
    /// Holds the value of the heat map type.
    /// </summary>
    private HeatMapType heatMapType = HeatMapType.Cq | HeatMapType.Call |
        HeatMapType.Concentration | HeatMapType.Epf;

    /// <summary>
    /// Holds the value of the selected dye.
    /// </summary>
    private string selectedDye = string.Empty;

    #endregion

    #region Events
        /// <summary>
        /// Occurs when the selected dye is changed.
        /// </summary>
        public event EventHandler SelectedDyeChanged;

        /// <summary>
        /// Occurs when the value of <see cref="SelectedHeatMapType"/> is changed.
        /// </summary>
        public event EventHandler SelectedHeatMapTypeChanged;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="DyeValueSelector"/> class.
    /// </summary>
    public DyeValueSelector()
        {
            // The designer checks rbCall before subscribing its handler, so construction raises no
            // event; the type buttons' visibility changes only when the HeatMapType setter runs,
            // not from the heatMapType field's initial flags.
            this.InitializeComponent();
        }

    /// <summary>
    /// Sets the dyes.
    /// </summary>
    /// <param name="dyes">The dyes.</param>
    /// <param name="orderDefinition">A list of strings representing dyes, mainly organized in the same way in which the combo boxes will be sorted.</param>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Object passed as a parameter.")]
    public void SetDyes(IEnumerable<string> dyes, IEnumerable<string> orderDefinition)
    {
        // The argument is checked before anything is cleared, so a null order leaves the current
        // dye buttons and selection untouched.
        if (orderDefinition == null)
        {
            throw new ArgumentNullException("orderDefinition");
        }

        // The old buttons go away with Clear, so the remembered button is reset too; selectedDye
        // is not reset, so with null or empty dyes SelectedDye still returns the previous dye.
        this.dyePanel.Controls.Clear();
        this.lastlySelectedDyeControl = null;

        if (dyes != null)
        {
            // OrderBy is stable, so dyes the comparer ranks equal keep their input order; the
            // query runs lazily when the loop enumerates it.
            var comparer = new PredefinedStringComparer(orderDefinition.ToList());

            var dyesSorted = dyes.OrderBy(c => c, comparer);

            int pointer = DyeRadioButtonSpacing;
            RadioButton rb;
            foreach (var dye in dyesSorted)
            {
                rb = new RadioButton();
                rb.Text = dye;
                rb.AutoEllipsis = true;
                rb.AutoSize = true;
                // Every dye button sits on the same row at y = 6; only x advances.
                rb.Location = new Point(pointer, 6);
                // The handler is attached before the first button is checked below, so that check
                // already sets selectedDye and raises SelectedDyeChanged.
                rb.CheckedChanged += Radio_CheckedChanged;

                this.dyePanel.Controls.Add(rb);

                // Width is read after AutoSize and Add, so the next button starts one spacing past
                // this button's text-sized width.
                pointer += rb.Width + DyeRadioButtonSpacing;
            }

            // Controls keep insertion order, so index 0 is the first dye in sorted order; with no
            // dyes nothing is checked and no event fires. If Group is checked at this point,
            // Radio_CheckedChanged unchecks the dye again and remembers it.
            if (this.dyePanel.Controls.Count > 0)
            {
                RadioButton radioButton = this.dyePanel.Controls[0] as RadioButton;
                if (radioButton != null)
                {
                    radioButton.Checked = true;
                }
            }
        }
    }

    /// <summary>
    /// Handles the CheckedChanged event of the HeatMapType control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An <see cref="EventArgs"/> instance containing event data.</param>
    private void HeatMapType_CheckedChanged(object sender, EventArgs e)
    {
        // Every type button shares this handler; CheckedChanged also fires for the button losing
        // its check, and only the newly checked one passes this test, so one switch raises one
        // SelectedHeatMapTypeChanged.
        RadioButton radioButton = sender as RadioButton;
        if (radioButton != null && radioButton.Checked)
        {
            if (radioButton == rbGroup)
            {
                // All dye buttons share dyePanel, so at most one is checked and SingleOrDefault
                // finds a single match or none; with none checked, the remembered button becomes
                // null.
                this.lastlySelectedDyeControl = this.dyePanel.Controls.OfType<RadioButton>().SingleOrDefault(x => x.Checked);
                if (this.lastlySelectedDyeControl != null)
                {
                    // Unchecking re-enters Radio_CheckedChanged with Checked false, which does
                    // nothing, so selectedDye keeps the dye and SelectedDye still reports it while
                    // Group is active.
                    this.lastlySelectedDyeControl.Checked = false;
                }

                // Disabling stops clicks only; the SelectedDye setter can still check a dye, which
                // Radio_CheckedChanged handles.
                this.dyePanel.Enabled = false;
            }
            else
            {
                this.dyePanel.Enabled = true;
                if (this.lastlySelectedDyeControl != null)
                {
                    // Checking the remembered button again raises SelectedDyeChanged, unless it is
                    // already checked, in which case CheckedChanged does not fire.
                    this.lastlySelectedDyeControl.Checked = true;
                }
                else
                {
                    // Without a remembered dye, the first dye is checked only if no dye is
                    // checked; with an empty panel nothing happens.
                    if (!this.dyePanel.Controls.OfType<RadioButton>().Any(x => x.Checked))
                    {
                        RadioButton firstDye = this.dyePanel.Controls.OfType<RadioButton>().FirstOrDefault();
                        if (firstDye != null)
                        {
                            firstDye.Checked = true;
                        }
                    }
                }
            }

            // Raised after the dye row has been adjusted, so any SelectedDyeChanged from a
            // restored dye comes first and subscribers see the final SelectedDye and
            // SelectedHeatMapType.
            if (this.SelectedHeatMapTypeChanged != null)
            {
                this.SelectedHeatMapTypeChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Handles CheckedChanged event of dye's radio button.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="System.EventArgs"/> instance containing event data.</param>
    private void Radio_CheckedChanged(object sender, EventArgs e)
    {
        RadioButton c = sender as RadioButton;
        if (c != null && c.Checked)
        {
            // The button text is the dye name passed to SetDyes, so SelectedDye returns exactly
            // that string.
            this.selectedDye = c.Text;
            if (this.SelectedDyeChanged != null)
            {
                this.SelectedDyeChanged(this, EventArgs.Empty);
            }

            // While Group is checked, a dye can still be chosen through SelectedDye. selectedDye
            // and SelectedDyeChanged are updated first, and the button is then unchecked again so
            // the panel keeps showing no dye; it is the dye restored when Group is left.
            if (rbGroup.Checked)
            {
                this.lastlySelectedDyeControl = c;
                // This re-enters the handler with Checked false, so no second SelectedDyeChanged
                // is raised.
                c.Checked = false;
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the dyes selector should be visible in the UI.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowDyeFilterPanel
    {
        get
        {
            // Visible reads false whenever the panel's parents aren't shown, even after it was set
            // to true.
            return this.dyePanel.Visible;
        }

        set
        {
            this.dyePanel.Visible = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the heatmap types selector should be visible in the UI.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowTypeFilterPanel
    {
        get
        {
            return this.typeFlowLayoutPanel.Visible;
        }

        set
        {
            this.typeFlowLayoutPanel.Visible = value;
        }
    }

    /// <summary>
    /// Gets or sets the value of the <see cref="CustomHeatMapDataProvider"/>.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IHeatMapDataProvider CustomHeatMapDataProvider
    {
        get
        {
            // Read only by the HeatMapType setter, so a provider assigned later changes the Custom
            // button's text only when HeatMapType is set again.
            return customHeatMapDataProvider;
        }

        set 
        {
            customHeatMapDataProvider = value;
        }
    }

    /// <summary>
    /// Gets or sets the available heat map type value. heatMapType cotains value of available heatmap types seprated by "|" symbol. 
    /// </summary>
    public HeatMapType HeatMapType
    {
        get
        {
            return this.heatMapType;
        }

        set
        {
            // Stored before any check, so if the setter throws below, the getter still returns the
            // new flags.
            this.heatMapType = value;
            // Sum of the visible buttons' widths plus a gap after each (12, 15 or 25 depending on
            // the button); with only Cq at width 40 and Call at width 50 visible, 40 + 12 + 50 +
            // 12 = 114 becomes the panel width.
            int startPostion = 0;
            if (this.heatMapType.HasFlag(HeatMapType.Cq))
            {
                this.rbCq.Visible = true;
                startPostion = startPostion + this.rbCq.Width + 12;
            }
            else
            {
                this.rbCq.Visible = false;
            }

            if (this.heatMapType.HasFlag(HeatMapType.Concentration))
            {
                this.rbConcentration.Visible = true;
                startPostion = startPostion + this.rbConcentration.Width + 12;
            }
            else
            {
                this.rbConcentration.Visible = false;
            }

            if (this.heatMapType.HasFlag(HeatMapType.Call))
            {
                this.rbCall.Visible = true;
                startPostion = startPostion + this.rbCall.Width + 12;
            }
            else
            {
                this.rbCall.Visible = false;
            }

            if (this.heatMapType.HasFlag(HeatMapType.Epf))
            {
                this.rbEPF.Visible = true;
                startPostion = startPostion + this.rbEPF.Width + 12;
            }
            else
            {
                this.rbEPF.Visible = false;
            }

            if (this.heatMapType.HasFlag(HeatMapType.Group))
            {
                this.rbGroup.Visible = true;
                startPostion = startPostion + this.rbGroup.Width + 12;
            }
            else
            {
                this.rbGroup.Visible = false;
            }

            if (this.heatMapType.HasFlag(HeatMapType.TmCount))
            {
                this.rbTmCount.Visible = true;
                startPostion = startPostion + this.rbTmCount.Width + 15;
            }
            else
            {
                this.rbTmCount.Visible = false;
            }

            if (this.heatMapType.HasFlag(HeatMapType.Failure))
            {
                this.rbFailure.Visible = true;
                startPostion = startPostion + this.rbFailure.Width + 15;
            }
            else
            {
                this.rbFailure.Visible = false;
            }

            if (this.heatMapType.HasFlag(HeatMapType.CombinedCall))
            {
                this.rbCombinedCall.Visible = true;
                startPostion = startPostion + this.rbCombinedCall.Width + 25;
            }
            else
            {
                this.rbCombinedCall.Visible = false;
            }

            if (this.heatMapType.HasFlag(HeatMapType.Custom))
            {
                // Custom needs the provider for its caption, so CustomHeatMapDataProvider has to
                // be assigned before HeatMapType includes Custom.
                if (customHeatMapDataProvider == null)
                {
                    throw new InvalidOperationException("For custom heat map type, CustomHeatMapDataProvider has to be specified.");
                }
                
                this.customRadioButton.Text = customHeatMapDataProvider.Name;                
                this.customRadioButton.Visible = true;
                startPostion = startPostion + this.customRadioButton.Width + 25;
            }
            else
            {
                this.customRadioButton.Visible = false;
            }

            // Visible here also reflects the parents, so the buttons count as visible only while
            // the panel and its parents are shown; otherwise none match and the setter throws
            // below. The query is lazy and runs again for Count and Last.
            var visibleControls = this.typeFlowLayoutPanel.Controls.OfType<RadioButton>().Where(r => r.Visible);

            if (visibleControls.Count() > 0)
            {
                // Controls order is the designer's Add order (Custom, Failure, Epf, Concentration,
                // Cq, Call, Group, TmCount, CombinedCall), so with Cq|Call|Concentration|Epf the
                // Call button is checked. Checking it raises SelectedHeatMapTypeChanged through
                // the shared handler unless that button was already checked.
                visibleControls.Last().Checked = true;
            }
            else
            {
                throw new InvalidOperationException("Invalid heat map type.");
            }

            this.typeFlowLayoutPanel.Width = startPostion;
        }
    }

    /// <summary>
    /// Gets or sets value of the selected dye.
    /// </summary>
    public string SelectedDye
    {
        get { return this.selectedDye; }
        set
        {
            // Null or empty is ignored, as is a name with no button; matching is ordinal and
            // case-sensitive. Each match is checked, so with duplicate dye names the last one ends
            // up checked, and the check raises SelectedDyeChanged through Radio_CheckedChanged.
            if (!string.IsNullOrEmpty(value))
            {
                foreach (object control in this.dyePanel.Controls)
                {
                    RadioButton radioButton = control as RadioButton;
                    if (radioButton != null && radioButton.Text.Equals(value, StringComparison.Ordinal))
                    {
                        radioButton.Checked = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets value of selected heat map type value.
    /// </summary>
    public HeatMapType SelectedHeatMapType
    {
        get
        {
            // Only one type button can be checked at a time, so the order of tests doesn't matter;
            // with none checked the result falls back to Cq.
            HeatMapType selectedType = HeatMapType.Cq;
            if (this.rbCq.Checked)
            {
                selectedType = HeatMapType.Cq;
            }
            else
            {
                if (this.rbCall.Checked)
                {
                    selectedType = HeatMapType.Call;
                }
                else
                {
                    if (this.rbConcentration.Checked)
                    {
                        selectedType = HeatMapType.Concentration;
                    }
                    else
                    {
                        if (this.rbEPF.Checked)
                        {
                            selectedType = HeatMapType.Epf;
                        }
                        else
                        {
                            if (this.rbGroup.Checked)
                            {
                                selectedType = HeatMapType.Group;
                            }
                            else
                            {
                                if (this.rbTmCount.Checked)
                                {
                                    selectedType = HeatMapType.TmCount;
                                }
                                else
                                {
                                    if (this.rbFailure.Checked)
                                    {
                                        selectedType = HeatMapType.Failure;
                                    }
                                    else
                                    {
                                        if (this.rbCombinedCall.Checked)
                                        {
                                            selectedType = HeatMapType.CombinedCall;
                                        }
                                        else
                                        {
                                            if (customRadioButton.Checked)
                                            {
                                                selectedType = HeatMapType.Custom;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return selectedType;
        }
        set
        {
            // checked only those radio buttons are allowed for check which are available in the heatmap selection panel.
            switch (value.Kind())
            {
                // A type not offered in HeatMapType is ignored silently, and the current selection is
                // kept (the offer, not the button's Visible, which is false while the view is hidden).
                // Values that combine several flags match no case and are ignored as well.
                case HeatMapType.Cq:
                    // Checking a button raises SelectedHeatMapTypeChanged through
                    // HeatMapType_CheckedChanged, with the Group handling applied, unless the
                    // button is already checked.
                    if (this.heatMapType.HasFlag(HeatMapType.Cq))
                    {
                        this.rbCq.Checked = true;
                    }

                    break;
                case HeatMapType.Call:
                    if (this.heatMapType.HasFlag(HeatMapType.Call))
                    {
                        this.rbCall.Checked = true;
                    }

                    break;
                case HeatMapType.Concentration:
                    if (this.heatMapType.HasFlag(HeatMapType.Concentration))
                    {
                        this.rbConcentration.Checked = true;
                    }

                    break;
                case HeatMapType.Epf:
                    if (this.heatMapType.HasFlag(HeatMapType.Epf))
                    {
                        this.rbEPF.Checked = true;
                    }

                    break;
                case HeatMapType.Group:
                    if (this.heatMapType.HasFlag(HeatMapType.Group))
                    {
                        this.rbGroup.Checked = true;
                    }

                    break;
                case HeatMapType.TmCount:
                    if (this.heatMapType.HasFlag(HeatMapType.TmCount))
                    {
                        this.rbTmCount.Checked = true;
                    }

                    break;
                case HeatMapType.Failure:
                    if (this.heatMapType.HasFlag(HeatMapType.Failure))
                    {
                        this.rbFailure.Checked = true;
                    }

                    break;
                case HeatMapType.CombinedCall:
                    if (this.heatMapType.HasFlag(HeatMapType.CombinedCall))
                    {
                        this.rbCombinedCall.Checked = true;
                    }

                    break;
                case HeatMapType.Custom:
                    if(this.heatMapType.HasFlag(HeatMapType.Custom))
                    {
                        this.customRadioButton.Checked = true;
                    }

                    break;
            }
        }
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
        // InitializeComponent never assigns components, so it is null here; base.Dispose disposes
        // the child controls, including the dye buttons created by SetDyes.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// dyePanel holds only the dye buttons from SetDyes, which is why SetDyes can clear it and
    /// index 0 is always a dye; the type buttons live in typeFlowLayoutPanel.
    /// </summary>
    private DevExpress.XtraEditors.XtraScrollableControl dyePanel;
    private System.Windows.Forms.FlowLayoutPanel typeFlowLayoutPanel;
    private System.Windows.Forms.RadioButton rbCq;
    private System.Windows.Forms.RadioButton rbEPF;
    private System.Windows.Forms.RadioButton rbConcentration;
    private System.Windows.Forms.RadioButton rbCall;
    private System.Windows.Forms.RadioButton rbGroup;
    private System.Windows.Forms.RadioButton rbTmCount;
    private System.Windows.Forms.RadioButton rbFailure;
    private System.Windows.Forms.RadioButton rbCombinedCall;
    private System.Windows.Forms.RadioButton customRadioButton;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DyeValueSelector));
        this.dyePanel = new DevExpress.XtraEditors.XtraScrollableControl();
        this.typeFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.customRadioButton = new System.Windows.Forms.RadioButton();
        this.rbEPF = new System.Windows.Forms.RadioButton();
        this.rbConcentration = new System.Windows.Forms.RadioButton();
        this.rbCq = new System.Windows.Forms.RadioButton();
        this.rbCall = new System.Windows.Forms.RadioButton();
        this.rbGroup = new System.Windows.Forms.RadioButton();
        this.rbTmCount = new System.Windows.Forms.RadioButton();
        this.rbFailure = new System.Windows.Forms.RadioButton();
        this.rbCombinedCall = new System.Windows.Forms.RadioButton();
        this.typeFlowLayoutPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // dyePanel
        // 
        resources.ApplyResources(this.dyePanel, "dyePanel");
        this.dyePanel.MinimumSize = new System.Drawing.Size(40, 40);
        this.dyePanel.Name = "dyePanel";
        // 
        // typeFlowLayoutPanel
        // 
        resources.ApplyResources(this.typeFlowLayoutPanel, "typeFlowLayoutPanel");
        this.typeFlowLayoutPanel.Controls.Add(this.customRadioButton);
        this.typeFlowLayoutPanel.Controls.Add(this.rbFailure);
        this.typeFlowLayoutPanel.Controls.Add(this.rbEPF);
        this.typeFlowLayoutPanel.Controls.Add(this.rbConcentration);
        this.typeFlowLayoutPanel.Controls.Add(this.rbCq);
        this.typeFlowLayoutPanel.Controls.Add(this.rbCall);
        this.typeFlowLayoutPanel.Controls.Add(this.rbGroup);
        this.typeFlowLayoutPanel.Controls.Add(this.rbTmCount);
        this.typeFlowLayoutPanel.Controls.Add(this.rbCombinedCall);
        this.typeFlowLayoutPanel.Name = "typeFlowLayoutPanel";
        // 
        // customRadioButton
        // 
        resources.ApplyResources(this.customRadioButton, "customRadioButton");
        this.customRadioButton.Name = "customRadioButton";
        this.customRadioButton.UseVisualStyleBackColor = true;
        this.customRadioButton.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // rbEPF
        // 
        resources.ApplyResources(this.rbEPF, "rbEPF");
        this.rbEPF.Name = "rbEPF";
        this.rbEPF.UseVisualStyleBackColor = true;
        this.rbEPF.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // rbConcentration
        // 
        resources.ApplyResources(this.rbConcentration, "rbConcentration");
        this.rbConcentration.Name = "rbConcentration";
        this.rbConcentration.UseVisualStyleBackColor = true;
        this.rbConcentration.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // rbCq
        // 
        resources.ApplyResources(this.rbCq, "rbCq");
        this.rbCq.Name = "rbCq";
        this.rbCq.UseVisualStyleBackColor = true;
        this.rbCq.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // rbCall
        // 
        resources.ApplyResources(this.rbCall, "rbCall");
        this.rbCall.Checked = true;
        this.rbCall.Name = "rbCall";
        this.rbCall.TabStop = true;
        this.rbCall.UseVisualStyleBackColor = true;
        this.rbCall.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // rbGroup
        // 
        resources.ApplyResources(this.rbGroup, "rbGroup");
        this.rbGroup.Name = "rbGroup";
        this.rbGroup.UseVisualStyleBackColor = true;
        this.rbGroup.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // rbTmCount
        // 
        resources.ApplyResources(this.rbTmCount, "rbTmCount");
        this.rbTmCount.Name = "rbTmCount";
        this.rbTmCount.UseVisualStyleBackColor = true;
        this.rbTmCount.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // rbFailure
        // 
        resources.ApplyResources(this.rbFailure, "rbFailure");
        this.rbFailure.Name = "rbFailure";
        this.rbFailure.UseVisualStyleBackColor = true;
        this.rbFailure.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // rbCombinedCall
        // 
        resources.ApplyResources(this.rbCombinedCall, "rbCombinedCall");
        this.rbCombinedCall.Name = "rbCombinedCall";
        this.rbCombinedCall.UseVisualStyleBackColor = true;
        this.rbCombinedCall.CheckedChanged += new System.EventHandler(this.HeatMapType_CheckedChanged);
        // 
        // DyeValueSelector
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.dyePanel);
        this.Controls.Add(this.typeFlowLayoutPanel);
        this.Name = "DyeValueSelector";
        this.typeFlowLayoutPanel.ResumeLayout(false);
        this.typeFlowLayoutPanel.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion
}
}
