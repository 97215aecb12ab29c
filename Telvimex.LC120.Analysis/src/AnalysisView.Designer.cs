namespace Telvimex.LC120.Analysis
{
	partial class AnalysisView
	{
		private System.ComponentModel.IContainer components;
		private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
		private System.Windows.Forms.ContextMenuStrip cmAnalysis;
		private System.Windows.Forms.ToolStripMenuItem analysisSettings;
		private System.Windows.Forms.ToolStripMenuItem closeActiveAnalysisToolStripMenuItem;
		private Telvimex.LC120.Infrastructure.Common.Controls.TabWorkspace analysisTabWorkspace;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem oneSectionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem twoSectionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem threeSectionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fourSectionsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Telvimex.DMCore.CUI.CUIColorScheme cmAnalysisColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisView));
			Telvimex.DMCore.CUI.CUIColorScheme tabWorkspaceColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
			Telvimex.DMCore.CUI.CUIColorScheme viewColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
			this.cmAnalysis = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.analysisSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.oneSectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.twoSectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.threeSectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fourSectionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.closeActiveAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
			this.analysisTabWorkspace = new Telvimex.LC120.Infrastructure.Common.Controls.TabWorkspace();
			this.cmAnalysis.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.analysisTabWorkspace)).BeginInit();
			this.SuspendLayout();
			// 
			// cmAnalysis
			// 
			this.cuiStyleProvider.SetCUIColorScheme(this.cmAnalysis, cmAnalysisColorScheme);
			this.cmAnalysis.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.analysisSettings,
			this.toolStripSeparator2,
			this.viewToolStripMenuItem,
			this.toolStripSeparator1,
			this.closeActiveAnalysisToolStripMenuItem,
			this.renameToolStripMenuItem});
			this.cmAnalysis.Name = "cmAnalysis";
			resources.ApplyResources(this.cmAnalysis, "cmAnalysis");
			// 
			// analysisSettings
			// 
			this.analysisSettings.Name = "analysisSettings";
			resources.ApplyResources(this.analysisSettings, "analysisSettings");
			this.analysisSettings.Click += new System.EventHandler(this.AnalysisSettingsClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.oneSectionToolStripMenuItem,
			this.twoSectionsToolStripMenuItem,
			this.threeSectionsToolStripMenuItem,
			this.fourSectionsToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
			// 
			// oneSectionToolStripMenuItem
			// 
			this.oneSectionToolStripMenuItem.Name = "oneSectionToolStripMenuItem";
			resources.ApplyResources(this.oneSectionToolStripMenuItem, "oneSectionToolStripMenuItem");
			this.oneSectionToolStripMenuItem.Click += new System.EventHandler(this.OneSectionToolStripMenuItemClick);
			// 
			// twoSectionsToolStripMenuItem
			// 
			this.twoSectionsToolStripMenuItem.Name = "twoSectionsToolStripMenuItem";
			resources.ApplyResources(this.twoSectionsToolStripMenuItem, "twoSectionsToolStripMenuItem");
			this.twoSectionsToolStripMenuItem.Click += new System.EventHandler(this.TwoSectionsToolStripMenuItemClick);
			// 
			// threeSectionsToolStripMenuItem
			// 
			this.threeSectionsToolStripMenuItem.Name = "threeSectionsToolStripMenuItem";
			resources.ApplyResources(this.threeSectionsToolStripMenuItem, "threeSectionsToolStripMenuItem");
			this.threeSectionsToolStripMenuItem.Click += new System.EventHandler(this.ThreeSectionsToolStripMenuItemClick);
			// 
			// fourSectionsToolStripMenuItem
			// 
			this.fourSectionsToolStripMenuItem.Name = "fourSectionsToolStripMenuItem";
			resources.ApplyResources(this.fourSectionsToolStripMenuItem, "fourSectionsToolStripMenuItem");
			this.fourSectionsToolStripMenuItem.Click += new System.EventHandler(this.FourSectionsToolStripMenuItemClick);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// closeActiveAnalysisToolStripMenuItem
			// 
			this.closeActiveAnalysisToolStripMenuItem.Name = "closeActiveAnalysisToolStripMenuItem";
			resources.ApplyResources(this.closeActiveAnalysisToolStripMenuItem, "closeActiveAnalysisToolStripMenuItem");
			this.closeActiveAnalysisToolStripMenuItem.Click += new System.EventHandler(this.CloseActiveAnalysisToolStripMenuItemClick);
			// 
			// renameToolStripMenuItem
			// 
			this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
			resources.ApplyResources(this.renameToolStripMenuItem, "renameToolStripMenuItem");
			this.renameToolStripMenuItem.Click += new System.EventHandler(this.RenameToolStripMenuItemClick);
			// 
			// analysisTabWorkspace
			// 
			this.analysisTabWorkspace.AddNewTabImage = null;
			this.analysisTabWorkspace.Appearance.BackColor = System.Drawing.Color.FromArgb(195, 213, 233);
			this.analysisTabWorkspace.Appearance.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.analysisTabWorkspace.Appearance.Options.UseBackColor = true;
			this.analysisTabWorkspace.Appearance.Options.UseForeColor = true;
			tabWorkspaceColorScheme.Config = "Control.ActiveTab";
			this.cuiStyleProvider.SetCUIColorScheme(this.analysisTabWorkspace, tabWorkspaceColorScheme);
			resources.ApplyResources(this.analysisTabWorkspace, "analysisTabWorkspace");
			this.analysisTabWorkspace.LookAndFeel.SkinName = "CUI 30";
			this.analysisTabWorkspace.LookAndFeel.UseDefaultLookAndFeel = false;
			this.analysisTabWorkspace.Name = "analysisTabWorkspace";
			this.analysisTabWorkspace.HeaderRightClick += new System.EventHandler<Telvimex.LC120.Infrastructure.Common.Controls.HeaderClickEventArgs>(this.AnalysisTabWorkspaceHeaderRightClick);
			this.analysisTabWorkspace.SmartPartActivated += new System.EventHandler<Microsoft.Practices.CompositeUI.SmartParts.WorkspaceEventArgs>(this.AnalysisTabWorkspaceSmartPartActivated);
			// 
			// AnalysisView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.analysisTabWorkspace);
			this.cuiStyleProvider.SetCUIColorScheme(this, viewColorScheme);
			this.LookAndFeel.SkinName = "CUI 30";
			this.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Name = "AnalysisView";
			this.cmAnalysis.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.analysisTabWorkspace)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
