/*
 * Edits a plate display configuration: which sample fields are shown, whether color coding is
 * used, per-reaction visibility in the grid, and one color per sample type. The caller passes the
 * configuration to SetupConfiguration and may pass sample types to SetSupportedSampleTypes. All
 * editing happens on a clone that a BindingSource links to the check boxes, while the grid shows
 * the clone's ReactionsConfiguration. When the dialog is shown, the clone is rebuilt from the
 * original and the colors are read again. OK copies the clone back into the original and writes
 * the editor colors into the sample types, while Cancel leaves the original untouched.
 */
namespace Telvimex.LC120.SampleEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using Configuration;
    using Infrastructure.Common.Controls;
    using Model;

    /// <summary>
    /// The plate configuration dialog.
    /// </summary>
    public partial class PlateConfigurationDialog : XtraForm
    {
        /// <summary>
        /// Created by SetupConfiguration, so it stays null until that call; the Disposed handler
        /// checks for this before disposing it.
        /// </summary>
        private BindingSource bindingSource;

        /// <summary>
        /// Working copy that all bindings and color changes write to; it is replaced by a fresh
        /// clone on Shown and on Cancel.
        /// </summary>
        private ISampleInPlateConfig editedPlateConfiguration;

        /// <summary>
        /// Caller's object; it changes only when OK calls CopyFrom.
        /// </summary>
        private ISampleInPlateConfig plateConfiguration;

        private IEnumerable<ISampleType> supportedSampleTypes;

        /// <summary>
        /// Together with the width limit, this caps each sample type label so that long names are
        /// cut off with an ellipsis; the full name stays in the tooltip.
        /// </summary>
        private const int MaxSampleTypeLabelHeight = 13;

        private const int MaxSampleTypeLabelWidth = 120;
       
        /// <summary>
        /// Initializes a new instance of the <see cref="PlateConfigurationDialog"/> class. 
        /// </summary>
        public PlateConfigurationDialog()
        {
            InitializeComponent();
            Shown += PlateConfigurationDialog_Shown;
            Disposed += PlateConfigurationDialog_Disposed;
        }

        /// <summary>
        /// Unhooks the grid from the configuration's reaction list before disposing it.
        /// </summary>
        private void PlateConfigurationDialog_Disposed(object sender, EventArgs e)
        {
            configurationGrid.DataSource = null;
            configurationGrid.Dispose();
            if (bindingSource != null)
            {
                bindingSource.Dispose();
            }
        }

        /// <summary>
        /// Gets Configuration.
        /// </summary>
        public ISampleInPlateConfig Configuration
        {
            // Returns the caller's own instance, not the clone, so after OK it holds the accepted
            // values and after Cancel it is unchanged.
            get { return plateConfiguration; }
        }

        /// <summary>
        /// Initializes the editors for displaying and changing the colors of the specified sample types.
        /// </summary>
        /// <param name="sampleTypes">The sample types to be displayed for color management.</param>
        public void SetSupportedSampleTypes(IEnumerable<ISampleType> sampleTypes)
        {
            // Called before SetupConfiguration, the colors are read while no clone exists, so
            // ColorEdit_EditValueChanged stores nothing; the Shown handler reads them again into
            // the clone.
            supportedSampleTypes = sampleTypes;
            CreateSampleTypesColorEditors();
            ReadSampleTypesColor();
        }

        /// <summary>
        /// Sets up the dialog to work with the specified configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        [SuppressMessage(
            "Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Can not dispose Binding."
            )]
        public void SetupConfiguration(ISampleInPlateConfig config)
        {
            if (config == null)
            {
                throw new ArgumentNullException("config", @"Argument can not be null.");
            }

            plateConfiguration = config;
            // Bindings write straight into their data source, so binding to a clone keeps the
            // caller's object unchanged until OK.
            editedPlateConfiguration = (ISampleInPlateConfig)plateConfiguration.Clone();
            bindingSource = new BindingSource { DataSource = (ISampleInPlateConfig)editedPlateConfiguration };
            // Each control's existing bindings are cleared first so that a repeated call does not
            // add a second binding to the same property.
            chkSampleName.DataBindings.Clear();
            chkSampleName.DataBindings.Add(new Binding("Checked", bindingSource, "IsSampleNameVisible"));
            chkSampleType.DataBindings.Clear();
            chkSampleType.DataBindings.Add(new Binding("Checked", bindingSource, "IsSampleTypeVisible"));
            chkCondition.DataBindings.Clear();
            chkCondition.DataBindings.Add(new Binding("Checked", bindingSource, "IsSampleConditionVisible"));
            chkReplicateGroup.DataBindings.Clear();
            chkReplicateGroup.DataBindings.Add(new Binding("Checked", bindingSource, "IsSampleReplicateVisible"));
            chkUseColorCoding.DataBindings.Clear();
            chkUseColorCoding.DataBindings.Add(new Binding("Checked", bindingSource, "UseColorCoding"));
            configurationGrid.DataSource = editedPlateConfiguration.ReactionsConfiguration;
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Casting multiple insatances.")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Can not be disposed.")]
        private void CreateSampleTypesColorEditors()
        {
            // Handlers are detached before Clear so that removed editors are no longer wired to
            // ColorEdit_EditValueChanged.
            foreach (Control c in colorEditorsPlaceholder.Controls)
            {
                if (c is CustomTextColorEdit)
                {
                    var colorEdit = (CustomTextColorEdit)c;
                    colorEdit.EditValueChanged -= ColorEdit_EditValueChanged;
                }
            }

            colorEditorsPlaceholder.Controls.Clear();
            // Each sample type adds one row 25 pixels below the previous one, with its label at x
            // 0 and its editor at x 200. For example, the third type gets its label at y 53 and
            // its editor at y 50.
            var labelPosition = new Point(0, 3);
            var editorPosition = new Point(200, 0);
            if (supportedSampleTypes != null)
            {
                foreach (ISampleType type in supportedSampleTypes)
                {
                    var sampleTypeLabel = new LabelControl { AutoSizeMode = LabelAutoSizeMode.Horizontal, AutoEllipsis = true, MaximumSize = new Size(MaxSampleTypeLabelWidth, MaxSampleTypeLabelHeight), Text = type.Name, ToolTip = type.Name, Location = labelPosition, Width = 165 };
                    colorEditorsPlaceholder.Controls.Add(sampleTypeLabel);
                    labelPosition.Offset(0, 25);
                    var colorEdit = new CustomTextColorEdit();
                    // The editor is read-only and has no buttons and no focus, so it only shows
                    // the color that ReadSampleTypesColor assigns; null input is switched off so
                    // the casts to Color in BtnOk_Click and ColorEdit_EditValueChanged get a
                    // value.
                    colorEdit.Properties.AllowNullInput = DefaultBoolean.False;
                    colorEdit.Properties.ShowWebColors = false;
                    colorEdit.Properties.ShowSystemColors = false;
                    colorEdit.Properties.ReadOnly = true;
                    colorEdit.Properties.AllowFocused = false;
                    colorEdit.Properties.Buttons.Clear();
                    // The Tag links the editor to its sample type; ReadSampleTypesColor,
                    // BtnOk_Click and ColorEdit_EditValueChanged find the type through it.
                    colorEdit.Tag = type;
                    colorEdit.Width = 35;
                    colorEdit.Location = editorPosition;
                    colorEdit.EditValueChanged += ColorEdit_EditValueChanged;

                    colorEditorsPlaceholder.Controls.Add(colorEdit);
                    editorPosition.Offset(0, 25);
                }
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Casting multiple instances.")]
        private void ReadSampleTypesColor()
        {
            foreach (Control c in colorEditorsPlaceholder.Controls)
            {
                if (c is CustomTextColorEdit)
                {
                    var colorEdit = (CustomTextColorEdit)c;
                    // Labels in the placeholder are skipped; only color editors tagged with a
                    // sample type are read.
                    if ((colorEdit.Tag != null) && (colorEdit.Tag is ISampleType))
                    {
                        // Assigning EditValue raises EditValueChanged only when the value differs,
                        // so the color is also stored in the edited configuration explicitly.
                        colorEdit.EditValue = ((ISampleType)colorEdit.Tag).TypeColor;
                        ColorEdit_EditValueChanged(colorEdit, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Shown replaces editedPlateConfiguration with a new object, so the BindingSource and the
        /// grid must be pointed at it again; otherwise the controls would keep writing to the old
        /// clone.
        /// </summary>
        private void RefreshBindings()
        {
            if (editedPlateConfiguration != null && bindingSource != null)
            {
                bindingSource.DataSource = editedPlateConfiguration;
                bindingSource.ResetBindings(false);
                configurationGrid.DataSource = editedPlateConfiguration.ReactionsConfiguration;
                configurationGrid.RefreshDataSource();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            if (plateConfiguration != null && editedPlateConfiguration != null)
            {
                // Replacing the clone throws away the changes, and plateConfiguration is not
                // touched.
                editedPlateConfiguration = (ISampleInPlateConfig)plateConfiguration.Clone();
            }

            DialogResult = DialogResult.Cancel;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (plateConfiguration != null && editedPlateConfiguration != null)
            {
                // CopyFrom is called on the original, so callers that hold its reference see the
                // accepted values.
                plateConfiguration.CopyFrom(editedPlateConfiguration);
            }

            // Colors also go back into the sample type objects themselves, not only into the plate
            // configuration.
            foreach (Control c in colorEditorsPlaceholder.Controls)
            {
                if (c is CustomTextColorEdit)
                {
                    var colorEdit = (CustomTextColorEdit)c;
                    if ((colorEdit.Tag != null) && (colorEdit.Tag is ISampleType))
                    {
                        ((ISampleType)colorEdit.Tag).TypeColor = (Color)colorEdit.EditValue;
                    }
                }
            }
            
            DialogResult = DialogResult.OK;
        }

        private void ColorEdit_EditValueChanged(object sender, EventArgs e)
        {
            var colorEdit = sender as CustomTextColorEdit;
            if (colorEdit != null)
            {
                var type = colorEdit.Tag as ISampleType;
                if (editedPlateConfiguration != null && type != null)
                {
                    // Colors are keyed by the type's BusinessKey; nothing is stored before
                    // SetupConfiguration has created the clone.
                    editedPlateConfiguration.SetSampleTypeColor(type.BusinessKey, (Color)colorEdit.EditValue);
                }
            }
        }

        private void PlateConfigurationDialog_Shown(object sender, EventArgs e)
        {
            if (plateConfiguration != null && editedPlateConfiguration != null)
            {
                // Anything written to the clone between SetupConfiguration and showing is dropped
                // here, and the colors are then read again into the new clone.
                editedPlateConfiguration = (ISampleInPlateConfig)plateConfiguration.Clone();
                RefreshBindings();
                ReadSampleTypesColor();
            }
        }

        private void SupportedSampleTypes_ListChanged(object sender, ListChangedEventArgs e)
        {
            CreateSampleTypesColorEditors();
            ReadSampleTypesColor();
        }
    }
}
