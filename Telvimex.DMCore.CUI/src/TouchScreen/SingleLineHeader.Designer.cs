namespace Telvimex.DMCore.CUI.TouchScreen
{
    partial class SingleLineHeader
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            CUIColorScheme cuiColorScheme2 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme3 = new CUIColorScheme();
            CUIColorScheme cuiColorScheme1 = new CUIColorScheme();
            this.lblFieldName = new DevExpress.XtraEditors.LabelControl();
            this.txtInput = new DevExpress.XtraEditors.TextEdit();
            this.cuiStyleProvider = new CUIStyleProvider();
            ((System.ComponentModel.ISupportInitialize)(this.txtInput.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFieldName
            // 
            this.lblFieldName.Appearance.Font = new System.Drawing.Font("Arial", 16F);
            this.lblFieldName.Appearance.Options.UseFont = true;
            this.cuiStyleProvider.SetCUIColorScheme(this.lblFieldName, cuiColorScheme2);
            this.cuiStyleProvider.SetCUIFont(this.lblFieldName, "TabHeader");
            this.lblFieldName.Location = new System.Drawing.Point(3, 6);
            this.lblFieldName.Name = "lblFieldName";
            this.lblFieldName.Size = new System.Drawing.Size(105, 24);
            this.lblFieldName.TabIndex = 8;
            this.lblFieldName.Text = "Field Name";
            // 
            // txtInput
            // 
            this.txtInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cuiStyleProvider.SetCUIColorScheme(this.txtInput, cuiColorScheme3);
            this.cuiStyleProvider.SetCUIFont(this.txtInput, "TabHeader");
            this.txtInput.Location = new System.Drawing.Point(199, 3);
            this.txtInput.Name = "txtInput";
            this.txtInput.Properties.Appearance.Font = new System.Drawing.Font("Arial", 16F);
            this.txtInput.Properties.Appearance.Options.UseFont = true;
            this.txtInput.Properties.AppearanceDisabled.Font = new System.Drawing.Font("Arial", 16F);
            this.txtInput.Properties.AppearanceDisabled.Options.UseFont = true;
            this.txtInput.Properties.AppearanceFocused.Font = new System.Drawing.Font("Arial", 16F);
            this.txtInput.Properties.AppearanceFocused.Options.UseFont = true;
            this.txtInput.Properties.AppearanceReadOnly.Font = new System.Drawing.Font("Arial", 16F);
            this.txtInput.Properties.AppearanceReadOnly.Options.UseFont = true;
            this.txtInput.Size = new System.Drawing.Size(640, 31);
            this.txtInput.TabIndex = 0;
            // 
            // SingleLineHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.lblFieldName);
            this.cuiStyleProvider.SetCUIColorScheme(this, cuiColorScheme1);
            this.Name = "SingleLineHeader";
            this.Size = new System.Drawing.Size(842, 38);
            ((System.ComponentModel.ISupportInitialize)(this.txtInput.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblFieldName;
        private DevExpress.XtraEditors.TextEdit txtInput;
        private CUIStyleProvider cuiStyleProvider;
    }
}
