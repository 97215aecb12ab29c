/*
 * Defines a modal dialog that shows a gene name and its efficiency and lets the user either type a
 * value or keep the one taken from a standard curve. The constructor fixes the mode from
 * isEfficiencyUserDefined and disables the other radio item, so the user cannot switch modes. In
 * manual mode a validation rule accepts an empty or non-negative entry, and each edit re-runs
 * validation to enable or disable OK. Clicking OK in manual mode stores the typed value, or NaN
 * when the box is empty, in the efficiency field that the Efficiency property returns; in curve
 * mode the value passed in is returned unchanged.
 */
namespace Telvimex.LC120.Infrastructure.Common.Dialogs
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Forms;
    using System.ComponentModel;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using Telvimex.DMCore.CUI;

    /// <summary>
    /// Model dialog to edit efficiency value.
    /// </summary>
    public class EfficiencyEditor : XtraForm
    {
        /// <summary>
        /// Target efficiency value of a gene.
        /// </summary>
        private double efficiency;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private CUIStyleProvider cuiStyleProvider;
        private LabelControl lblGeneNameTitle;
        private LabelControl lblGeneName;
        /// <summary>
        /// Item index 0 is manual entry and index 1 is standard curve; the constructor and
        /// BtnOk_Click both rely on this order.
        /// </summary>
        private RadioGroup rdGrpEfficiencyMode;
        private TextEdit textEditEfficiencyValue;
        private SimpleButton btnCancel;
        private SimpleButton btnOk;
        /// <summary>
        /// Created inside the components container, so Dispose releases it together with the
        /// container.
        /// </summary>
        private DXValidationProvider dxValidationProvider;
        private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;

        /// <summary>
        /// Initializes a new instance of the <see cref="EfficiencyEditor"/> class.
        /// </summary>
        /// <param name="geneName">Name of the gene.</param>
        /// <param name="efficiency">Efficiency value of gene.</param>
        /// <param name="isEfficiencyUserDefined">Whether the efficiency is user defined.</param>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "DevExpress.XtraEditors.Controls.RadioGroupItem.set_Description(System.String)", Justification = "Not necessary to obtain a white space char from resources.")]
        public EfficiencyEditor(string geneName, double efficiency, Boolean isEfficiencyUserDefined)
        {
            this.InitializeComponent();

            // Places the error icon at the right edge of the efficiency box when the validation
            // rule fails.
            this.dxValidationProvider.SetIconAlignment(this.textEditEfficiencyValue, ErrorIconAlignment.MiddleRight);

            this.efficiency = efficiency;
           this.lblGeneName.Text = geneName;

            if (isEfficiencyUserDefined)
            {
                // select 'enter manaully' mode.
                this.rdGrpEfficiencyMode.SelectedIndex = 0;
                // Enabling only item 0 locks the dialog in manual mode, which makes BtnOk_Click
                // always read the text box.
                this.rdGrpEfficiencyMode.Properties.Items[0].Enabled = true;
                this.textEditEfficiencyValue.Enabled = true;
                this.rdGrpEfficiencyMode.Properties.Items[1].Enabled = false;
                // NaN marks a missing efficiency; a null EditValue shows the resource NullText,
                // and the validation rule accepts it.
                if (!double.IsNaN(this.efficiency))
                {
                    this.textEditEfficiencyValue.EditValue = this.efficiency;
                }
                else
                {
                    this.textEditEfficiencyValue.EditValue = null;
                }

                this.dxValidationProvider.SetValidationRule(this.textEditEfficiencyValue, new EfficiencyValidationRule());

                // The one-element array holds a single null, so the format placeholder is filled
                // with an empty string and no curve value appears in manual mode.
                this.rdGrpEfficiencyMode.Properties.Items[1].Description = String.Format(CultureInfo.CurrentCulture, Properties.Settings.Default.EfficiencyFromStandardCurveDescription, new object[1]);

                // Moves focus to the box so the user can type straight away.
                this.textEditEfficiencyValue.Focus();
            }
            else
            {
                // select 'use a standard curve' mode.
                this.rdGrpEfficiencyMode.SelectedIndex = 1;
                this.rdGrpEfficiencyMode.Properties.Items[0].Enabled = false;
                this.textEditEfficiencyValue.Enabled = false;
                // The curve item is enabled only when an efficiency exists; with NaN both items
                // end up disabled.
                this.rdGrpEfficiencyMode.Properties.Items[1].Enabled = !double.IsNaN(efficiency);

                this.textEditEfficiencyValue.EditValue = null;

                // With no rule registered, the disabled text box never blocks the OK button.
                this.dxValidationProvider.SetValidationRule(this.textEditEfficiencyValue, null);

                // The value passed in is inserted into the settings format string using the
                // current culture.
                this.rdGrpEfficiencyMode.Properties.Items[1].Description = String.Format(
                    CultureInfo.CurrentCulture,
                    Properties.Settings.Default.EfficiencyFromStandardCurveDescription,
                    this.efficiency);
            }
        }

        /// <summary>
        /// Gets efficiency of the gene.
        /// </summary>
        public double Efficiency
        {
            get
            {
                // Holds the constructor value until OK is clicked in manual mode; NaN means no
                // efficiency.
                return this.efficiency;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Confirms the Efficiency change and closes this cdialog.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The EventArgs that contains the event data.</param>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // In curve mode the field is left unchanged. The button's DialogResult closes the form
            // after this handler runs.
            if (this.rdGrpEfficiencyMode.SelectedIndex == 0)
            {
                if (this.textEditEfficiencyValue.EditValue == null)
                {
                    this.efficiency = Double.NaN;
                }
                else
                {
                    // The value is converted using the current culture, so under a comma-decimal
                    // culture the string "1,85" becomes 1.85.
                    this.efficiency = Convert.ToDouble(this.textEditEfficiencyValue.EditValue, CultureInfo.CurrentCulture);
                }
            }
        }

        /// <summary>
        /// Events handler fired when the user is editing efficiency value.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Arguments.</param>
        private void TextEditEfficiencyValue_EditValueChanged(object sender, EventArgs e)
        {
            // Validate runs every rule registered with the provider; in manual mode an entry such
            // as -0.5 fails, and OK stays disabled until the entry is fixed.
            this.btnOk.Enabled = this.dxValidationProvider.Validate();
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EfficiencyEditor));
            CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme4 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme5 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme6 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme7 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme8 = new CUIColorScheme();
            this.cuiStyleProvider = new CUIStyleProvider();
            this.lblGeneNameTitle = new LabelControl();
            this.lblGeneName = new LabelControl();
            this.rdGrpEfficiencyMode = new RadioGroup();
            this.textEditEfficiencyValue = new TextEdit();
            this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
            this.btnCancel = new SimpleButton();
            this.btnOk = new SimpleButton();
            this.dxValidationProvider = new DXValidationProvider(this.components);
            ((ISupportInitialize)this.rdGrpEfficiencyMode.Properties).BeginInit();
            ((ISupportInitialize)this.textEditEfficiencyValue.Properties).BeginInit();
            this.buttonPanel.SuspendLayout();
            ((ISupportInitialize)this.dxValidationProvider).BeginInit();
            this.SuspendLayout();

            // lblGeneNameTitle
            this.lblGeneNameTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            this.lblGeneNameTitle.Appearance.Options.UseFont = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.lblGeneNameTitle, cuiColorScheme1);
            resources.ApplyResources(this.lblGeneNameTitle, "lblGeneNameTitle");
            this.lblGeneNameTitle.Name = "lblGeneNameTitle";

            // lblGeneName
            this.lblGeneName.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.lblGeneName.Appearance.Options.UseFont = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.lblGeneName, cuiColorScheme2);
            resources.ApplyResources(this.lblGeneName, "lblGeneName");
            this.lblGeneName.Name = "lblGeneName";

            // rdGrpEfficiencyMode
            this.cuiStyleProvider.SetCUIColorScheme(this.rdGrpEfficiencyMode, cuiColorScheme3);
            resources.ApplyResources(this.rdGrpEfficiencyMode, "rdGrpEfficiencyMode");
            this.rdGrpEfficiencyMode.Name = "rdGrpEfficiencyMode";
            this.rdGrpEfficiencyMode.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.rdGrpEfficiencyMode.Properties.Appearance.Options.UseBackColor = true;
            this.rdGrpEfficiencyMode.Properties.BorderStyle = BorderStyles.NoBorder;
            this.rdGrpEfficiencyMode.Properties.Items.AddRange(new RadioGroupItem[]
            {
                new RadioGroupItem(resources.GetObject("rdGrpEfficiencyMode.Properties.Items"), resources.GetString("rdGrpEfficiencyMode.Properties.Items1")),
                new RadioGroupItem(resources.GetObject("rdGrpEfficiencyMode.Properties.Items2"), resources.GetString("rdGrpEfficiencyMode.Properties.Items3"))
            });

            // textEditEfficiencyValue
            this.cuiStyleProvider.SetCUIColorScheme(this.textEditEfficiencyValue, cuiColorScheme4);
            resources.ApplyResources(this.textEditEfficiencyValue, "textEditEfficiencyValue");
            this.textEditEfficiencyValue.Name = "textEditEfficiencyValue";
            this.textEditEfficiencyValue.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.textEditEfficiencyValue.Properties.Mask.EditMask = resources.GetString("textEditEfficiencyValue.Properties.Mask.EditMask");
            this.textEditEfficiencyValue.Properties.Mask.MaskType = (DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("textEditEfficiencyValue.Properties.Mask.MaskType");
            this.textEditEfficiencyValue.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("textEditEfficiencyValue.Properties.Mask.UseMaskAsDisplayFormat");
            this.textEditEfficiencyValue.Properties.NullText = resources.GetString("textEditEfficiencyValue.Properties.NullText");
            this.textEditEfficiencyValue.EditValueChanged += new EventHandler(this.TextEditEfficiencyValue_EditValueChanged);

            // buttonPanel
            this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.buttonPanel.Controls.Add(this.btnCancel);
            this.buttonPanel.Controls.Add(this.btnOk);
            this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cuiColorScheme5);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
            this.buttonPanel.HeaderPanelHeight = 0;
            this.buttonPanel.Name = "buttonPanel";

            // btnCancel
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme6);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.LookAndFeel.SkinName = "CUI 30";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";

            // btnOk
            resources.ApplyResources(this.btnOk, "btnOk");
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme7);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.LookAndFeel.SkinName = "CUI 30";
            this.btnOk.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new EventHandler(this.BtnOk_Click);

            // EfficiencyEditor
            this.AcceptButton = this.btnOk;
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.textEditEfficiencyValue);
            this.Controls.Add(this.lblGeneName);
            this.Controls.Add(this.lblGeneNameTitle);
            this.Controls.Add(this.rdGrpEfficiencyMode);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme8);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EfficiencyEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            ((ISupportInitialize)this.rdGrpEfficiencyMode.Properties).EndInit();
            ((ISupportInitialize)this.textEditEfficiencyValue.Properties).EndInit();
            this.buttonPanel.ResumeLayout(false);
            ((ISupportInitialize)this.dxValidationProvider).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region inner class

        /// <summary>
        /// Validation rule class for efficiency textEditor.
        /// </summary>
        public class EfficiencyValidationRule : ValidationRule
        {
            /// <summary>
            /// Initializes a new instance of the EfficiencyValidationRule class.
            /// </summary>
            public EfficiencyValidationRule()
            {
                // The provider shows this resource text next to the editor when Validate returns
                // false.
                this.ErrorText = Telvimex.LC120.Infrastructure.Common.Properties.Resources.EfficiencyValidationErrorMessage;
            }

            /// <summary>
            /// Validate the efficiency value entered.
            /// </summary>
            /// <param name="control">The control executed this validation.</param>
            /// <param name="value">The data should be validated. Can be null or empty.</param>
            /// <returns>true if the value is valid, false otherwise.</returns>
            public override bool Validate(Control control, object value)
            {
                bool isValid = false;
                // The editor's current EditValue is read instead of the value argument, which
                // requires that the rule be attached to a BaseEdit.
                object editValue = ((BaseEdit)control).EditValue;

                if (editValue == null)
                {
                    // An empty entry is valid, and BtnOk_Click turns it into NaN.
                    isValid = true;
                }
                else
                {
                    double numericValue = Convert.ToDouble(editValue, CultureInfo.CurrentCulture);
                    // Zero is accepted; for example 0 passes, while -0.01 is rejected.
                    if (numericValue >= 0)
                    {
                        isValid = true;
                    }
                }

                return isValid;
            }
        }
        #endregion
    }
}
