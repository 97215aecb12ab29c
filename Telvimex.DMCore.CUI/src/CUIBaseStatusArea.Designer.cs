namespace Telvimex.DMCore.CUI
{
    partial class CUIBaseStatusArea
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CUIBaseStatusArea));
            this.Status3Label = new System.Windows.Forms.Label();
            this.Status4Label = new System.Windows.Forms.Label();
            this.StatusPictureBox = new System.Windows.Forms.PictureBox();
            this.Status2Label = new System.Windows.Forms.Label();
            this.Status1Label = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.progressBar = new DevExpress.XtraEditors.ProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.StatusPictureBox)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // Status3Label
            // 
            this.Status3Label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Status3Label.AutoEllipsis = true;
            this.Status3Label.AutoSize = true;
            this.Status3Label.Font = new System.Drawing.Font("Arial", 12F);
            this.Status3Label.ForeColor = System.Drawing.Color.FromArgb(47, 73, 111);
            this.Status3Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Status3Label.Location = new System.Drawing.Point(401, 15);
            this.Status3Label.Name = "Status3Label";
            this.Status3Label.Size = new System.Drawing.Size(65, 18);
            this.Status3Label.TabIndex = 3;
            this.Status3Label.Text = "Status 3";
            this.Status3Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Status4Label
            // 
            this.Status4Label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Status4Label.AutoEllipsis = true;
            this.Status4Label.AutoSize = true;
            this.Status4Label.Font = new System.Drawing.Font("Arial", 12F);
            this.Status4Label.ForeColor = System.Drawing.Color.FromArgb(47, 73, 111);
            this.Status4Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Status4Label.Location = new System.Drawing.Point(401, 64);
            this.Status4Label.Name = "Status4Label";
            this.Status4Label.Size = new System.Drawing.Size(65, 18);
            this.Status4Label.TabIndex = 2;
            this.Status4Label.Text = "Status 4";
            this.Status4Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // StatusPictureBox
            // 
            this.StatusPictureBox.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.StatusPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.StatusPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("StatusPictureBox.Image")));
            this.StatusPictureBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.StatusPictureBox.Location = new System.Drawing.Point(875, 34);
            this.StatusPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.StatusPictureBox.Name = "StatusPictureBox";
            this.tableLayoutPanel1.SetRowSpan(this.StatusPictureBox, 2);
            this.StatusPictureBox.Size = new System.Drawing.Size(55, 29);
            this.StatusPictureBox.TabIndex = 4;
            this.StatusPictureBox.TabStop = false;
            // 
            // Status2Label
            // 
            this.Status2Label.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.Status2Label.AutoEllipsis = true;
            this.Status2Label.AutoSize = true;
            this.Status2Label.Font = new System.Drawing.Font("Arial", 12F);
            this.Status2Label.ForeColor = System.Drawing.Color.FromArgb(47, 73, 111);
            this.Status2Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Status2Label.Location = new System.Drawing.Point(3, 64);
            this.Status2Label.Name = "Status2Label";
            this.Status2Label.Size = new System.Drawing.Size(65, 18);
            this.Status2Label.TabIndex = 6;
            this.Status2Label.Text = "Status 2";
            this.Status2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Status1Label
            // 
            this.Status1Label.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.Status1Label.AutoEllipsis = true;
            this.Status1Label.AutoSize = true;
            this.Status1Label.Font = new System.Drawing.Font("Arial", 12F);
            this.Status1Label.ForeColor = System.Drawing.Color.FromArgb(47, 73, 111);
            this.Status1Label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.Status1Label.Location = new System.Drawing.Point(3, 15);
            this.Status1Label.Name = "Status1Label";
            this.Status1Label.Size = new System.Drawing.Size(65, 18);
            this.Status1Label.TabIndex = 5;
            this.Status1Label.Text = "Status 1";
            this.Status1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33332F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33334F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.Controls.Add(this.Status1Label, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Status3Label, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.Status4Label, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.Status2Label, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.StatusPictureBox, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblProgress, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.progressBar, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(930, 98);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.lblProgress.AutoEllipsis = true;
            this.lblProgress.AutoSize = true;
            this.lblProgress.Font = new System.Drawing.Font("Arial", 12F);
            this.lblProgress.ForeColor = System.Drawing.Color.FromArgb(47, 73, 111);
            this.lblProgress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProgress.Location = new System.Drawing.Point(729, 64);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(137, 18);
            this.lblProgress.TabIndex = 3;
            this.lblProgress.Text = "ProgressMessage";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblProgress.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(582, 15);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(284, 18);
            this.progressBar.TabIndex = 7;
            this.progressBar.Visible = false;
            // 
            // CUIBaseStatusArea
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CUIBaseStatusArea";
            this.Size = new System.Drawing.Size(930, 98);
            ((System.ComponentModel.ISupportInitialize)(this.StatusPictureBox)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected System.Windows.Forms.Label Status1Label;
        protected System.Windows.Forms.Label Status2Label;
        protected System.Windows.Forms.Label Status3Label;
        protected System.Windows.Forms.Label Status4Label;
        private System.Windows.Forms.PictureBox StatusPictureBox;
        private System.ComponentModel.Container components;
        protected System.Windows.Forms.Label lblProgress;
        protected DevExpress.XtraEditors.ProgressBarControl progressBar;
        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
