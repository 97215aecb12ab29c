/*
 * Shows and edits the properties shared by a set of samples (name, type, condition, note,
 * preparation note, a gene per dye and a per-reaction concentration) through DevExpress editors
 * backed by one MultipleSampleAdapter. SetSamples sets aside the samples whose type is EMPTY,
 * wraps the rest in the adapter and refreshes every editor from it; after that, the adapter's
 * PropertyChanged notifications drive the Update* methods. The typed editors commit in steps:
 * EditValueChanged clears a "handled" flag, and ENTER or losing focus calls a Handle* method that
 * raises EditingSample, writes to the adapter and then raises the matching change event, while ESC
 * reloads the editor from the adapter. SetDetectionFormat ties up to four dye labels and gene
 * combos to dyes through each combo's Tag. Handlers are attached in OnLoad, so programmatic
 * updates made before the control loads raise no events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.SampleEditor.Controls;
using Telvimex.LC120.SampleEditor.Model;
using Telvimex.LC120.SampleEditor.Presentation;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using Telvimex.DMCore.CUI;

namespace Telvimex.LC120.SampleEditor {
	/// <summary>
	/// Editor for the common properties of one or more samples such as name, type,
	/// condition, genes, concentration and notes.
	/// </summary>
	public class SamplePropertyEditor : UserControl {

		/// <summary>
		/// The arrays and loops that handle dye editors are sized by this
		/// value. Dyes beyond the fourth get no editor.
		/// </summary>
		private const int MaxNumberOfDyes = 4;

		/// <summary>
		/// Adapter presenting the common values of the edited samples.
		/// </summary>
		private MultipleSampleAdapter displaySamples;

		/// <summary>
		/// Holds the DevExpress editors representing each dye the detection format
		/// of the current plate has.
		/// </summary>
		private LabelControl[] dyeLabels;

		/// <summary>
		/// Holds the list of dyes that are used by the current detection format.
		/// </summary>
		private List<IDye> dyes;

		/// <summary>
		/// Holds the DevExpress editors representing the gene of each dye.
		/// </summary>
		private ComboBoxEdit[] geneCombos;

		/// <summary>
		/// This flag is set to true when the value displayed in the concentration text box has changed.
		/// This flag is set to false when the concentration text box losts its focus or when the ENTER 
		/// key was pressed while the concentration text box has the focus
		/// </summary>
		private bool isConcentrationChangeHandled;

		/// <summary>
		/// This flag is set to true when the value selected in the gene combo box has changed.
		/// This flag is set to false when the gene combo box losts its focus or when the ENTER key 
		/// was pressed while the gene combo box has the focus
		/// </summary>
		private bool isGeneChangeHandled;

		/// <summary>
		/// This flag is set to true when the value displayed in the condition combo box has changed.
		/// This flag is set to false when the condition combo box losts its focus or when the ENTER 
		/// key was pressed while the condition combo box has the focus
		/// </summary>
		private bool isSampleConditionChangeHandled;

		/// <summary>
		/// This flag is set to true when the value displayed in the sample combo box has changed.
		/// This flag is set to false when the sample combo box losts its focus or when the ENTER 
		/// key was pressed while the sample combo box has the focus
		/// </summary>
		private bool isSampleNameChangeHandled;

		/// <summary>
		/// Samples from the last SetSamples call whose Type is EMPTY; they are kept out of the
		/// adapter, and this list is cleared and dropped on the next SetSamples call or when the
		/// control is disposed.
		/// </summary>
		private BindingList<ISample> noneDisplayableTypeSamples;

		/// <summary>
		/// Indicating that the dyes used by the detection format neither have a specific gene, 
		/// nor concentration value defined.
		/// </summary>
		private LabelControl noneDyeSelectedLabel;

		/// <summary>
		/// The note dialog to display when the note button is clicked.
		/// </summary>
		private SampleNoteEditorDialog noteDialog;

		/// <summary>
		/// Holds the list of originally sampels which was set by the SetSamples method.
		/// </summary>
		private IEnumerable<ISample> originalSamples;

		/// <summary>
		/// Dialog for the preparation note, reused on every click of btnPrepNotes;
		/// UpdatePrepNoteEditor keeps its text and prompt in step with the adapter.
		/// </summary>
		private SampleNoteEditorDialog prepNoteDialog;

		/// <summary>
		/// Holds the list of all types supported by the software.
		/// </summary>
		private IEnumerable<ISampleType> sampleTypes;

		/// <summary>
		/// Designer container; the error provider is created inside it, so disposing it here
		/// releases that provider too.
		/// </summary>
		private IContainer components;
		private XtraScrollableControl mainContainer;
		private LabelControl lblNotes;
		private SimpleButton btnNotes;
		private LookUpEdit cmbSampleType;
		private LabelControl lblType;
		private ComboBoxEdit cmbSampleName;
		private LabelControl lblName;
		private ComboBoxEdit cmbConditionName;
		private LabelControl lblConditionName;
		private SimpleButton btnNewReplicateGroup;
		/// <summary>
		/// The four numbered gene combos are also reached by index through geneCombos, where slot i
		/// pairs with dyeLabels[i] and carries that slot's dye in its Tag.
		/// </summary>
		private ComboBoxEdit cmbGene4;
		private ComboBoxEdit cmbGene3;
		private ComboBoxEdit cmbGene2;
		private ComboBoxEdit cmbGene1;
		private LabelControl lblDye4;
		private LabelControl lblDye3;
		private LabelControl lblDye2;
		private LabelControl lblDye1;
		private LabelControl lblSelectGroup;
		private ComboBoxEdit cmbReplicateGroup;
		private DXErrorProvider errorProvider;
		/// <summary>
		/// Enabled only while the selected sample type is Standard; CmbSampleType_EditValueChanged
		/// switches it.
		/// </summary>
		private LcPanel concetrationEditorsPanel;
		/// <summary>
		/// Lookup over the adapter's reactions that picks which dye's concentration
		/// cmbConcentration shows; its value member is Dye, so its EditValue is a dye, not a
		/// reaction.
		/// </summary>
		private LookUpEdit cmbGene;
		private LabelControl lblConcentration;
		/// <summary>
		/// Free-text concentration editor shown in "0.000E+0" format; HandleConcentrationChange
		/// parses its text with double.TryParse, so input follows the current culture's number
		/// format.
		/// </summary>
		private ComboBoxEdit cmbConcentration;
		private SimpleButton btnPrepNotes;
		private LabelControl lblPrepNotes;
		private CUIStyleProvider cuiStyleProvider;
		private CUIButtonProvider cuiButtonProvider1;
		private LcGroupPanel gpReaction;
		private LcGroupPanel gpSample;
		private LcGroupPanel gpReplication;
		private LcGroupPanel gpCondition;
		private LcGroupPanel gpGene;
		
		/// <summary>
		/// Event raised after a new concentration value was entered by the user and is valid
		/// </summary>
		public event EventHandler<SamplePropertyValuesListChangedEventArgs<double>> ConcentrationChanged;

		/// <summary>
		/// Event raised after a new gene value was selected by the user and is valid
		/// </summary>
		public event EventHandler<GeneEditedEventArgs> GeneChanged;

		/// <summary>
		/// Raised with the selected group name, or an empty string when nothing is selected, when
		/// the replicate group selection changes. SelectReplicateGroupName suppresses it while it
		/// changes the selection from code.
		/// </summary>
		public event EventHandler<ReplicateNameSelectionChangedEventArgs> ReplicateGroupSelectionChanged;

		/// <summary>
		/// Event raised after a new sample condition value was entered by the user and is valid.
		/// </summary>
		public event EventHandler<SamplePropertyValuesListChangedEventArgs<string>> SampleConditionChanged;

		/// <summary>
		/// Event raised after a new sample name value was entered by the user and is valid.
		/// </summary>
		public event EventHandler<SamplePropertyValuesListChangedEventArgs<string>> SampleNameChanged;
		
		/// <summary>
		/// Will be fired before any change event will be fired.
		/// </summary>
		public event EventHandler<SamplesEditEventArgs> EditingSample;
		
		/// <summary>
		/// Event raised after the sample type was changed.
		/// </summary>
		public event EventHandler<EventArgs> SampleTypeChanged;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public SamplePropertyEditor() {
			// Must run first, since the dialogs, label and caching arrays below read the
			// designer-created fields.
			InitializeComponent();
			// Both note dialogs are created once and reused; their text and prompt are refreshed
			// from the adapter rather than rebuilt.
			this.noteDialog = new SampleNoteEditorDialog();
			this.noteDialog.Text = "Edit Sample Notes";
			this.prepNoteDialog = new SampleNoteEditorDialog();
			this.prepNoteDialog.Text = "Edit Sample Prep Notes";
			// This label is not placed in any container here; ShowNoDyeSelectedNotification adds
			// it to or removes it from gpGene on demand.
			this.noneDyeSelectedLabel = new LabelControl();
			this.noneDyeSelectedLabel.Location = new System.Drawing.Point(9, 43);
			this.noneDyeSelectedLabel.Text = Properties.Settings.Default.NoDyeSelectedNotification;
			this.noneDyeSelectedLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
			this.noneDyeSelectedLabel.Width = 260;
			// Caches the comboboxes for later reuse and better performance.
			this.dyeLabels = new LabelControl[MaxNumberOfDyes];
			this.dyeLabels[0] = this.lblDye1;
			this.dyeLabels[1] = this.lblDye2;
			this.dyeLabels[2] = this.lblDye3;
			this.dyeLabels[3] = this.lblDye4;
			this.geneCombos = new ComboBoxEdit[MaxNumberOfDyes];
			this.geneCombos[0] = this.cmbGene1;
			this.geneCombos[1] = this.cmbGene2;
			this.geneCombos[2] = this.cmbGene3;
			this.geneCombos[3] = this.cmbGene4;
			// An empty format, empty type list and empty sample list put every editor into its
			// neutral state: all gene slots hidden with the notification shown, no adapter,
			// gpReaction disabled and NoneValueContext prompts. Dyes are set first because
			// SetSamples builds the adapter from this.dyes.
			this.SetDetectionFormat(new List<IDye>());
			this.SetSampleTypes(new BindingList<ISampleType>());
			this.SetSamples(new BindingList<ISample>());
		}

		/// <summary>
		/// Gets or sets the value to be used as default in all gene combo boxes. If left empty,
		/// the gene combo boxes will have no default value.
		/// </summary>
		/// <value>The default gene's name.</value>
		public string DefaultGeneName { get; set; }
	
		/// <summary>
		/// Gets the dyes available in the current detection format.
		/// </summary>
		/// <value>The dyes.</value>
		public IEnumerable<IDye> Dyes {
			// Returns the editor's own copy of the list, exposed only as a sequence.
			get { return this.dyes; }
		}

		/// <summary>
		/// Determines if replication of the samples is allowed
		/// </summary>
		public bool EnableSampleReplication {
			get {
				// Replication availability is stored only in the button's Enabled state; there is
				// no separate field.
				return this.btnNewReplicateGroup.Enabled;
			}
			set {
				this.btnNewReplicateGroup.Enabled = value;
			}
		}

		/// <summary>
		/// Gets all sample types supported by the software.
		/// </summary>
		/// <value>The types.</value>
		public IEnumerable<ISampleType> SampleTypes { 
			get { return this.sampleTypes; } 
		}

		/// <summary>
		/// Gets the samples whose properties are displayed and edited by this control.
		/// </summary>
		/// <value>The samples.</value>
		public MultipleSampleAdapter Samples {
			// Null whenever no sample is loaded or every loaded sample has type EMPTY; callers
			// must check before use.
			get { return this.displaySamples; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The adapter is released here together with the designer components when the control
			// is disposed from code.
			if (disposing && (components != null)) {
				if (this.displaySamples != null) {
					this.displaySamples.Dispose();
				}
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Selects a group from code without raising ReplicateGroupSelectionChanged: the flag is
		/// cleared around the change. An unknown name clears the selection. With items {"A","B"},
		/// "B" selects index 1, while "C" sets index -1.
		/// </summary>
		public void SelectReplicateGroupName(string replicateGroupName) {
			raiseReplicateGroupNameChangedEvent = false;
			if (cmbReplicateGroup.Properties.Items.Contains(replicateGroupName)) {
				cmbReplicateGroup.SelectedIndex = cmbReplicateGroup.Properties.Items.IndexOf(replicateGroupName);
			} else {
				cmbReplicateGroup.SelectedIndex = -1;
			}
			raiseReplicateGroupNameChangedEvent = true;
		}

		/// <summary>
		/// Sets the detection format.
		/// </summary>
		/// <param name="detectionFormat">The detection format.</param>
		public void SetDetectionFormat(IEnumerable<IDye> detectionFormat) {
			// A null format is treated as a format with no dyes, so this.dyes is never left null
			// by this method.
			if (detectionFormat == null) {
				this.dyes = new List<IDye>();
			} else {
				// Keep a copy of the dyes.
				this.dyes = new List<IDye>(detectionFormat);
			}
			// Rebinds the labels and gene combos to the new dyes before the adapter hears of them;
			// each combo's Tag afterwards holds its dye.
			this.SetupReactionsEditors();
			// Must set the format, and update the display samples.
			if (this.displaySamples != null) {
				// The adapter receives the argument as passed, which may be null, not the copied
				// list.
				this.displaySamples.SetDetectionFormat(detectionFormat);
			}
		}

		/// <summary>
		/// Sets the genes list.
		/// </summary>
		/// <param name="dye">The dye.</param>
		/// <param name="genesList">The genes list.</param>
		public void SetGenesList(IDye dye, IEnumerable<string> genesList) {
			// Finds the gene combo whose Tag is a dye with the same BusinessKey. If the dye is not
			// in the current format, no combo matches and nothing changes. A null list just
			// empties the combo. The dye is dereferenced for each tagged combo, so it must be
			// non-null whenever a format is set.
			ComboBoxEdit filteredEditor = (from c in this.geneCombos
										   where c.Tag is IDye && (c.Tag as IDye).BusinessKey == dye.BusinessKey
					 						   select c).FirstOrDefault();
			if (filteredEditor != null) {
				filteredEditor.Properties.Items.Clear();
				if (genesList != null) {
					filteredEditor.Properties.Items.AddRange(genesList.ToArray());
				}
			}
		}

		/// <summary>
		/// Sets the replicate group names.
		/// </summary>
		/// <param name="replicateGroupNames">The replicate group names.</param>
		public void SetReplicateGroupNames(IEnumerable<string> replicateGroupNames) {
			// Replaces the replicate group choices; null leaves the list empty. The current
			// selection is not restored afterwards.
			this.cmbReplicateGroup.Properties.Items.Clear();
			if (replicateGroupNames != null) {
				this.cmbReplicateGroup.Properties.Items.AddRange(replicateGroupNames.ToArray());
			}
		}

		/// <summary>
		/// Sets the gene concentrations suggestions list.
		/// </summary>
		/// <param name="concentrationList">The concentration list.</param>
		public void SetSampleConcentrationsList(IEnumerable<string> concentrationList) {
			// These are suggestions only; the user may still type any text, which
			// HandleConcentrationChange parses or rejects.
			this.cmbConcentration.Properties.Items.Clear();
			if (concentrationList != null) {
				this.cmbConcentration.Properties.Items.AddRange(concentrationList.ToArray());
			}
		}

		/// <summary>
		/// Sets the sample condition suggestions list.
		/// </summary>
		/// <param name="conditionList">The condition list.</param>
		public void SetSampleConditionsList(IEnumerable<string> conditionList) {
			// Suggestions for the condition combo; typed values are still accepted, up to the
			// designer's 100-character limit.
			this.cmbConditionName.Properties.Items.Clear();
			if (conditionList != null) {
				this.cmbConditionName.Properties.Items.AddRange(conditionList.ToArray());
			}
		}

		/// <summary>
		/// Sets the sample name suggestions list.
		/// </summary>
		/// <param name="namesList">The names list.</param>
		public void SetSampleNamesList(IEnumerable<string> namesList) {
			// Suggestions for the name combo; typed text is still accepted, up to the designer's
			// 100-character limit.
			this.cmbSampleName.Properties.Items.Clear();
			if (namesList != null) {
				this.cmbSampleName.Properties.Items.AddRange(namesList.ToArray());
			}
		}

		/// <summary>
		/// Sets the supported types.
		/// </summary>
		/// <param name="supportedTypes">The supported types.</param>
		public void SetSampleTypes(IEnumerable<ISampleType> supportedTypes) {
			// Keeps the caller's collection by reference as the lookup's data source;
			// ResetBindings makes the lookup re-read it.
			this.sampleTypes = supportedTypes;
			// Must set the type to adapters and udpate all.
			this.cmbSampleType.Properties.DataSource = this.sampleTypes;
			this.cmbSampleType.ResetBindings();
			
			
			// Refreshes every editor so the type lookup can now resolve the adapter's current type
			// against the new list.
			UpdateNameEditor();
			UpdateTypeEditor();
			UpdateNoteEditor();
			UpdatePrepNoteEditor();
			UpdateConditionEditor();
			UpdateReactionsEditors();
		}

		/// <summary>
		/// Sets the samples to be displayed and edited by this control.
		/// </summary>
		/// <param name="samples">The samples.</param>
		public void SetSamples(IEnumerable<ISample> samples) {
			// Stored exactly as given, including null.
			this.originalSamples = samples;
			
			// The old adapter is detached before it is disposed so its notifications can no longer
			// update editors showing different samples.
			if (this.displaySamples != null) {
				this.displaySamples.PropertyChanged -= this.Samples_PropertyChanged;
				this.displaySamples.Dispose();
				this.displaySamples = null;
			}

			if (this.noneDisplayableTypeSamples != null) {
                this.noneDisplayableTypeSamples.Clear();
                this.noneDisplayableTypeSamples = null;
            }

			// The input is enumerated several times (Count, two Where filters and another Count).
			// For example, three samples typed EMPTY, Standard and another type give one set-aside
			// sample and an adapter over two.
			if (samples != null && samples.Count() > 0) {
				// Cleared wells (no sample type) are kept out of the adapter. If every sample is
				// cleared, displaySamples stays null and the reaction group is disabled.
				IEnumerable<ISample> noneDisplayableSamples = samples.Where(smpl => smpl.Type == (int)Constants.SampleType.EMPTY);
				this.noneDisplayableTypeSamples = new BindingList<ISample>(new List<ISample>(noneDisplayableSamples));

                IEnumerable<ISample> displayableSamples = samples.Where(sample => sample.Type != (int)Constants.SampleType.EMPTY);
                if (displayableSamples.Count() > 0) {
                    // The adapter is built from the current dyes, and DefaultGeneName is copied
                    // into it once. Changing the editor's DefaultGeneName later does not reach an
                    // adapter that already exists.
                    this.displaySamples = new MultipleSampleAdapter(displayableSamples,this.dyes,
                                                                    Properties.Settings.Default.NoneValueContext,
                                                                    Properties.Settings.Default.MultipleValueContext);
                    this.displaySamples.DefaultGeneName = this.DefaultGeneName;
                }
			}
			// The reaction group (sample, gene and condition panels) is usable only while an
			// adapter exists.
			if (this.displaySamples != null) {
				this.displaySamples.PropertyChanged += this.Samples_PropertyChanged;
				gpReaction.Enabled = true;
			} else {
				gpReaction.Enabled = false;
			}
			// Runs even when no adapter was built, so every editor falls back to a null value and
			// the NoneValueContext prompt.
			UpdateNameEditor();
			UpdateTypeEditor();
			UpdateNoteEditor();
			UpdatePrepNoteEditor();
			UpdateConditionEditor();
			UpdateReactionsEditors();

		}

		/// <summary>
		/// Handlers are attached here, after construction, so the Update* calls made by the
		/// constructor's setup do not fire commit logic or change events.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// Setup the combobox for the sample type, put it before any other binding in order to prevent conflicts
			this.cmbSampleType.Properties.DisplayMember = "Name";
			this.cmbSampleType.Properties.ValueMember = "BusinessKey";
			this.cmbSampleType.Properties.ShowHeader = false;
			// PopulateColumns creates one column per property of the bound items. The extra
			// columns are hidden so the popup lists names only, but only when a data source
			// exists, because otherwise those columns are absent.
			this.cmbSampleType.Properties.ForceInitialize();
			this.cmbSampleType.Properties.PopulateColumns();
			if (this.cmbSampleType.Properties.DataSource != null) {
				this.cmbSampleType.Properties.Columns["Value"].Visible = false;
				this.cmbSampleType.Properties.Columns["TypeColor"].Visible = false;
				this.cmbSampleType.Properties.Columns["BusinessKey"].Visible = false;
			}
			// Same setup for the gene picker. UpdateReactionsEditors repeats the column hiding
			// because it rebinds this picker's data source each time.
			this.cmbGene.Properties.DisplayMember = "GeneName";
			this.cmbGene.Properties.ValueMember = "Dye";
			this.cmbGene.Properties.ShowHeader = false;
			this.cmbGene.Properties.PopulateColumns();
			if (this.cmbGene.Properties.DataSource != null) {
				this.cmbGene.Properties.Columns["Dye"].Visible = false;
				this.cmbGene.Properties.Columns["DyeName"].Visible = false;
				this.cmbGene.Properties.Columns["Gene"].Visible = false;
				this.cmbGene.Properties.Columns["Concentration"].Visible = false;
				this.cmbGene.Properties.Columns["Color"].Visible = false;
			}

			// Attach events
			this.cmbSampleName.KeyPress += this.CmbSampleName_KeyPress;
			this.cmbSampleName.LostFocus += this.CmbSampleName_LostFocus;
			this.cmbSampleName.EditValueChanged += this.CmbSampleName_EditValueChanged;

			this.cmbSampleType.EditValueChanged += this.CmbSampleType_EditValueChanged;

			this.cmbGene.EditValueChanged += this.CmbGene_EditValueChanged;
			this.cmbConcentration.KeyPress += this.CmbConcentration_KeyPress;
			this.cmbConcentration.LostFocus += this.CmbConcentration_LostFocus;
			this.cmbConcentration.EditValueChanged += this.CmbConcentration_EditValueChanged;

			this.cmbConditionName.KeyPress += this.CmbConditionName_KeyPress;
			this.cmbConditionName.LostFocus += this.CmbConditionName_LostFocus;
			this.cmbConditionName.EditValueChanged += this.CmbConditionName_EditValueChanged;

			// The replicate group combo has its text editor disabled, so a selection change is
			// acted on immediately instead of through the commit flags.
			this.cmbReplicateGroup.SelectedIndexChanged += this.CmbReplicateGroup_SelectedIndexChanged;
			this.btnNewReplicateGroup.Click += this.BtnNewReplicateGroup_Click;

			// The notes button's click is attached in InitializeComponent; only the
			// preparation-note button is attached here.
			this.btnPrepNotes.Click += this.BtnPrepNotes_Click;

			// All four gene combos share one set of handlers and one isGeneChangeHandled flag; the
			// sender identifies the combo, and its Tag supplies the dye.
			foreach (ComboBoxEdit combo in this.geneCombos) {
				combo.KeyPress += this.CmbGene_KeyPress;
				combo.LostFocus += this.CmbGene_LostFocus;
				combo.EditValueChanged += this.CmbGeneName_EditValueChanged;
			}
			this.Disposed += new EventHandler(this.SamplePropertyEditorDisposed);
		}


		/// <summary>
		/// Updates the concentration editor for the reaction selected in the gene picker.
		/// </summary>
		private void CmbGenePickerForConcentrationChangedHandler() {
			// GetSelectedDataRow returns the reaction behind the picker's current dye. Setting
			// EditValue here raises CmbConcentration_EditValueChanged, which marks the field as
			// pending, so the flag is set back to true afterwards to stop a loss of focus from
			// committing a value the user never typed.
			IReaction selectedReaction = this.cmbGene.GetSelectedDataRow() as IReaction;
			if (selectedReaction != null && this.displaySamples != null) {
				this.cmbConcentration.EditValue = this.displaySamples.GetCommonGeneConcentrationForDye(selectedReaction.Dye.BusinessKey);
				this.cmbConcentration.Properties.NullValuePrompt = this.displaySamples.GetCommonGeneConcentrationContextForDye(selectedReaction.Dye.BusinessKey);
				this.cmbConcentration.Enabled = true;
				isConcentrationChangeHandled = true;
			} else {
				this.cmbConcentration.Properties.NullValuePrompt = Properties.Settings.Default.NoneValueContext;
				this.cmbConcentration.EditValue = null;
				this.cmbConcentration.Enabled = false;
				isConcentrationChangeHandled = true;
			}
		}

		/// <summary>
		/// Sets up the reactions editors.
		/// </summary>
		private void SetupReactionsEditors() {
			// Slot i shows dye i and tags its combo with it, while unused slots are hidden and
			// untagged. With two dyes, slots 0 and 1 are visible and tagged, and slots 2 and 3 are
			// hidden with a null Tag. Every slot's suggestion list is emptied.
			if (this.dyes != null) {
				this.ShowNoDyeSelectedNotification(this.dyes.Count == 0);
				for (int i = 0; i < MaxNumberOfDyes; i++) {
					if (i < this.dyes.Count) {
						this.dyeLabels[i].Text = dyes[i].Name;
						this.dyeLabels[i].ToolTip = dyes[i].Name;
						this.dyeLabels[i].Visible = true;
						this.geneCombos[i].Tag = this.dyes[i];
						this.geneCombos[i].Visible = true;
						this.geneCombos[i].Properties.Items.Clear();
					} else {
						this.dyeLabels[i].Visible = false;
						this.geneCombos[i].Tag = null;
						this.geneCombos[i].Visible = false;
						this.geneCombos[i].Properties.Items.Clear();
					}
				}				
			} else {
				for (int i = 0; i < MaxNumberOfDyes; i++) {
					this.dyeLabels[i].Visible = false;
					this.geneCombos[i].Visible = false;
					this.geneCombos[i].Properties.Items.Clear();
				}
				this.ShowNoDyeSelectedNotification(true);
			}
		}

		/// <summary>
		/// Shows the no dye selected notification.
		/// </summary>
		/// <param name="value">if set to <c>true</c> [value].</param>
		private void ShowNoDyeSelectedNotification(bool value) {
			// The Contains checks make repeated calls harmless; the label is only ever added to
			// gpGene.
			if (value) {
				if (!this.gpGene.Controls.Contains(noneDyeSelectedLabel)) {
					this.gpGene.Controls.Add(noneDyeSelectedLabel);
				}
			} else {
				if (this.gpGene.Controls.Contains(noneDyeSelectedLabel)) {
					this.gpGene.Controls.Remove(noneDyeSelectedLabel);
				}
			}
		}

		/// <summary>
		/// Updates from the original samples.
		/// </summary>
		private void UpdateConditionEditor() {
			// Setting EditValue triggers CmbConditionName_EditValueChanged, which marks the text
			// as pending, so the flag is reset afterwards; a reload therefore never counts as a
			// user edit.
			if (this.displaySamples != null) {
				this.cmbConditionName.EditValue = this.displaySamples.Condition;
				this.cmbConditionName.Properties.NullValuePrompt = this.displaySamples.ConditionEmptyValueContext;
				this.isSampleConditionChangeHandled = true;
			} else {
				this.cmbConditionName.EditValue = null;
				this.cmbConditionName.Properties.NullValuePrompt = Properties.Settings.Default.NoneValueContext;
				this.isSampleConditionChangeHandled = true;
			}
		}

		/// <summary>
		/// Updates the genes list.
		/// </summary>
		private void UpdateGenesList(ComboBoxEdit combo) {
			// Lists only those genes of the combo's dye that have a non-blank name and at least
			// one associated reaction. For genes "A" (two reactions), " " (one) and "B" (none),
			// only "A" is offered. A combo without a dye Tag is left unchanged.
			if (combo != null) {
				IDye dye = combo.Tag as IDye;
				if (dye != null) {
					combo.Properties.Items.Clear();
					combo.Properties.Items.AddRange((from g in dye.Genes
												     where !String.IsNullOrWhiteSpace(g.Name) && 
												           g.AssociatedReactions != null && g.AssociatedReactions.Count() > 0
													 select g.Name).ToArray());
				}
			}
		}

		/// <summary>
		/// Updates from the original samples.
		/// </summary>
		private void UpdateNameEditor() {
			// The adapter supplies either the shared name or, through the prompt, a context text
			// when samples differ. The flag is reset after EditValue is set because that
			// assignment marks the field as pending.
			if (this.displaySamples != null) {
				this.cmbSampleName.EditValue = this.displaySamples.Name;
				this.cmbSampleName.Properties.NullValuePrompt = this.displaySamples.NameEmptyValueContext;
				this.isSampleNameChangeHandled = true;
			} else {
				this.cmbSampleName.EditValue = null;
				this.cmbSampleName.Properties.NullValuePrompt = Properties.Settings.Default.NoneValueContext;
				this.isSampleNameChangeHandled = true;
			}
		}

		/// <summary>
		/// Updates from the original samples.
		/// </summary>
		private void UpdateNoteEditor() {
			// No commit flag is needed because the note dialog writes back only when it closes
			// with OK.
			if (this.displaySamples != null) {
				this.noteDialog.NoteText = this.displaySamples.Note;
				this.noteDialog.NullValuePrompt = this.displaySamples.NoteEmptyValueContext;
			} else {
				this.noteDialog.NoteText = null;
				this.noteDialog.NullValuePrompt = Properties.Settings.Default.NoneValueContext;
			}
		}

		/// <summary>
		/// Updates from the original samples.
		/// </summary>
		private void UpdatePrepNoteEditor() {
			if (this.displaySamples != null) {
				this.prepNoteDialog.NoteText = this.displaySamples.PreparationNote;
				this.prepNoteDialog.NullValuePrompt = this.displaySamples.PrepNoteEmptyValueContext;
			} else {
				this.prepNoteDialog.NoteText = null;
				this.prepNoteDialog.NullValuePrompt = Properties.Settings.Default.NoneValueContext;
			}
		}

		/// <summary>
		/// Updates from the original samples.
		/// </summary>
		private void UpdateReactionsEditors() {
			// Each tagged gene combo shows the gene the samples share for its dye, and its prompt
			// carries the adapter's context text when they do not share one.
			if (this.displaySamples != null) {
				// Update genes combos tooltips
				foreach (ComboBoxEdit combo in this.geneCombos) {
					IDye dye = combo.Tag as IDye;
					if (dye != null) {
						combo.EditValue = this.displaySamples.GetCommonGeneNameForDye(dye.BusinessKey);
						combo.Properties.NullValuePrompt = this.displaySamples.GetCommonGeneContextForDye(dye.BusinessKey);
					}
				}
				// Update also the picker control
				{
					// 1. Store the current dye selection
					IDye oldSelectedDye = this.cmbGene.EditValue as IDyeAdapter;
	
					// 2. Set the dye combo data source to the new 
					this.cmbGene.Properties.DataSource = this.displaySamples.EqualReactionsAccordingToGene;
					this.cmbGene.ResetBindings();
					this.cmbGene.Properties.PopulateColumns();
					if (this.cmbGene.Properties.DataSource != null) {
						this.cmbGene.Properties.Columns["Dye"].Visible = false;
						this.cmbGene.Properties.Columns["DyeName"].Visible = false;
						this.cmbGene.Properties.Columns["Gene"].Visible = false;
						this.cmbGene.Properties.Columns["Concentration"].Visible = false;
						this.cmbGene.Properties.Columns["Color"].Visible = false;
					}
					
					// 3. Update selection if necessary
					UpdateConcentrationGenePickerSelection(oldSelectedDye);
	
					// 4. Check concentration validity
					CmbGenePickerForConcentrationChangedHandler();
				}
			} else {
				foreach (ComboBoxEdit combo in this.geneCombos) {
					combo.EditValue = null;
					combo.Properties.NullValuePrompt = null;
				}
				this.cmbGene.Properties.DataSource = null;
				this.cmbGene.ResetBindings();
				this.CmbGenePickerForConcentrationChangedHandler();
			}
			// Both flags are reset last, because the EditValue assignments above raise handlers
			// that set them to false.
			this.isConcentrationChangeHandled = true;
			this.isGeneChangeHandled = true;
		}

		/// <summary>
		/// Updates the concentration gene picker selection.
		/// </summary>
		private void UpdateConcentrationGenePickerSelection(IDye oldSelectedDye) {
			// Needs a non-null adapter. The old dye is selected again if a reaction in the new
			// list has that very dye object (compared by reference); otherwise the first
			// reaction's dye is chosen. With reactions for dyes X and Y, an old Y stays Y, while
			// an old Z becomes X. An empty list leaves the picker null.
			IDye dyeForSelection = null;
			if (this.displaySamples.EqualReactionsAccordingToGene != null && this.displaySamples.EqualReactionsAccordingToGene.Count() > 0) {
				// Test if the old selection is going to be selected again
				IReaction[] filteredCommonReactions = this.displaySamples.EqualReactionsAccordingToGene.Where((r) => (r.Dye == oldSelectedDye)).ToArray();
				if (filteredCommonReactions.Length == 0) {
					// Choose first reaction available
					dyeForSelection = this.displaySamples.EqualReactionsAccordingToGene.First().Dye;
				} else {
					dyeForSelection = filteredCommonReactions.First().Dye;
				}
			} else {
				this.cmbGene.Properties.NullValuePrompt = Properties.Settings.Default.NoneValueContext;
			}
			this.cmbGene.EditValue = dyeForSelection;			
		}

		/// <summary>
		/// Updates from the original samples.
		/// </summary>
		private void UpdateTypeEditor() {
			// Once loaded, setting EditValue here runs CmbSampleType_EditValueChanged. The value
			// equals the adapter's type, so nothing is written back, but that handler still
			// switches the concentration panel and raises SampleTypeChanged.
			if (this.displaySamples != null) {
				this.cmbSampleType.EditValue = this.displaySamples.SampleType;
				this.cmbSampleType.Properties.NullValuePrompt = this.displaySamples.TypeEmptyValueContext;
			} else {
				this.cmbSampleType.EditValue = null;
				this.cmbSampleType.Properties.NullValuePrompt = Properties.Settings.Default.NoneValueContext;
			}
		}

		/// <summary>
		/// Only marks the typed name as pending; the value is checked and written on ENTER or when
		/// focus is lost.
		/// </summary>
		private void CmbSampleName_EditValueChanged(object sender, EventArgs e) {
			this.isSampleNameChangeHandled = false;
		}

		/// <summary>
		/// ENTER commits. ESC discards the typing by reloading from the adapter, then keeps focus
		/// in the combo.
		/// </summary>
		private void CmbSampleName_KeyPress(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == (char)Keys.Return) {
				// Check value
				this.HandleSampleNameChange();
			} else if (e.KeyChar == (char)Keys.Escape) {
				// Set value back to original value and notify change
				UpdateNameEditor();
				this.cmbSampleName.Focus();
			}
		}

		/// <summary>
		/// Commits only text not yet handled, so a loss of focus after ENTER does not write or
		/// raise events a second time.
		/// </summary>
		private void CmbSampleName_LostFocus(object sender, EventArgs e) {
			if (!isSampleNameChangeHandled) {
				this.HandleSampleNameChange();
			}
		}

		/// <summary>
		/// The text is trimmed and null becomes empty; a write happens only when the result differs
		/// from the adapter's Name. EditingSample comes before the write so listeners see the old
		/// values. Typing "  S1 " when the name is "S1" changes nothing and raises nothing.
		/// </summary>
		private void HandleSampleNameChange() {
			string newValue = this.cmbSampleName.EditValue != null ? this.cmbSampleName.EditValue.ToString().Trim() : String.Empty;
			if (this.displaySamples != null && newValue != this.displaySamples.Name) {
				this.RaiseEditingSampleEvent(this.displaySamples.Samples);
				this.displaySamples.Name = newValue;
				this.RaiseSampleNameChanged(this.displaySamples.Name);
			}
			this.isSampleNameChangeHandled = true;
		}

		/// <summary>
		/// Type changes apply at once, without commit flags. The concentration editors work only
		/// for Standard; a null type, meaning no samples or mixed types, disables them.
		/// SampleTypeChanged is raised on every change of the lookup value, even when nothing was
		/// written.
		/// </summary>
		private void CmbSampleType_EditValueChanged(object sender, EventArgs e) {
			int? newValue = this.cmbSampleType.EditValue as int?;
			if (this.displaySamples != null) {
				if (newValue != this.displaySamples.SampleType) {
					this.RaiseEditingSampleEvent(this.displaySamples.Samples);
					this.displaySamples.SampleType = newValue;
				}
			}
			if (newValue == (int)Constants.SampleType.Standard) {
				this.concetrationEditorsPanel.Enabled = true;
			} else {
				this.concetrationEditorsPanel.Enabled = false;
			}
			this.RaiseSampleTypeChanged();
		}

		/// <summary>
		/// Handles the Click event of the btnNotes control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void BtnNotes_Click(object sender, EventArgs e) {
			// Only an OK result is applied, and a null note is compared and stored as an empty
			// string.
			if (this.noteDialog.ShowDialog() == DialogResult.OK) {
				string newValue = noteDialog.NoteText != null ? noteDialog.NoteText : String.Empty;
				if (this.displaySamples != null && newValue != this.displaySamples.Note) {
					this.RaiseEditingSampleEvent(this.displaySamples.Samples);
					this.displaySamples.Note = noteDialog.NoteText != null ? noteDialog.NoteText : String.Empty;
				}
			}
		}

		/// <summary>
		/// Same flow as the sample note, but for the preparation note.
		/// </summary>
		private void BtnPrepNotes_Click(object sender, EventArgs e) {
			if (this.prepNoteDialog.ShowDialog() == DialogResult.OK) {
				string newValue = prepNoteDialog.NoteText != null ? prepNoteDialog.NoteText : String.Empty;
				if (this.displaySamples != null && newValue != this.displaySamples.PreparationNote) {
					this.RaiseEditingSampleEvent(this.displaySamples.Samples);
					this.displaySamples.PreparationNote = prepNoteDialog.NoteText != null ? prepNoteDialog.NoteText : String.Empty;
				}
			}						
		}

		/// <summary>
		/// Marks the typed condition as pending until ENTER or a loss of focus.
		/// </summary>
		private void CmbConditionName_EditValueChanged(object sender, EventArgs e) {
			this.isSampleConditionChangeHandled = false;
		}

		/// <summary>
		/// ENTER commits; ESC reloads the condition from the adapter and keeps focus.
		/// </summary>
		private void CmbConditionName_KeyPress(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == (char)Keys.Return) {
				// Check value
				this.HandleSampleConditionChange();
			} else if (e.KeyChar == (char)Keys.Escape) {
				// Set value back to original value and notify change
				UpdateConditionEditor();
				this.cmbConditionName.Focus();
			}
		}

		private void CmbConditionName_LostFocus(object sender, EventArgs e) {
			if (!isSampleConditionChangeHandled) {
				this.HandleSampleConditionChange();
			}
		}

		/// <summary>
		/// Trims the text and treats null as empty, like the name. Nothing is written or raised
		/// when the result matches the adapter's current Condition.
		/// </summary>
		private void HandleSampleConditionChange() {
			string newValue = this.cmbConditionName.EditValue != null ? this.cmbConditionName.EditValue.ToString().Trim() : String.Empty;
			if (this.displaySamples != null && newValue != this.displaySamples.Condition) {
				this.RaiseEditingSampleEvent(this.displaySamples.Samples);
				this.displaySamples.Condition = newValue;
				this.RaiseSampleConditionChanged(this.displaySamples.Condition);
			}
			this.isSampleConditionChangeHandled = true;
		}

		/// <summary>
		/// Any edit clears an error icon on that combo and marks the gene as pending; the flag is
		/// shared by all four gene combos.
		/// </summary>
		private void CmbGeneName_EditValueChanged(object sender, EventArgs e) {
			this.isGeneChangeHandled = false;
			ComboBoxEdit combo = sender as ComboBoxEdit;
			if (combo != null) {
				this.errorProvider.SetError(combo, String.Empty);
			}
		}

		/// <summary>
		/// ESC reloads all reaction editors from the adapter, meaning all four gene combos and the
		/// concentration field, not just the one being edited.
		/// </summary>
		private void CmbGene_KeyPress(object sender, KeyPressEventArgs e) {
			ComboBoxEdit sneder = sender as ComboBoxEdit;
			if (e.KeyChar == (char)Keys.Return) {
					// Check value
				this.HandleGeneChange(sneder);
			} else if (e.KeyChar == (char)Keys.Escape) {
				// Set value back to original value and notify change
				UpdateReactionsEditors();
				sneder.Focus();
			}
		}

		/// <summary>
		/// The shared flag is checked here, so whichever gene combo loses focus while an edit is
		/// pending commits its own value.
		/// </summary>
		private void CmbGene_LostFocus(object sender, EventArgs e) {
			if (!isGeneChangeHandled) {
				ComboBoxEdit sneder = sender as ComboBoxEdit;
				this.HandleGeneChange(sneder);
			}
		}

		/// <summary>
		/// Blank input falls back to DefaultGeneName. With "G0" as default and a cleared combo, G0
		/// is applied. EditingSample is raised only when the name differs from the shared one, but
		/// SetCommonReaction and GeneChanged always run. The flag is reset only when an adapter and
		/// a tagged dye exist.
		/// </summary>
		private void HandleGeneChange(ComboBoxEdit editor) {
			if (editor != null) {
				if (this.displaySamples != null) {
					IDye dye = editor.Tag as IDye;
					if (dye != null) {
						string newGeneName = this.DefaultGeneName;
						if (editor.EditValue!=null && !string.IsNullOrWhiteSpace(editor.EditValue.ToString())) {
							newGeneName = editor.EditValue.ToString();
						}
						if (this.displaySamples.GetCommonGeneNameForDye(dye.BusinessKey) != newGeneName) {
							this.RaiseEditingSampleEvent(this.displaySamples.Samples);
						}
						this.displaySamples.SetCommonReaction(dye, newGeneName);
						isGeneChangeHandled = true;
						RaiseGeneChanged(dye, newGeneName);
					}
				}
			}
		}

		/// <summary>
		/// Choosing another reaction in the picker reloads the concentration field for that
		/// reaction's dye.
		/// </summary>
		private void CmbGene_EditValueChanged(object sender, EventArgs e) {
			CmbGenePickerForConcentrationChangedHandler();
		}

		/// <summary>
		/// Marks the typed concentration as pending until ENTER or a loss of focus.
		/// </summary>
		private void CmbConcentration_EditValueChanged(object sender, EventArgs e) {
			this.isConcentrationChangeHandled = false;
		}

		/// <summary>
		/// ESC reloads all reaction editors, which also brings back the stored concentration.
		/// </summary>
		private void CmbConcentration_KeyPress(object sender, KeyPressEventArgs e) {
			if (e.KeyChar == (char)Keys.Return) {
				// Check value
				this.HandleConcentrationChange();
			} else if (e.KeyChar == (char)Keys.Escape) {
				// Set value back to original value and notify change
				UpdateReactionsEditors();
				this.cmbConcentration.Focus();
			}
		}

		private void CmbConcentration_LostFocus(object sender, EventArgs e) {
			if (!isConcentrationChangeHandled) {
				this.HandleConcentrationChange();
			}
		}

		/// <summary>
		/// Works on the dye of the reaction selected in the picker. "1.5E+3" parses to 1500, which
		/// is stored and raised. Text that fails to parse, including an empty string, restores the
		/// stored value without raising anything. Only a null EditValue clears the concentration;
		/// ConcentrationChanged then carries 0, the initial value of the local.
		/// </summary>
		private void HandleConcentrationChange() {
			IReaction selectedReaction = this.cmbGene.GetSelectedDataRow() as IReaction;
			if (selectedReaction != null && this.displaySamples != null) {
				double value = 0;
				// Check value
				string editValue = this.cmbConcentration.EditValue != null ? this.cmbConcentration.EditValue.ToString().Trim() : null;
				if (editValue != null) {
					// Try to set the new gene concentration entered in each reaction
					if (double.TryParse(editValue, out value)) {
						if (this.displaySamples.GetCommonGeneConcentrationForDye(selectedReaction.Dye.BusinessKey) != value) {
							this.RaiseEditingSampleEvent(this.displaySamples.Samples);
						}
						this.displaySamples.SetCommonGeneConcentration(selectedReaction.Dye, value);
						this.RaiseConcentrationChanged(value);
					} else {
						// Set the concentration value back to its default
						this.cmbConcentration.EditValue = this.displaySamples.GetCommonGeneConcentrationForDye(selectedReaction.Dye.BusinessKey);
						this.cmbConcentration.Properties.NullValuePrompt = this.displaySamples.GetCommonGeneConcentrationContextForDye(selectedReaction.Dye.BusinessKey);
					}
				} else {
					if (this.displaySamples.GetCommonGeneConcentrationForDye(selectedReaction.Dye.BusinessKey).HasValue) {
						this.RaiseEditingSampleEvent(this.displaySamples.Samples);
					}
					this.displaySamples.SetCommonGeneConcentration(selectedReaction.Dye, null);
					this.RaiseConcentrationChanged(value);
				}
			}
			this.isConcentrationChangeHandled = true;
		}

		/// <summary>
		/// Handles the Click event of the btnNewReplicateGroup control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void BtnNewReplicateGroup_Click(object sender, EventArgs e) {
			if (this.displaySamples != null) {
				RaiseEditingSampleEvent(this.displaySamples.Samples);
				this.displaySamples.ReplicateSamples();
				this.RaiseSampleNameChanged(String.Empty);
				this.RaiseSampleTypeChanged();
				this.UpdateNameEditor();
				this.UpdateTypeEditor();
				this.UpdateConditionEditor();
				this.UpdateReactionsEditors();
				this.UpdateNoteEditor();
				this.UpdatePrepNoteEditor();
			}
		}

		/// <summary>
		/// Cleared only while SelectReplicateGroupName changes the selection, so selections made
		/// from code do not raise ReplicateGroupSelectionChanged.
		/// </summary>
		private bool raiseReplicateGroupNameChangedEvent = true;

		/// <summary>
		/// Handles the SelectedIndexChanged event of the cmbReplicateGroup control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void CmbReplicateGroup_SelectedIndexChanged(object sender, EventArgs e) {
			// A missing selection is reported as an empty string.
			if (this.ReplicateGroupSelectionChanged != null && this.raiseReplicateGroupNameChangedEvent) {
				this.ReplicateGroupSelectionChanged(this, new ReplicateNameSelectionChangedEventArgs(this.cmbReplicateGroup.SelectedItem != null ? this.cmbReplicateGroup.SelectedItem.ToString() : String.Empty));
			}
		}

		/// <summary>
		///  Handles the disposed event of the control
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void SamplePropertyEditorDisposed(object sender, EventArgs e) {
			// Detaches and releases the adapter and the set-aside list when the control is
			// disposed.
			if (this.displaySamples != null) {
				this.displaySamples.PropertyChanged -= this.Samples_PropertyChanged;
				this.displaySamples.Dispose();
				this.displaySamples = null;
			}
			if (this.noneDisplayableTypeSamples != null) {
				this.noneDisplayableTypeSamples.Clear();
				this.noneDisplayableTypeSamples = null;
			}
		}

		/// <summary>
		/// Maps the adapter's property names to single editor refreshes. Any other name, including
		/// a null or empty one, refreshes every editor.
		/// </summary>
		private void Samples_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			switch (e.PropertyName) {
				case "Name":
					this.UpdateNameEditor();
					break;
				case "Type":
					this.UpdateTypeEditor();
					break;
				case "Note":
					this.UpdateNoteEditor();
					break;
				case "Condition":
					this.UpdateConditionEditor();
					break;
				case "Reactions":
					this.UpdateReactionsEditors();
					break;
				default:
					this.UpdateNameEditor();
					this.UpdateTypeEditor();
					this.UpdateNoteEditor();
					this.UpdatePrepNoteEditor();
					this.UpdatePrepNoteEditor();
					this.UpdateConditionEditor();
					this.UpdateReactionsEditors();
					break;
			}
		}
		
		/// <summary>
		/// Raises the ConcentrationChanged event.
		/// </summary>
		/// <param name="newConcentration">The new concentration.</param>
		private void RaiseConcentrationChanged(double newConcentration) {
			// The event carries only the number, not the dye the concentration belongs to.
			if (this.ConcentrationChanged != null) {
				this.ConcentrationChanged(this, new SamplePropertyValuesListChangedEventArgs<double>(newConcentration));
			}
		}
		
		/// <summary>
		/// Raises the GeneChanged event.
		/// </summary>
		/// <param name="dye">The dye.</param>
		/// <param name="name">The name.</param>
		private void RaiseGeneChanged(IDye dye, string name) {
			// Carries the dye and the gene name that was applied, which may be DefaultGeneName.
			if (this.GeneChanged != null) {
				this.GeneChanged(this, new GeneEditedEventArgs(dye, name));
			}
		}
		/// <summary>
		/// Raises the SampleConditionChanged event.
		/// </summary>
		/// <param name="newCondition">The new condition.</param>
		private void RaiseSampleConditionChanged(string newCondition) {
			if (this.SampleConditionChanged != null) {
				this.SampleConditionChanged(this, new SamplePropertyValuesListChangedEventArgs<string>(newCondition));
			}
		}

		/// <summary>
		/// Raises the SampleNameChanged event.
		/// </summary>
		/// <param name="newName">The new sample name.</param>
		private void RaiseSampleNameChanged(string newName) {
			// The replicate button raises this with an empty string instead of a name.
			if (this.SampleNameChanged != null) {
				this.SampleNameChanged(this, new SamplePropertyValuesListChangedEventArgs<string>(newName));
			}
		}

		/// <summary>
		/// Raises the SampleTypeChanged event.
		/// </summary>
		private void RaiseSampleTypeChanged() {
			// Carries no data; subscribers read the new type from Samples.
			if (this.SampleTypeChanged != null) {
				this.SampleTypeChanged(this, new EventArgs());
			}
		}
		
		/// <summary>
		/// Raised before every write made from user input, so subscribers can capture the samples'
		/// state before they change.
		/// </summary>
		private void RaiseEditingSampleEvent(IEnumerable<ISample> samples) {
			if (this.EditingSample != null) {
				this.EditingSample(this, new SamplesEditEventArgs(samples));
			}
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SamplePropertyEditor));
			CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme4 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme5 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme6 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme7 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme8 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme9 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme10 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme11 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme12 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme13 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme14 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme15 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme16 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme17 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme18 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme19 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme20 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme21 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme22 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme23 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme24 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme25 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme26 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme27 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme28 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme29 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme30 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme31 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme32 = new CUIColorScheme();
			this.mainContainer = new XtraScrollableControl();
			this.gpReplication = new LcGroupPanel();
			this.cmbReplicateGroup = new ComboBoxEdit();
			this.lblSelectGroup = new LabelControl();
			this.btnNewReplicateGroup = new SimpleButton();
			this.gpReaction = new LcGroupPanel();
			this.gpCondition = new LcGroupPanel();
			this.cmbConditionName = new ComboBoxEdit();
			this.lblConditionName = new LabelControl();
			this.gpGene = new LcGroupPanel();
			this.cmbGene4 = new ComboBoxEdit();
			this.cmbGene3 = new ComboBoxEdit();
			this.cmbGene2 = new ComboBoxEdit();
			this.cmbGene1 = new ComboBoxEdit();
			this.lblDye4 = new LabelControl();
			this.lblDye3 = new LabelControl();
			this.lblDye2 = new LabelControl();
			this.lblDye1 = new LabelControl();
			this.gpSample = new LcGroupPanel();
			this.btnPrepNotes = new SimpleButton();
			this.lblPrepNotes = new LabelControl();
			this.concetrationEditorsPanel = new LcPanel();
			this.cmbGene = new LookUpEdit();
			this.lblConcentration = new LabelControl();
			this.cmbConcentration = new ComboBoxEdit();
			this.lblNotes = new LabelControl();
			this.btnNotes = new SimpleButton();
			this.cmbSampleType = new LookUpEdit();
			this.lblType = new LabelControl();
			this.cmbSampleName = new ComboBoxEdit();
			this.lblName = new LabelControl();
			this.errorProvider = new DXErrorProvider(this.components);
			this.cuiStyleProvider = new CUIStyleProvider();
			this.cuiButtonProvider1 = new CUIButtonProvider();
			this.mainContainer.SuspendLayout();
			this.gpReplication.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbReplicateGroup.Properties)).BeginInit();
			this.gpReaction.SuspendLayout();
			this.gpCondition.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbConditionName.Properties)).BeginInit();
			this.gpGene.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbGene4.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbGene3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbGene2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbGene1.Properties)).BeginInit();
			this.gpSample.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.concetrationEditorsPanel)).BeginInit();
			this.concetrationEditorsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbGene.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbConcentration.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSampleType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSampleName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// mainContainer
			// 
			this.mainContainer.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
			this.mainContainer.Appearance.Options.UseBackColor = true;
			this.mainContainer.Controls.Add(this.gpReplication);
			this.mainContainer.Controls.Add(this.gpReaction);
			this.cuiStyleProvider.SetCUIColorScheme(this.mainContainer, cuiColorScheme1);
			resources.ApplyResources(this.mainContainer, "mainContainer");
			this.mainContainer.FireScrollEventOnMouseWheel = true;
			this.mainContainer.LookAndFeel.SkinName = "CUI 30";
			this.mainContainer.LookAndFeel.UseDefaultLookAndFeel = false;
			this.mainContainer.Name = "mainContainer";
			// 
			// gpReplication
			// 
			resources.ApplyResources(this.gpReplication, "gpReplication");
			this.gpReplication.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
			this.gpReplication.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gpReplication.Controls.Add(this.cmbReplicateGroup);
			this.gpReplication.Controls.Add(this.lblSelectGroup);
			this.gpReplication.Controls.Add(this.btnNewReplicateGroup);
			this.cuiStyleProvider.SetCUIColorScheme(this.gpReplication, cuiColorScheme2);
			this.gpReplication.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
			this.gpReplication.Name = "gpReplication";
			// 
			// cmbReplicateGroup
			// 
			resources.ApplyResources(this.cmbReplicateGroup, "cmbReplicateGroup");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbReplicateGroup, cuiColorScheme3);
			this.cmbReplicateGroup.Name = "cmbReplicateGroup";
			this.cmbReplicateGroup.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbReplicateGroup.Properties.Buttons"))))});
			this.cmbReplicateGroup.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbReplicateGroup.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbReplicateGroup.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbReplicateGroup.Properties.NullValuePromptShowForEmptyValue")));
			this.cmbReplicateGroup.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			// 
			// lblSelectGroup
			// 
			resources.ApplyResources(this.lblSelectGroup, "lblSelectGroup");
			this.cuiStyleProvider.SetCUIColorScheme(this.lblSelectGroup, cuiColorScheme4);
			this.lblSelectGroup.Name = "lblSelectGroup";
			// 
			// btnNewReplicateGroup
			// 
			this.cuiStyleProvider.SetCUIColorScheme(this.btnNewReplicateGroup, cuiColorScheme5);
			resources.ApplyResources(this.btnNewReplicateGroup, "btnNewReplicateGroup");
			this.btnNewReplicateGroup.LookAndFeel.SkinName = "CUI 30";
			this.btnNewReplicateGroup.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnNewReplicateGroup.Name = "btnNewReplicateGroup";
			// 
			// gpReaction
			// 
			resources.ApplyResources(this.gpReaction, "gpReaction");
			this.gpReaction.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
			this.gpReaction.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gpReaction.Controls.Add(this.gpCondition);
			this.gpReaction.Controls.Add(this.gpGene);
			this.gpReaction.Controls.Add(this.gpSample);
			this.cuiStyleProvider.SetCUIColorScheme(this.gpReaction, cuiColorScheme6);
			this.gpReaction.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
			this.gpReaction.Name = "gpReaction";
			// 
			// gpCondition
			// 
			resources.ApplyResources(this.gpCondition, "gpCondition");
			this.gpCondition.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
			this.gpCondition.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gpCondition.Controls.Add(this.cmbConditionName);
			this.gpCondition.Controls.Add(this.lblConditionName);
			this.cuiStyleProvider.SetCUIColorScheme(this.gpCondition, cuiColorScheme7);
			this.gpCondition.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
			this.gpCondition.Name = "gpCondition";
			// 
			// cmbConditionName
			// 
			resources.ApplyResources(this.cmbConditionName, "cmbConditionName");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbConditionName, cuiColorScheme8);
			this.cmbConditionName.Name = "cmbConditionName";
			this.cmbConditionName.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbConditionName.Properties.Buttons"))))});
			this.cmbConditionName.Properties.CaseSensitiveSearch = true;
			this.cmbConditionName.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbConditionName.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbConditionName.Properties.MaxLength = 100;
			this.cmbConditionName.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbConditionName.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// lblConditionName
			// 
			resources.ApplyResources(this.lblConditionName, "lblConditionName");
			this.cuiStyleProvider.SetCUIColorScheme(this.lblConditionName, cuiColorScheme9);
			this.lblConditionName.LookAndFeel.SkinName = "CUI 30";
			this.lblConditionName.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblConditionName.Name = "lblConditionName";
			// 
			// gpGene
			// 
			resources.ApplyResources(this.gpGene, "gpGene");
			this.gpGene.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
			this.gpGene.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gpGene.Controls.Add(this.cmbGene4);
			this.gpGene.Controls.Add(this.cmbGene3);
			this.gpGene.Controls.Add(this.cmbGene2);
			this.gpGene.Controls.Add(this.cmbGene1);
			this.gpGene.Controls.Add(this.lblDye4);
			this.gpGene.Controls.Add(this.lblDye3);
			this.gpGene.Controls.Add(this.lblDye2);
			this.gpGene.Controls.Add(this.lblDye1);
			this.cuiStyleProvider.SetCUIColorScheme(this.gpGene, cuiColorScheme10);
			this.gpGene.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
			this.gpGene.Name = "gpGene";
			// 
			// cmbGene4
			// 
			resources.ApplyResources(this.cmbGene4, "cmbGene4");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbGene4, cuiColorScheme11);
			this.cmbGene4.Name = "cmbGene4";
			this.cmbGene4.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbGene4.Properties.Buttons"))))});
			this.cmbGene4.Properties.CaseSensitiveSearch = true;
			this.cmbGene4.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbGene4.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbGene4.Properties.MaxLength = 100;
			this.cmbGene4.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbGene4.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// cmbGene3
			// 
			resources.ApplyResources(this.cmbGene3, "cmbGene3");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbGene3, cuiColorScheme12);
			this.cmbGene3.Name = "cmbGene3";
			this.cmbGene3.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbGene3.Properties.Buttons"))))});
			this.cmbGene3.Properties.CaseSensitiveSearch = true;
			this.cmbGene3.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbGene3.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbGene3.Properties.MaxLength = 100;
			this.cmbGene3.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbGene3.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// cmbGene2
			// 
			resources.ApplyResources(this.cmbGene2, "cmbGene2");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbGene2, cuiColorScheme13);
			this.cmbGene2.Name = "cmbGene2";
			this.cmbGene2.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbGene2.Properties.Buttons"))))});
			this.cmbGene2.Properties.CaseSensitiveSearch = true;
			this.cmbGene2.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbGene2.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbGene2.Properties.MaxLength = 100;
			this.cmbGene2.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbGene2.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// cmbGene1
			// 
			resources.ApplyResources(this.cmbGene1, "cmbGene1");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbGene1, cuiColorScheme14);
			this.cmbGene1.Name = "cmbGene1";
			this.cmbGene1.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbGene1.Properties.Buttons"))))});
			this.cmbGene1.Properties.CaseSensitiveSearch = true;
			this.cmbGene1.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbGene1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbGene1.Properties.MaxLength = 100;
			this.cmbGene1.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbGene1.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// lblDye4
			// 
			resources.ApplyResources(this.lblDye4, "lblDye4");
			this.lblDye4.AutoEllipsis = true;
			this.cuiStyleProvider.SetCUIColorScheme(this.lblDye4, cuiColorScheme15);
			this.lblDye4.LookAndFeel.SkinName = "CUI 30";
			this.lblDye4.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblDye4.Name = "lblDye4";
			// 
			// lblDye3
			// 
			resources.ApplyResources(this.lblDye3, "lblDye3");
			this.lblDye3.AutoEllipsis = true;
			this.cuiStyleProvider.SetCUIColorScheme(this.lblDye3, cuiColorScheme16);
			this.lblDye3.LookAndFeel.SkinName = "CUI 30";
			this.lblDye3.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblDye3.Name = "lblDye3";
			// 
			// lblDye2
			// 
			resources.ApplyResources(this.lblDye2, "lblDye2");
			this.lblDye2.AutoEllipsis = true;
			this.cuiStyleProvider.SetCUIColorScheme(this.lblDye2, cuiColorScheme17);
			this.lblDye2.LookAndFeel.SkinName = "CUI 30";
			this.lblDye2.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblDye2.Name = "lblDye2";
			// 
			// lblDye1
			// 
			resources.ApplyResources(this.lblDye1, "lblDye1");
			this.lblDye1.Appearance.Options.UseTextOptions = true;
			this.lblDye1.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.lblDye1.AutoEllipsis = true;
			this.cuiStyleProvider.SetCUIColorScheme(this.lblDye1, cuiColorScheme18);
			this.lblDye1.LineLocation = LineLocation.Top;
			this.lblDye1.LookAndFeel.SkinName = "CUI 30";
			this.lblDye1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblDye1.Name = "lblDye1";
			// 
			// gpSample
			// 
			resources.ApplyResources(this.gpSample, "gpSample");
			this.gpSample.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
			this.gpSample.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.gpSample.Controls.Add(this.btnPrepNotes);
			this.gpSample.Controls.Add(this.lblPrepNotes);
			this.gpSample.Controls.Add(this.concetrationEditorsPanel);
			this.gpSample.Controls.Add(this.lblNotes);
			this.gpSample.Controls.Add(this.btnNotes);
			this.gpSample.Controls.Add(this.cmbSampleType);
			this.gpSample.Controls.Add(this.lblType);
			this.gpSample.Controls.Add(this.cmbSampleName);
			this.gpSample.Controls.Add(this.lblName);
			this.cuiStyleProvider.SetCUIColorScheme(this.gpSample, cuiColorScheme19);
			this.gpSample.HeaderColor = System.Drawing.Color.FromArgb(228, 238, 245);
			this.gpSample.Name = "gpSample";
			// 
			// btnPrepNotes
			// 
			this.cuiButtonProvider1.SetButtonKind(this.btnPrepNotes, ButtonKind.Secondary);
			this.cuiStyleProvider.SetCUIColorScheme(this.btnPrepNotes, cuiColorScheme20);
			resources.ApplyResources(this.btnPrepNotes, "btnPrepNotes");
			this.btnPrepNotes.LookAndFeel.SkinName = "CUI 30";
			this.btnPrepNotes.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnPrepNotes.Name = "btnPrepNotes";
			// 
			// lblPrepNotes
			// 
			resources.ApplyResources(this.lblPrepNotes, "lblPrepNotes");
			this.cuiStyleProvider.SetCUIColorScheme(this.lblPrepNotes, cuiColorScheme21);
			this.lblPrepNotes.LookAndFeel.SkinName = "CUI 30";
			this.lblPrepNotes.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblPrepNotes.Name = "lblPrepNotes";
			// 
			// concetrationEditorsPanel
			// 
			resources.ApplyResources(this.concetrationEditorsPanel, "concetrationEditorsPanel");
			this.concetrationEditorsPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
			this.concetrationEditorsPanel.Appearance.Options.UseBackColor = true;
			this.concetrationEditorsPanel.BorderStyle = BorderStyles.NoBorder;
			this.concetrationEditorsPanel.Controls.Add(this.cmbGene);
			this.concetrationEditorsPanel.Controls.Add(this.lblConcentration);
			this.concetrationEditorsPanel.Controls.Add(this.cmbConcentration);
			this.cuiStyleProvider.SetCUIColorScheme(this.concetrationEditorsPanel, cuiColorScheme22);
			this.concetrationEditorsPanel.Name = "concetrationEditorsPanel";
			this.concetrationEditorsPanel.UseDisabledStatePainter = false;
			// 
			// cmbGene
			// 
			resources.ApplyResources(this.cmbGene, "cmbGene");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbGene, cuiColorScheme23);
			this.cmbGene.Name = "cmbGene";
			this.cmbGene.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbGene.Properties.Buttons"))))});
			this.cmbGene.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbGene.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbGene.Properties.NullText = resources.GetString("cmbGene.Properties.NullText");
			this.cmbGene.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbGene.Properties.NullValuePromptShowForEmptyValue")));
			this.cmbGene.Properties.PopupFormMinSize = new System.Drawing.Size(90, 0);
			this.cmbGene.Properties.ShowFooter = false;
			// 
			// lblConcentration
			// 
			resources.ApplyResources(this.lblConcentration, "lblConcentration");
			this.cuiStyleProvider.SetCUIColorScheme(this.lblConcentration, cuiColorScheme24);
			this.lblConcentration.LookAndFeel.SkinName = "CUI 30";
			this.lblConcentration.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblConcentration.Name = "lblConcentration";
			// 
			// cmbConcentration
			// 
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbConcentration, cuiColorScheme25);
			resources.ApplyResources(this.cmbConcentration, "cmbConcentration");
			this.cmbConcentration.Name = "cmbConcentration";
			this.cmbConcentration.Properties.AutoComplete = false;
			this.cmbConcentration.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbConcentration.Properties.Buttons"))))});
			this.cmbConcentration.Properties.DisplayFormat.FormatString = "0.000E+0";
			this.cmbConcentration.Properties.DisplayFormat.FormatType = FormatType.Numeric;
			this.cmbConcentration.Properties.EditFormat.FormatString = "0.000E+0";
			this.cmbConcentration.Properties.EditFormat.FormatType = FormatType.Numeric;
			this.cmbConcentration.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbConcentration.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbConcentration.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbConcentration.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// lblNotes
			// 
			resources.ApplyResources(this.lblNotes, "lblNotes");
			this.cuiStyleProvider.SetCUIColorScheme(this.lblNotes, cuiColorScheme26);
			this.lblNotes.LookAndFeel.SkinName = "CUI 30";
			this.lblNotes.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblNotes.Name = "lblNotes";
			// 
			// btnNotes
			// 
			this.cuiButtonProvider1.SetButtonKind(this.btnNotes, ButtonKind.Secondary);
			this.cuiStyleProvider.SetCUIColorScheme(this.btnNotes, cuiColorScheme27);
			resources.ApplyResources(this.btnNotes, "btnNotes");
			this.btnNotes.LookAndFeel.SkinName = "CUI 30";
			this.btnNotes.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnNotes.Name = "btnNotes";
			this.btnNotes.Click += new System.EventHandler(this.BtnNotes_Click);
			// 
			// cmbSampleType
			// 
			resources.ApplyResources(this.cmbSampleType, "cmbSampleType");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbSampleType, cuiColorScheme28);
			this.cmbSampleType.Name = "cmbSampleType";
			this.cmbSampleType.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbSampleType.Properties.Buttons"))))});
			this.cmbSampleType.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbSampleType.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbSampleType.Properties.NullText = resources.GetString("cmbSampleType.Properties.NullText");
			this.cmbSampleType.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbSampleType.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// lblType
			// 
			resources.ApplyResources(this.lblType, "lblType");
			this.cuiStyleProvider.SetCUIColorScheme(this.lblType, cuiColorScheme29);
			this.lblType.LookAndFeel.SkinName = "CUI 30";
			this.lblType.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblType.Name = "lblType";
			// 
			// cmbSampleName
			// 
			resources.ApplyResources(this.cmbSampleName, "cmbSampleName");
			this.cuiStyleProvider.SetCUIColorScheme(this.cmbSampleName, cuiColorScheme30);
			this.cmbSampleName.Name = "cmbSampleName";
			this.cmbSampleName.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("cmbSampleName.Properties.Buttons"))))});
			this.cmbSampleName.Properties.CaseSensitiveSearch = true;
			this.cmbSampleName.Properties.LookAndFeel.SkinName = "CUI 30";
			this.cmbSampleName.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cmbSampleName.Properties.MaxLength = 100;
			this.cmbSampleName.Properties.NullValuePrompt = resources.GetString("cmbSampleName.Properties.NullValuePrompt");
			this.cmbSampleName.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("cmbSampleName.Properties.NullValuePromptShowForEmptyValue")));
			// 
			// lblName
			// 
			resources.ApplyResources(this.lblName, "lblName");
			this.cuiStyleProvider.SetCUIColorScheme(this.lblName, cuiColorScheme31);
			this.lblName.LookAndFeel.SkinName = "CUI 30";
			this.lblName.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblName.Name = "lblName";
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// SamplePropertyEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(212, 226, 239);
			this.Controls.Add(this.mainContainer);
			this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme32);
			this.Name = "SamplePropertyEditor";
			this.mainContainer.ResumeLayout(false);
			this.gpReplication.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cmbReplicateGroup.Properties)).EndInit();
			this.gpReaction.ResumeLayout(false);
			this.gpCondition.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cmbConditionName.Properties)).EndInit();
			this.gpGene.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cmbGene4.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbGene3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbGene2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbGene1.Properties)).EndInit();
			this.gpSample.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.concetrationEditorsPanel)).EndInit();
			this.concetrationEditorsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cmbGene.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbConcentration.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSampleType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbSampleName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
