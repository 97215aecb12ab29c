using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Controls
{
    /// <summary>
    /// Dialog to edit run failure conditions
    /// </summary>
    public partial class FailureConditionsDialog : XtraForm
    {
        #region Private Attributes

        /// <summary>
        /// Owned by the caller and changed only when OK is pressed, one property at a time.
        /// </summary>
        private IFailureConstraint dataSource;                  // The true underlying data source
        /// <summary>
        /// Bound to the grid, so every edit, including Set to Default, lands here first.
        /// </summary>
        private IFailureConstraint dataSourceWorkingCopy;       // The working copy of the data source

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiate a new FailureConditionsDialog
        /// </summary>
        public FailureConditionsDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Set the data source for this control
        /// </summary>
        /// <param name="constraints" type="IFailureConstraint">
        ///    <para>
        ///         The constraints that will be placed in this dialog
        ///    </para>
        /// </param>
        public void SetDataSource(IFailureConstraint constraints)
        {
            // Set both data sources
            this.dataSource = constraints;
            // The grid edits a clone so that Cancel leaves the caller's object untouched. Must be
            // called before the dialog is shown, because OK reads both fields. A null argument
            // throws here.
            this.dataSourceWorkingCopy = constraints.Clone() as IFailureConstraint;

            // Set the data source for the PropertyGridControl
            this.propertyGridControl1.SelectedObject = this.dataSourceWorkingCopy;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Transfers data back to the passed in data source then closes
        /// </summary>
        /// <param name="sender"> 
        ///    <para>
        ///         The button that the event is fired from
        ///    </para>
        /// </param>
        /// <param name="e" type="System.EventArgs">
        ///    <para>
        ///         Standard EventArgs.
        ///    </para>
        /// </param>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            //use explicit data transfer since dataSource is an interface
            if (this.dataSource.MaxCqErrorForReplicateGroup != this.dataSourceWorkingCopy.MaxCqErrorForReplicateGroup)
                this.dataSource.MaxCqErrorForReplicateGroup = this.dataSourceWorkingCopy.MaxCqErrorForReplicateGroup;
            // Each value is written only when it differs, so the caller's setters run only for
            // values that changed.
            if (this.dataSource.MaxCqForPositive != this.dataSourceWorkingCopy.MaxCqForPositive)
                this.dataSource.MaxCqForPositive = this.dataSourceWorkingCopy.MaxCqForPositive;
            if (this.dataSource.MaxEfficiencyForStdCurve != this.dataSourceWorkingCopy.MaxEfficiencyForStdCurve)
                this.dataSource.MaxEfficiencyForStdCurve = this.dataSourceWorkingCopy.MaxEfficiencyForStdCurve;
            if (this.dataSource.MaxErrorForStdCurve != this.dataSourceWorkingCopy.MaxErrorForStdCurve)
                this.dataSource.MaxErrorForStdCurve = this.dataSourceWorkingCopy.MaxErrorForStdCurve;
            if (this.dataSource.MinCqForNegative != this.dataSourceWorkingCopy.MinCqForNegative)
                this.dataSource.MinCqForNegative = this.dataSourceWorkingCopy.MinCqForNegative;
            if (this.dataSource.MinCqForNRC != this.dataSourceWorkingCopy.MinCqForNRC)
                this.dataSource.MinCqForNRC = this.dataSourceWorkingCopy.MinCqForNRC;
            if (this.dataSource.MinEfficiencyForStdCurve != this.dataSourceWorkingCopy.MinEfficiencyForStdCurve)
                this.dataSource.MinEfficiencyForStdCurve = this.dataSourceWorkingCopy.MinEfficiencyForStdCurve;

            // Setting the result closes the modal dialog once the values have been copied back.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Sets the edit fields back to the default values
        /// </summary>
        /// <param name="sender" type="object">
        ///		<para>
        ///         The button that the event is fired from.  
        ///     </para>
        /// </param>
        /// <param name="e" type="System.EventArgs">
        ///		<para>
        ///         Event arguments.
        ///     </para>
        /// </param>
        private void BtnSetToDefault_Click(object sender, EventArgs e)
        {
            // Defaults go to the working copy only, so Cancel still discards them.
            this.dataSourceWorkingCopy.SetDefaultValues();
            // The grid is redrawn so it shows the values that were just reset.
            this.propertyGridControl1.Refresh();
        }

        #endregion
    }
}
