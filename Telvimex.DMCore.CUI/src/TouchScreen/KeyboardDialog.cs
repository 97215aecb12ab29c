/*
 * Shows the on-screen keyboard in a modal dialog with OK and Cancel buttons and returns the typed
 * text through EnteredText. Label, EnteredText and PasswordMode go straight through to the
 * keyboard control, while IsMultiLine also resizes the form. The dialog closes either through the
 * buttons' DialogResult values or, in single-line mode, when the keyboard reports Enter; that
 * handler is attached once the form loads.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;
using Telvimex.DMCore.CUI;

namespace Telvimex.DMCore.CUI.TouchScreen
{
    public class KeyboardDialog : CUIBaseForm
    {
        private OnScreenKeyboard onScreenKeyboard;
        private SimpleButton btnOk;
        private CUIButtonProvider cuiButtonProvider;
        private SimpleButton btnCancel;


        /// <summary>
        /// Both buttons carry a DialogResult, and AcceptButton and CancelButton map them to Enter
        /// and Escape on the form; AllowFocus false means clicking them does not take focus for the
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            this.onScreenKeyboard = new Telvimex.DMCore.CUI.TouchScreen.OnScreenKeyboard();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.cuiButtonProvider = new Telvimex.DMCore.CUI.CUIButtonProvider();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // onScreenKeyboard
            // 
            this.onScreenKeyboard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            this.cuiStyleProvider.SetCUIColorScheme(this.onScreenKeyboard, cuiColorScheme1);
            this.onScreenKeyboard.IsMultiLine = false;
            this.onScreenKeyboard.Label = "Field Name";
            this.onScreenKeyboard.Location = new System.Drawing.Point(0, -1);
            this.onScreenKeyboard.Margin = new System.Windows.Forms.Padding(4);
            this.onScreenKeyboard.Name = "onScreenKeyboard";
            this.onScreenKeyboard.Padding = new System.Windows.Forms.Padding(16, 12, 16, 12);
            this.onScreenKeyboard.PasswordMode = false;
            this.onScreenKeyboard.Size = new System.Drawing.Size(1196, 429);
            this.onScreenKeyboard.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.AllowFocus = false;
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Appearance.Font = new System.Drawing.Font("Arial", 16F);
            this.btnOk.Appearance.Options.UseFont = true;
            this.cuiButtonProvider.SetButtonKind(this.btnOk, Telvimex.DMCore.CUI.ButtonKind.Close);
            this.cuiButtonProvider.SetButtonSize(this.btnOk, "Large");
            CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
            this.cuiStyleProvider.SetCUIColorScheme(this.btnOk, cuiColorScheme2);
            this.cuiStyleProvider.SetCUIFont(this.btnOk, "TabHeader");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(905, 451);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(132, 44);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.AllowFocus = false;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Appearance.Font = new System.Drawing.Font("Arial", 16F);
            this.btnCancel.Appearance.Options.UseFont = true;
            this.cuiButtonProvider.SetButtonKind(this.btnCancel, Telvimex.DMCore.CUI.ButtonKind.Close);
            this.cuiButtonProvider.SetButtonSize(this.btnCancel, "Large");
            CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
            this.cuiStyleProvider.SetCUIColorScheme(this.btnCancel, cuiColorScheme3);
            this.cuiStyleProvider.SetCUIFont(this.btnCancel, "TabHeader");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(1043, 451);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(132, 44);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // KeyboardDialog
            // 
            this.AcceptButton = this.btnOk;
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
            this.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(1199, 507);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.onScreenKeyboard);
            CUIColorScheme cuiColorScheme4  = new CUIColorScheme();
            cuiColorScheme4.Config = "Control.GroupLevel2" ;
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme4);
            this.Name = "KeyboardDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new System.EventHandler(this.KeyboardDialog_Load);
            this.ResumeLayout(false);

        }




        #region Properties
        /// <summary>
        /// Text that will be displayed above the data edit box.  Also used as the 
        /// form's caption text
        /// </summary>
        public string Label 
        {
            get
            {
                return onScreenKeyboard.Label;
            }
            set
            {
                onScreenKeyboard.Label = value;
            }
        }

        /// <summary>
        /// Text entered in the data edit box.
        /// </summary>
        public string EnteredText
        {
            get
            {
                return onScreenKeyboard.Text;
            }
            set
            {
                onScreenKeyboard.Text = value;
            }
        }

        /// <summary>
        /// Single or multi line entry used.
        /// </summary>
        public bool IsMultiLine
        {
            get
            {
                return onScreenKeyboard.IsMultiLine;
            }
            set
            {
                onScreenKeyboard.IsMultiLine = value;

                // Multi-line entry gets 50 more pixels of form height (550 instead of 500);
                // because the keyboard is anchored on all four sides, it grows with the form.
                if (value == true)
                {
                    this.Height = 550;
                }
                else
                {
                    this.Height = 500;
                }
            }
        }

        /// <summary>
        /// Controls whether or not data display is shown in clear text or hidden.  
        /// Valid when in single line mode only.
        /// </summary>
        public bool PasswordMode
        {
            get
            {
                return onScreenKeyboard.PasswordMode;
            }
            set
            {
                onScreenKeyboard.PasswordMode = value;
            }
        }



        #endregion //Properties

        #region Construction
        /// <summary>
        /// Default constructor
        /// </summary>
        public KeyboardDialog() : base()
        {
            InitializeComponent();
            
        }


        /// <summary>
        /// Constructor that allows setting of the field label, password mode switch
        /// and multi-line switch.
        /// </summary>
        /// <param name="aLabel">The text to be displayed and also used as the form caption</param>
        /// <param name="aPasswordMode">Switch to blank characters</param>
        /// <param name="aMultiline">Switch between single and multiline edit</param>
        public KeyboardDialog(string aLabel, bool aPasswordMode, bool aMultiline) : this()
        {
            // The chained this() runs InitializeComponent first, so the keyboard control already
            // exists when these setters reach it.
            Label = aLabel;
            PasswordMode = aPasswordMode;
            IsMultiLine = aMultiline;
         }
        #endregion //Construction



        #region Virtual Keyboard Event Handling
        /// <summary>
        /// Handle the enter key being pressed in the
        /// keyboard control. Equates to the OK button being pressed
        /// unless in multiline mode when this event is ignored.
        /// </summary>
        private void OnScreenKeyboard_EnterPressed(object sender, EventArgs e)
        {
            // In multi-line mode the event is ignored and the dialog stays open, so only the
            // buttons or Escape can close it.
            if (IsMultiLine == false)
            {
                // An equivalent of the Ok button pressed
                this.DialogResult = DialogResult.OK;
                // DialogResult is set before Close so that ShowDialog returns OK, just as it does
                // for the OK button.
                this.Close();
            }
        }
        #endregion Virtual Keyboard Event Handling

        private void KeyboardDialog_Load(object sender, EventArgs e)
        {
            // The handler is attached in Load rather than in InitializeComponent, so Enter presses
            // have no effect before the form has loaded.
            onScreenKeyboard.EnterPressed += new EventHandler(OnScreenKeyboard_EnterPressed);
        }

    }
}
