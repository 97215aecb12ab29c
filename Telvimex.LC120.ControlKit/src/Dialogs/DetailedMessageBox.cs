/*
 * Message dialog with an icon, a row of result buttons and a read-only details box that a toggle
 * button shows or hides. InitializeComponent builds the controls, points every result button at
 * one close handler and hooks the toggle to the resize handler. Buttons picks which result buttons
 * are visible. On Load the form records its size, and the toggle uses that size to grow the form
 * or restore it. Derived dialogs fill the protected label, icon and details after this constructor
 * has created them.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Telvimex.DMCore.CUI;

namespace Telvimex.LC120.ControlKit.Dialogs
{
    /// <summary>
    /// Category: Dialogs
    /// </summary>
    public class DetailedMessageBox : XtraForm
    {
        /// <summary>
        /// Pixels added to the height when details open: a 130-high form becomes 280.
        /// </summary>
        private const int HeightDetailIncrement = 150;
        /// <summary>
        /// Size captured on Load; collapsing restores both Size and MinimumSize to it.
        /// </summary>
        private Size baseSize;
        private MessageBoxButtons buttons;
        /// <summary>
        /// Minimum size while expanded, the base height plus 50, so the user can shrink the
        /// expanded form but not back to the collapsed height.
        /// </summary>
        private Size expandedMinSize;
        private IContainer components;
        private CUIButtonProvider cuiButtonProvider1;
        private CUIStyleProvider cuiStyleProvider;
        private CheckButton detailsCheckButton;
        private SimpleButton okSimpleButton;
        private TableLayoutPanel tableLayoutPanel;
        /// <summary>
        /// Protected so derived dialogs can replace the icon, the message and the details text.
        /// </summary>
        protected PictureBox errorPictureBox;
        protected LabelControl errorLabelControl;
        private LcGroupPanel bottomPanel;
        private LcGroupPanel groupPanel1;
        protected MemoEdit detailsMemoEdit;
        private FlowLayoutPanel flowLayoutPanel1;
        private SimpleButton cancelSimpleButton;
        private SimpleButton abortSimpleButton;
        private SimpleButton retrySimpleButton;
        private SimpleButton ignoreSimpleButton;
        private SimpleButton noSimpleButton;
        private SimpleButton yesSimpleButton;

        public DetailedMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after this() has created the controls; a null caption keeps the title from
        /// resources.
        /// </summary>
        public DetailedMessageBox(string errorMessage, string details, string caption) : this()
        {
            errorLabelControl.Text = errorMessage;
            detailsMemoEdit.Text = details;
            if (caption != null)
            {
                Text = caption;
            }
        }

        public DetailedMessageBox(string errorMessage, string details) : this(errorMessage, details, null)
        { }

        /// <summary>
        /// The setter shows only the buttons for the chosen set and hides the rest. DefaultValue
        /// only affects designer serialization and never runs the setter. A value without a case
        /// below leaves visibility unchanged.
        /// </summary>
        [DefaultValue(MessageBoxButtons.OK)]
        public MessageBoxButtons Buttons
        {
            get => this.buttons;

            set
            {
                this.buttons = value;
                switch (this.buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                        this.okSimpleButton.Visible = false;
                        this.cancelSimpleButton.Visible = false;
                        this.abortSimpleButton.Visible = true;
                        this.retrySimpleButton.Visible = true;
                        this.ignoreSimpleButton.Visible = true;
                        this.yesSimpleButton.Visible = false;
                        this.noSimpleButton.Visible = false;
                        break;
                    case MessageBoxButtons.OK:
                        this.okSimpleButton.Visible = true;
                        this.cancelSimpleButton.Visible = false;
                        this.abortSimpleButton.Visible = false;
                        this.retrySimpleButton.Visible = false;
                        this.ignoreSimpleButton.Visible = false;
                        this.yesSimpleButton.Visible = false;
                        this.noSimpleButton.Visible = false;
                        break;
                    case MessageBoxButtons.OKCancel:
                        this.okSimpleButton.Visible = true;
                        this.cancelSimpleButton.Visible = true;
                        this.abortSimpleButton.Visible = false;
                        this.retrySimpleButton.Visible = false;
                        this.ignoreSimpleButton.Visible = false;
                        this.yesSimpleButton.Visible = false;
                        this.noSimpleButton.Visible = false;
                        break;
                    case MessageBoxButtons.RetryCancel:
                        this.okSimpleButton.Visible = false;
                        this.cancelSimpleButton.Visible = true;
                        this.abortSimpleButton.Visible = false;
                        this.retrySimpleButton.Visible = true;
                        this.ignoreSimpleButton.Visible = false;
                        this.yesSimpleButton.Visible = false;
                        this.noSimpleButton.Visible = false;
                        break;
                    case MessageBoxButtons.YesNo:
                        this.okSimpleButton.Visible = false;
                        this.cancelSimpleButton.Visible = false;
                        this.abortSimpleButton.Visible = false;
                        this.retrySimpleButton.Visible = false;
                        this.ignoreSimpleButton.Visible = false;
                        this.yesSimpleButton.Visible = true;
                        this.noSimpleButton.Visible = true;
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        this.okSimpleButton.Visible = false;
                        this.cancelSimpleButton.Visible = true;
                        this.abortSimpleButton.Visible = false;
                        this.retrySimpleButton.Visible = false;
                        this.ignoreSimpleButton.Visible = false;
                        this.yesSimpleButton.Visible = true;
                        this.noSimpleButton.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Each button's DialogResult is set in InitializeComponent, so the clicked one becomes the
        /// form's result when Close ends the dialog.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void DetailsCheckButtonCheckedChanged(object sender, EventArgs e)
        {
            // The details box is visible exactly while the toggle is checked.
            detailsMemoEdit.Visible = detailsCheckButton.Checked;

            if (detailsCheckButton.Checked)
            {
                FormBorderStyle = FormBorderStyle.Sizable;
                // Grows from the current size, not baseSize, so a form the user has already
                // resized grows from that size.
                Size = new Size(Size.Width, Size.Height + HeightDetailIncrement);
                MinimumSize = expandedMinSize;

                // Moves the caret to the end and scrolls there, so the last lines of long details
                // are visible.
                if (detailsMemoEdit.Text != null)
                {
                    detailsMemoEdit.SelectionStart = detailsMemoEdit.Text.Length;
                    detailsMemoEdit.SelectionLength = 0;
                    detailsMemoEdit.ScrollToCaret();
                }
            }
            else
            {
                // Collapses the form, returning it to a fixed border.
                FormBorderStyle = FormBorderStyle.FixedDialog;
                // MinimumSize must drop before Size shrinks. With a base of 600x130 the expanded
                // minimum is 600x180, and setting Size first would be clamped to a height of 180.
                MinimumSize = baseSize;
                Size = baseSize;
            }
        }

        /// <summary>
        /// Runs when the form loads, after derived constructors have set their sizes.
        /// </summary>
        private void ExceptionFormLoad(object sender, EventArgs e)
        {
            baseSize = Size;

            // A base of 600x130 gives an expanded minimum of 600x180.
            expandedMinSize = new Size(baseSize.Width, baseSize.Height + 50);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and applies positions and texts from this type's resources. It
        /// gives each control its own color scheme, puts the result buttons in the flow panel and
        /// the icon and message in the table, and hooks the toggle and Load handlers. Layout is
        /// suspended until everything is added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DetailedMessageBox));
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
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

            errorPictureBox = new PictureBox();
            cuiButtonProvider1 = new CUIButtonProvider();
            okSimpleButton = new SimpleButton();
            cancelSimpleButton = new SimpleButton();
            abortSimpleButton = new SimpleButton();
            retrySimpleButton = new SimpleButton();
            ignoreSimpleButton = new SimpleButton();
            noSimpleButton = new SimpleButton();
            yesSimpleButton = new SimpleButton();
            cuiStyleProvider = new CUIStyleProvider();
            errorLabelControl = new LabelControl();
            detailsCheckButton = new CheckButton();
            bottomPanel = new LcGroupPanel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            detailsMemoEdit = new MemoEdit();
            groupPanel1 = new LcGroupPanel();
            tableLayoutPanel = new TableLayoutPanel();

            ((ISupportInitialize)errorPictureBox).BeginInit();
            this.bottomPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)detailsMemoEdit.Properties).BeginInit();
            this.groupPanel1.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // errorPictureBox
            // 
            resources.ApplyResources(errorPictureBox, "errorPictureBox");
            this.cuiStyleProvider.SetCUIColorScheme(errorPictureBox, cuiColorScheme1);
            errorPictureBox.Image = Properties.Resources.ErrorIcon;
            errorPictureBox.Name = "errorPictureBox";
            errorPictureBox.TabStop = false;
            // 
            // okSimpleButton
            // 
            this.cuiButtonProvider1.SetButtonKind(okSimpleButton, ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(okSimpleButton, cuiColorScheme2);
            okSimpleButton.DialogResult = DialogResult.OK;
            resources.ApplyResources(okSimpleButton, "okSimpleButton");
            okSimpleButton.LookAndFeel.SkinName = "CUI 30";
            okSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            okSimpleButton.Name = "okSimpleButton";
            okSimpleButton.Click += Button_Click;
            // 
            // cancelSimpleButton
            // 
            this.cuiButtonProvider1.SetButtonKind(cancelSimpleButton, ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(cancelSimpleButton, cuiColorScheme3);
            cancelSimpleButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(cancelSimpleButton, "cancelSimpleButton");
            cancelSimpleButton.LookAndFeel.SkinName = "CUI 30";
            cancelSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            cancelSimpleButton.Name = "cancelSimpleButton";
            cancelSimpleButton.Click += Button_Click;
            // 
            // abortSimpleButton
            // 
            this.cuiButtonProvider1.SetButtonKind(abortSimpleButton, ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(abortSimpleButton, cuiColorScheme4);
            abortSimpleButton.DialogResult = DialogResult.Abort;
            resources.ApplyResources(abortSimpleButton, "abortSimpleButton");
            abortSimpleButton.LookAndFeel.SkinName = "CUI 30";
            abortSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            abortSimpleButton.Name = "abortSimpleButton";
            abortSimpleButton.Click += Button_Click;
            // 
            // retrySimpleButton
            // 
            this.cuiButtonProvider1.SetButtonKind(retrySimpleButton, ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(retrySimpleButton, cuiColorScheme5);
            retrySimpleButton.DialogResult = DialogResult.Retry;
            resources.ApplyResources(retrySimpleButton, "retrySimpleButton");
            retrySimpleButton.LookAndFeel.SkinName = "CUI 30";
            retrySimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            retrySimpleButton.Name = "retrySimpleButton";
            retrySimpleButton.Click += Button_Click;
            // 
            // ignoreSimpleButton
            // 
            this.cuiButtonProvider1.SetButtonKind(ignoreSimpleButton, ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(ignoreSimpleButton, cuiColorScheme6);
            ignoreSimpleButton.DialogResult = DialogResult.Ignore;
            resources.ApplyResources(ignoreSimpleButton, "ignoreSimpleButton");
            ignoreSimpleButton.LookAndFeel.SkinName = "CUI 30";
            ignoreSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            ignoreSimpleButton.Name = "ignoreSimpleButton";
            ignoreSimpleButton.Click += Button_Click;
            // 
            // noSimpleButton
            // 
            this.cuiButtonProvider1.SetButtonKind(noSimpleButton, ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(noSimpleButton, cuiColorScheme7);
            noSimpleButton.DialogResult = DialogResult.No;
            resources.ApplyResources(noSimpleButton, "noSimpleButton");
            noSimpleButton.LookAndFeel.SkinName = "CUI 30";
            noSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            noSimpleButton.Name = "noSimpleButton";
            noSimpleButton.Click += Button_Click;
            // 
            // yesSimpleButton
            // 
            this.cuiButtonProvider1.SetButtonKind(yesSimpleButton, ButtonKind.Primary);
            this.cuiStyleProvider.SetCUIColorScheme(yesSimpleButton, cuiColorScheme8);
            yesSimpleButton.DialogResult = DialogResult.Yes;
            resources.ApplyResources(yesSimpleButton, "yesSimpleButton");
            yesSimpleButton.LookAndFeel.SkinName = "CUI 30";
            yesSimpleButton.LookAndFeel.UseDefaultLookAndFeel = false;
            yesSimpleButton.Name = "yesSimpleButton";
            yesSimpleButton.Click += Button_Click;
            // 
            // errorLabelControl
            // 
            resources.ApplyResources(errorLabelControl, "errorLabelControl");
            this.cuiStyleProvider.SetCUIColorScheme(errorLabelControl, cuiColorScheme9);

            errorLabelControl.Name = "errorLabelControl";
            // 
            // detailsCheckButton
            // 
            this.cuiStyleProvider.SetCUIColorScheme(detailsCheckButton, cuiColorScheme10);
            resources.ApplyResources(detailsCheckButton, "detailsCheckButton");

            detailsCheckButton.Name = "detailsCheckButton";
            detailsCheckButton.CheckedChanged += DetailsCheckButtonCheckedChanged;
            // 
            // bottomPanel
            // 
            this.bottomPanel.BackColor = Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.bottomPanel.BorderColor = Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.bottomPanel.Controls.Add(flowLayoutPanel1);
            this.bottomPanel.Controls.Add(detailsMemoEdit);
            this.bottomPanel.Controls.Add(detailsCheckButton);
            this.cuiStyleProvider.SetCUIColorScheme(bottomPanel, cuiColorScheme11);
            resources.ApplyResources(bottomPanel, "bottomPanel");
            this.bottomPanel.HeaderColor = Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));

            this.bottomPanel.HeaderPanelHeight = 0;
            this.bottomPanel.Name = "bottomPanel";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(cancelSimpleButton);
            this.flowLayoutPanel1.Controls.Add(okSimpleButton);
            this.flowLayoutPanel1.Controls.Add(abortSimpleButton);
            this.flowLayoutPanel1.Controls.Add(retrySimpleButton);
            this.flowLayoutPanel1.Controls.Add(ignoreSimpleButton);
            this.flowLayoutPanel1.Controls.Add(noSimpleButton);
            this.flowLayoutPanel1.Controls.Add(yesSimpleButton);
            this.cuiStyleProvider.SetCUIColorScheme(flowLayoutPanel1, cuiColorScheme12);
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // detailsMemoEdit
            // 
            resources.ApplyResources(detailsMemoEdit, "detailsMemoEdit");
            this.cuiStyleProvider.SetCUIColorScheme(detailsMemoEdit, cuiColorScheme13);
            detailsMemoEdit.Name = "detailsMemoEdit";
            detailsMemoEdit.Properties.ReadOnly = true;
            // 
            // groupPanel1
            // 
            this.groupPanel1.BackColor = Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.groupPanel1.BorderColor = Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupPanel1.Controls.Add(tableLayoutPanel);
            this.cuiStyleProvider.SetCUIColorScheme(groupPanel1, cuiColorScheme14);
            resources.ApplyResources(groupPanel1, "groupPanel1");
            this.groupPanel1.HeaderColor = Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));

            this.groupPanel1.HeaderPanelHeight = 0;
            this.groupPanel1.Name = "groupPanel1";
            // 
            // tableLayoutPanel
            // 
            resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
            this.tableLayoutPanel.Controls.Add(errorLabelControl, 1, 0);
            this.tableLayoutPanel.Controls.Add(errorPictureBox, 0, 0);
            this.cuiStyleProvider.SetCUIColorScheme(tableLayoutPanel, cuiColorScheme15);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.groupPanel1);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme16);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.LookAndFeel.SkinName = "CUI 30";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DetailedMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += ExceptionFormLoad;
            ((ISupportInitialize)errorPictureBox).EndInit();
            this.bottomPanel.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)detailsMemoEdit.Properties).EndInit();
            this.groupPanel1.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
