/*
 * Shows a message box whose text, icon and buttons are stored by the constructors but laid out
 * only in OnLoad. OnLoad calls SetMessage, SetIcon, SetButtons and AlignMsgControls in that order,
 * because the last call reads the text area size, the icon image and the button row width that the
 * first three leave behind. The constructor that takes a code and date also shows an info panel
 * and a single OK button. OnClosing keeps the form open until a DialogResult has been set, so
 * closing normally goes through one of the generated buttons.
 */
namespace Telvimex.DMCore.CUI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    public class CUIMessageBoxBaseForm : CUIBaseForm
    {
        /// <summary>
        /// Left offset, in pixels, of the first button; SetButtons resets fbtnX to it.
        /// </summary>
        private int firstButtonLeft = 15;
        /// <summary>
        /// Gap between buttons, also added once after the last button.
        /// </summary>
        private int buttonSpaceX = 8;
        /// <summary>
        /// Top offset of each button inside pnlButtons; OnLoad sets it to 0 when the info panel is
        /// shown.
        /// </summary>
        private int buttonSpaceY = 8;
        /// <summary>
        /// X position for the next button. After SetButtons it holds the width the whole button row
        /// needs, which AlignMsgControls compares with the form width.
        /// </summary>
        private int fbtnX;
        private MessageBoxDefaultButton fDefaultButton;
        private MessageBoxButtons fButtons;
        private MessageBoxIcon fIcon;
        private string fMessage;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox imgIcon;
        private DevExpress.XtraEditors.XtraScrollableControl scrText;
        private DevExpress.XtraEditors.LabelControl lblText;
        private System.Windows.Forms.Panel pnlButtons;
        public CUIButtonProvider cuiButtonProvider;
        private Panel pnlInfo;
        private LabelControl lblDateStatic;
        private LabelControl lblCodeStatic;
        private LabelControl lblDate;
        private XtraScrollableControl scrCode;
        private LabelControl lblCode;

        public CUIMessageBoxBaseForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Never assigns fDefaultButton, so it keeps its default value, Button1; the OK-only branch
        /// of SetButtons makes OK the default anyway.
        /// </summary>
        public CUIMessageBoxBaseForm(string text, string code, DateTime date, MessageBoxIcon icon, string caption)
            : this()
        {
            pnlInfo.Visible = true;
            Text = caption;
            fMessage = text;
            fIcon = icon;
            // Formatted with the current culture's default date and time pattern.
            lblDate.Text = date.ToString();
            lblCode.Text = code;
            fButtons = MessageBoxButtons.OK;
        }

        public CUIMessageBoxBaseForm(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
            : this()
        {
            fMessage = text;
            Text = caption;
            fButtons = buttons;
            fIcon = icon;
            fDefaultButton = defaultButton;
        }

        /// <summary>
        /// Places one button at fbtnX and advances fbtnX by its width plus buttonSpaceX. For
        /// example, with fbtnX 15, an 80-pixel button and a gap of 8, the next button starts at
        /// 103.
        /// </summary>
        private void AddButton(string caption, DialogResult result, bool defaultButton)
        {
            SimpleButton newButton = new SimpleButton();
            newButton.Font = CUIFont.FromName("Button");
            newButton.Size = CUIButtonSize.FromName("Default");
            newButton.Text = caption;
            newButton.DialogResult = result;
            if (newButton.DialogResult != DialogResult.None)
            {
                cuiButtonProvider.SetButtonKind(newButton, ButtonKind.Close);
            }
            // Modal is read while OnLoad runs. Only on a form that is not modal does the click
            // handler call Close itself.
            if (!Modal)
            {
                newButton.Click += new EventHandler(buttonClicked);
            }
            newButton.Location = new Point(fbtnX, buttonSpaceY);
            pnlButtons.Controls.Add(newButton);

            // Escape is mapped to the last Cancel button added; button sets without Cancel leave
            // CancelButton as it was.
            if (newButton.DialogResult == DialogResult.None || newButton.DialogResult == DialogResult.Cancel)
            {
                CancelButton = newButton;
            }
            // Only the button whose position matches fDefaultButton becomes AcceptButton and takes
            // focus. If fDefaultButton names a position past the last button, for example Button3
            // with YesNo, no AcceptButton is set.
            if (defaultButton)
            {
                AcceptButton = newButton;
                newButton.Select();
            }
            fbtnX += newButton.Width + buttonSpaceX;
        }

        private void buttonClicked(object sender, EventArgs e)
        {
            Close();
        }

        private void SetButtons(MessageBoxButtons value)
        {
            // Disposing a control removes it from its parent's Controls, so index 0 always holds
            // the next remaining button until the collection is empty.
            while (pnlButtons.Controls.Count > 0)
            {
                pnlButtons.Controls[0].Dispose();
            }
            fbtnX = firstButtonLeft;
            switch (value)
            {
                case MessageBoxButtons.OKCancel:
                    AddButton(CUIMessageBoxBaseForm_Resources.OK, DialogResult.OK, fDefaultButton == MessageBoxDefaultButton.Button1);
                    AddButton(CUIMessageBoxBaseForm_Resources.Cancel, DialogResult.Cancel, fDefaultButton == MessageBoxDefaultButton.Button2);
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    AddButton(CUIMessageBoxBaseForm_Resources.Abort, DialogResult.Abort, fDefaultButton == MessageBoxDefaultButton.Button1);
                    AddButton(CUIMessageBoxBaseForm_Resources.Retry, DialogResult.Retry, fDefaultButton == MessageBoxDefaultButton.Button2);
                    AddButton(CUIMessageBoxBaseForm_Resources.Ignore, DialogResult.Ignore, fDefaultButton == MessageBoxDefaultButton.Button3);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    AddButton(CUIMessageBoxBaseForm_Resources.Yes, DialogResult.Yes, fDefaultButton == MessageBoxDefaultButton.Button1);
                    AddButton(CUIMessageBoxBaseForm_Resources.No, DialogResult.No, fDefaultButton == MessageBoxDefaultButton.Button2);
                    AddButton(CUIMessageBoxBaseForm_Resources.Cancel, DialogResult.Cancel, fDefaultButton == MessageBoxDefaultButton.Button3);
                    break;
                case MessageBoxButtons.YesNo:
                    AddButton(CUIMessageBoxBaseForm_Resources.Yes, DialogResult.Yes, fDefaultButton == MessageBoxDefaultButton.Button1);
                    AddButton(CUIMessageBoxBaseForm_Resources.No, DialogResult.No, fDefaultButton == MessageBoxDefaultButton.Button2);
                    break;
                case MessageBoxButtons.RetryCancel:
                    AddButton(CUIMessageBoxBaseForm_Resources.Retry, DialogResult.Retry, fDefaultButton == MessageBoxDefaultButton.Button1);
                    AddButton(CUIMessageBoxBaseForm_Resources.Cancel, DialogResult.Cancel, fDefaultButton == MessageBoxDefaultButton.Button2);
                    break;
                default:
                    AddButton(CUIMessageBoxBaseForm_Resources.OK, DialogResult.OK, true);
                    break;
            }
            // Trailing padding completes the row width. With two 80-pixel buttons the total is 15
            // + 88 + 88 + 8 = 199.
            fbtnX += buttonSpaceX;
        }

        /// <summary>
        /// Normalizes line breaks, sizes the label to its text, then limits the scroll area to half
        /// the primary screen's width and height.
        /// </summary>
        private void SetMessage(string value)
        {
            int minWidth = Screen.PrimaryScreen.Bounds.Width/2;
            int maxHeight = Screen.PrimaryScreen.Bounds.Height/2;
            // Null or empty text gives an empty label.
            string s = "";
            if (!String.IsNullOrEmpty(value))
            {
                // Turning every LF into CRLF makes an existing CRLF into CR CR LF; the next
                // Replace turns that back into CRLF.
                s = value.Replace("\n", "\r\n");
                s = s.Replace("\r\r", "\r");
            }
            lblText.Text = s;
            // Vertical autosize lets CalcBestSize measure the text; autosize is switched off
            // afterwards so the width can be set by hand below.
            lblText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            lblText.Size = lblText.CalcBestSize();
            lblText.AutoSizeMode = LabelAutoSizeMode.None;
            // Example: on a screen 1920 pixels wide, minWidth is 960. A 1000-pixel label is cut to
            // 930 and scrText is set to 960, while a 400-pixel label gives scrText a width of 430.
            if (lblText.Width + 30 > minWidth)
            {
                lblText.Width = minWidth - 30;                
                scrText.Width = minWidth;
            }
            else
            {
                scrText.Width = lblText.Width + 30;                
            }
            // Text taller than half the screen keeps its full height inside scrText, which is
            // limited to maxHeight.
            if (lblText.Height > maxHeight)
            {
                scrText.Height = maxHeight;
            }
            else
            {
                scrText.Height = lblText.Height;
            }
        }

        /// <summary>
        /// Any icon value not matched here, such as None, leaves the image null, and
        /// AlignMsgControls then moves the text into the icon's place.
        /// </summary>
        private void SetIcon(MessageBoxIcon value)
        {
            Image newIcon = null;
            switch (value)
            {                    
                case MessageBoxIcon.Hand: // MessageBoxIcon.Error, MessageBoxIcon.Stop
                    newIcon = CUIMessageBoxBaseForm_Resources.IMG_ERROR;
                    break;
                case MessageBoxIcon.Exclamation: // MessageBoxIcon.Warning
                    newIcon = CUIMessageBoxBaseForm_Resources.IMG_WARNING;
                    break;
                case MessageBoxIcon.Asterisk:
                    newIcon = CUIMessageBoxBaseForm_Resources.IMG_INFORMATION;
                    break;
                case MessageBoxIcon.Question:
                    newIcon = CUIMessageBoxBaseForm_Resources.IMG_CONFIRMATION;
                    break;
            }
            // Bitmaps are made transparent before display; any other Image is shown unchanged.
            if (newIcon is Bitmap)
            {
                Bitmap bmp = (Bitmap)newIcon;
                bmp.MakeTransparent();
                imgIcon.Image = bmp;
            }
            else
            {
                imgIcon.Image = newIcon;
            }
        }

        /// <summary>
        /// Sizes the form around the taller of icon and text and centers the shorter one against it
        /// vertically. It then fits the width to the text and shifts the buttons right.
        /// </summary>
        private void AlignMsgControls()
        {
            if (imgIcon.Image == null)
            {
                scrText.Left = imgIcon.Left;
            }

            if (scrText.Height > imgIcon.Height)
            {
                // Example: with scrText top 20 and height 100, a 48-pixel icon, info panel height
                // 0 and button panel height 40, Height becomes 20 + 100 + 36 + 0 + 40 + 6 = 202,
                // and the icon moves down by 26.
                Height = scrText.Top + scrText.Height + 36 + pnlInfo.Height + pnlButtons.Height + 6;
                imgIcon.Top += (scrText.Height - imgIcon.Height)/2;
            }
            else
            {
                Height = imgIcon.Top + imgIcon.Height + 36 + pnlInfo.Height + pnlButtons.Height + 6;
                scrText.Top += (imgIcon.Height - scrText.Height)/2;
            }

            // The form widens to hold the text plus 12 pixels; otherwise the text area stretches
            // to the existing width.
            if (Width < scrText.Left + scrText.Width + 12)
            {
                Width = scrText.Left + scrText.Width + 12;
            }
            else
            {
                scrText.Width = Width - scrText.Left - 12;
            }
            // Moves every button right by the spare width. With Width 400 and fbtnX 199, each
            // button moves by 201.
            if (Width > fbtnX)
            {
                int moveDist = Width - fbtnX;
                
                for (int i = 0; i < pnlButtons.Controls.Count; i++)
                {
                    pnlButtons.Controls[i].Left = pnlButtons.Controls[i].Left + moveDist;
                }
                Width = Width;
            }
            else
            {
                // If the button row is wider than the form, the form widens to fbtnX.
                Width = fbtnX;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // buttonSpaceY must change before SetButtons runs, because AddButton reads it for each
            // button's top. A zero height for the hidden info panel keeps it out of the height
            // sums in AlignMsgControls.
            if (pnlInfo.Visible)
            {                
                pnlButtons.Height -= buttonSpaceY;
                buttonSpaceY = 0;       
            }     
            else
            {
                pnlInfo.Height = 0;
            }
           
            SetMessage(fMessage);
            SetIcon(fIcon);
            SetButtons(fButtons);                        
            AlignMsgControls();
            // Centers again, because AlignMsgControls has just changed the size.
            if (StartPosition == FormStartPosition.CenterScreen)
            {
                CenterToScreen();
            }                
            // Called last, so Load handlers see the finished layout.
            base.OnLoad(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // The close is cancelled while DialogResult is still None, so the form closes only
            // once a result has been set.
            if (DialogResult == DialogResult.None)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            CUIColorScheme cUIColorScheme1 = new CUIColorScheme();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUIMessageBoxBaseForm));
            CUIColorScheme cUIColorScheme2 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme3 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme4 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme5 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme6 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme7 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme8 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme9 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme10 = new CUIColorScheme();
            CUIColorScheme cUIColorScheme11 = new CUIColorScheme();
            this.imgIcon = new System.Windows.Forms.PictureBox();
            this.scrText = new DevExpress.XtraEditors.XtraScrollableControl();
            this.lblText = new DevExpress.XtraEditors.LabelControl();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.cuiButtonProvider = new CUIButtonProvider();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.lblCode = new DevExpress.XtraEditors.LabelControl();
            this.scrCode = new DevExpress.XtraEditors.XtraScrollableControl();
            this.lblDate = new DevExpress.XtraEditors.LabelControl();
            this.lblDateStatic = new DevExpress.XtraEditors.LabelControl();
            this.lblCodeStatic = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.imgIcon)).BeginInit();
            this.scrText.SuspendLayout();
            this.pnlInfo.SuspendLayout();
            this.scrCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgIcon
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.imgIcon, cUIColorScheme1);
            resources.ApplyResources(this.imgIcon, "imgIcon");
            this.imgIcon.Name = "imgIcon";
            this.imgIcon.TabStop = false;
            // 
            // scrText
            // 
            this.scrText.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.scrText.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this.scrText.Appearance.Options.UseBackColor = true;
            this.scrText.Appearance.Options.UseForeColor = true;
            this.scrText.Controls.Add(this.lblText);
            this.cuiStyleProvider.SetCUIColorScheme(this.scrText, cUIColorScheme2);
            resources.ApplyResources(this.scrText, "scrText");
            this.scrText.Name = "scrText";
            // 
            // lblText
            // 
            this.lblText.Appearance.Font = new System.Drawing.Font("Arial", 11F);
            this.lblText.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblText.Appearance.Options.UseFont = true;
            this.lblText.Appearance.Options.UseForeColor = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.lblText, cUIColorScheme3);
            this.cuiStyleProvider.SetCUIFont(this.lblText, "Default");
            resources.ApplyResources(this.lblText, "lblText");
            this.lblText.Name = "lblText";
            // 
            // pnlButtons
            // 
            this.cuiStyleProvider.SetCUIColorScheme(this.pnlButtons, cUIColorScheme4);
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Name = "pnlButtons";
            // 
            // pnlInfo
            // 
            this.pnlInfo.Controls.Add(this.scrCode);
            this.pnlInfo.Controls.Add(this.lblDate);
            this.pnlInfo.Controls.Add(this.lblDateStatic);
            this.pnlInfo.Controls.Add(this.lblCodeStatic); 
            this.cuiStyleProvider.SetCUIColorScheme(this.pnlInfo, cUIColorScheme5);
            resources.ApplyResources(this.pnlInfo, "pnlInfo");
            this.pnlInfo.Name = "pnlInfo";
            // 
            // scrCode
            // 
            resources.ApplyResources(this.scrCode, "scrCode");
            this.scrCode.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.scrCode.Appearance.ForeColor = System.Drawing.Color.Transparent;
            this.scrCode.Appearance.Options.UseBackColor = true;
            this.scrCode.Appearance.Options.UseForeColor = true;
            this.scrCode.Controls.Add(this.lblCode);
            this.cuiStyleProvider.SetCUIColorScheme(this.scrCode, cUIColorScheme6);
            this.scrCode.Name = "scrCode";
            // 
            // lblCode
            // 
            this.lblCode.Appearance.Font = new System.Drawing.Font("Arial", 11F);
            this.lblCode.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblCode.Appearance.Options.UseFont = true;
            this.lblCode.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblCode, "lblCode");
            this.cuiStyleProvider.SetCUIColorScheme(this.lblCode, cUIColorScheme7);
            this.cuiStyleProvider.SetCUIFont(this.lblCode, "Default");
            this.lblCode.Name = "lblCode";
            // 
            // lblDate
            // 
            this.lblDate.Appearance.Font = new System.Drawing.Font("Arial", 11F);
            this.lblDate.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblDate.Appearance.Options.UseFont = true;
            this.lblDate.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this.lblDate, "lblDate");
            this.cuiStyleProvider.SetCUIColorScheme(this.lblDate, cUIColorScheme8);
            this.cuiStyleProvider.SetCUIFont(this.lblDate, "Default");
            this.lblDate.Name = "lblDate";
            // 
            // lblDateStatic
            // 
            this.lblDateStatic.Appearance.Font = new System.Drawing.Font("Arial", 11F);
            this.lblDateStatic.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblDateStatic.Appearance.Options.UseFont = true;
            this.lblDateStatic.Appearance.Options.UseForeColor = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.lblDateStatic, cUIColorScheme9);
            this.cuiStyleProvider.SetCUIFont(this.lblDateStatic, "Default");
            resources.ApplyResources(this.lblDateStatic, "lblDateStatic");
            this.lblDateStatic.Name = "lblDateStatic"; 
            // 
            // lblCodeStatic
            // 
            this.lblCodeStatic.Appearance.Font = new System.Drawing.Font("Arial", 11F);
            this.lblCodeStatic.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblCodeStatic.Appearance.Options.UseFont = true;
            this.lblCodeStatic.Appearance.Options.UseForeColor = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.lblCodeStatic, cUIColorScheme10);
            this.cuiStyleProvider.SetCUIFont(this.lblCodeStatic, "Default");
            resources.ApplyResources(this.lblCodeStatic, "lblCodeStatic");
            this.lblCodeStatic.Name = "lblCodeStatic";
            // 
            // $this
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
            this.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.scrText);
            this.Controls.Add(this.imgIcon);
            cUIColorScheme11.Config = "Control.GroupLevel1";
            this.cuiStyleProvider.SetCUIColorScheme(this, cUIColorScheme11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "CUIMessageBoxBaseForm";  
            ((System.ComponentModel.ISupportInitialize)(this.imgIcon)).EndInit();
            this.scrText.ResumeLayout(false);
            this.scrText.PerformLayout();
            this.pnlInfo.ResumeLayout(false);
            this.pnlInfo.PerformLayout();
            this.scrCode.ResumeLayout(false);
            this.scrCode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout(); 

        }
        #endregion
    }
}
