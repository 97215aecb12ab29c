/*
 * Shows a touch-screen header that pairs a field label with a three-line memo input; the Label,
 * Text and PasswordMode properties read and write those two controls directly, after
 * InitializeComponent has built and styled them.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.DMCore.CUI.TouchScreen
{
	/// <summary>
	/// Reusable multiline header for CUI.
	/// </summary>
	[ToolboxItem(false)]
	public class MultiLineHeader : DevExpress.XtraEditors.XtraUserControl, IKeyboardHeader
	{
		/// <summary>
		/// PasswordMode reads true only when the memo's mask equals this character, so a different
		/// mask set elsewhere reads as false.
		/// </summary>
		const char PasswordChar = '*';
		const char DefaultChar = '\0';

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LabelControl lblFieldName;
		private DevExpress.XtraEditors.MemoEdit txtInput;
		private CUIStyleProvider cuiStyleProvider;

		/// <summary>
		/// constructor.
		/// </summary>
		public MultiLineHeader()
		{
			InitializeComponent();
		}

		/// <summary>
		/// sets and retrieves the Label.
		/// </summary>
		public string Label
		{
			get
			{
				return this.lblFieldName.Text;
			}
			set
			{
				this.lblFieldName.Text = value;
			}
		}
		/// <summary>
		/// sets and retrieves the content.
		/// </summary>
		public string Text
		{
			get
			{
				return this.txtInput.Text;
			}
			set
			{
				this.txtInput.Text = value;
				// SendKeys delivers the End key to whichever control has focus, so the caret moves
				// to the end of the new text only when the memo is focused.
				SendKeys.Send("{END}");
			}
		}
		/// <summary>
		/// Sets and retrieves if passwordmode is on or off.
		/// </summary>
		public bool PasswordMode
		{
			get
			{
				return (this.txtInput.Properties.PasswordChar == PasswordChar);
			}
			set
			{
				if (value)
				{
					this.txtInput.Properties.PasswordChar = PasswordChar;
				}
				else
				{
					// The null character switches masking off, so typed characters show as
					// entered.
					this.txtInput.Properties.PasswordChar = DefaultChar;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
			CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
			this.lblFieldName = new DevExpress.XtraEditors.LabelControl();
			this.txtInput = new DevExpress.XtraEditors.MemoEdit();
			this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
			((System.ComponentModel.ISupportInitialize)(this.txtInput.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblFieldName
			// 
			this.lblFieldName.Appearance.Font = new System.Drawing.Font("Arial", 16F);
			this.lblFieldName.Appearance.Options.UseFont = true;
			this.cuiStyleProvider.SetCUIColorScheme(this.lblFieldName, cuiColorScheme1);
			this.cuiStyleProvider.SetCUIFont(this.lblFieldName, "TabHeader");
			this.lblFieldName.Location = new System.Drawing.Point(3, 3);
			this.lblFieldName.Name = "lblFieldName";
			this.lblFieldName.Size = new System.Drawing.Size(105, 24);
			this.lblFieldName.TabIndex = 1;
			this.lblFieldName.Text = "Field Name";
			// 
			// txtInput
			// 
			this.txtInput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.cuiStyleProvider.SetCUIColorScheme(this.txtInput, cuiColorScheme2);
			this.cuiStyleProvider.SetCUIFont(this.txtInput, "TabHeader");
			this.txtInput.Location = new System.Drawing.Point(200, 1);
			this.txtInput.Name = "txtInput";
			this.txtInput.Properties.Appearance.Font = new System.Drawing.Font("Arial", 16F);
			this.txtInput.Properties.Appearance.Options.UseFont = true;
			this.txtInput.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Arial", 16F);
			this.txtInput.Properties.AppearanceDisabled.Options.UseFont = true;
			this.txtInput.Properties.AppearanceFocused.Font = new System.Drawing.Font("Arial", 16F);
			this.txtInput.Properties.AppearanceFocused.Options.UseFont = true;
			this.txtInput.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Arial", 16F);
			this.txtInput.Properties.AppearanceReadOnly.Options.UseFont = true;
			this.txtInput.Properties.LinesCount = 3;
			this.txtInput.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.txtInput.Size = new System.Drawing.Size(639, 83);
			this.txtInput.TabIndex = 0;
			// 
			// MultiLineHeader
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblFieldName);
			this.Controls.Add(this.txtInput);
			this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme3);
			this.Name = "MultiLineHeader";
			this.Size = new System.Drawing.Size(842, 87);
			((System.ComponentModel.ISupportInitialize)(this.txtInput.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
