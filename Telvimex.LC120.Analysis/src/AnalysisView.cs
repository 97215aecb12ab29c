/*
 * Hosts analysis tabs in a tab workspace and lets the user open, close and rename analyses and
 * switch the active analysis between one and four sections through a right-click menu. Anything
 * that needs state goes to the presenter injected through the Presenter property, which must be
 * set before OnLoad calls OnViewReady. The two command names are routed to public handlers by
 * attribute. The toolbar is rebuilt through the shell extension service whenever a smart part is
 * activated or an analysis is closed. Leaving a tab whose Tag is an AnalysisInstanceInfo raises
 * AnalysisLoosingFocus with that instance's id.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using CABDevExpress.Workspaces;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Telvimex.DMCore.CUI;
using Telvimex.LC120.Analysis.Dialogs;
using Telvimex.LC120.Analysis.Interface;
using Telvimex.LC120.Infrastructure.Common.Controls;
using LayoutView = Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Analysis.Properties;
using Telvimex.LC120.Infrastructure.Interface.Services;

namespace Telvimex.LC120.Analysis
{
	[SmartPart]
	public partial class AnalysisView : XtraUserControl, IAnalysisView, IToolBoxSensitiveItemsManager
	{
        
		#region Fields

		/// <summary>
		/// Assigned only through the Presenter setter; OnLoad, Initialize and the command handlers
		/// dereference it, so injection must happen first.
		/// </summary>
		private AnalysisViewPresenter _presenter;

		/// <summary>
		/// Raised for the page being left, carrying the id taken from that page's
		/// AnalysisInstanceInfo tag.
		/// </summary>
		public event EventHandler<AnalysisLoosingFocusEventArgs> AnalysisLoosingFocus;

		#endregion


		#region Public Methods

		public AnalysisView()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			_presenter.OnViewReady();
			base.OnLoad(e);//in the very end.

			// Subscribed only after base.OnLoad, so page changes made while loading raise no
			// AnalysisLoosingFocus.
			analysisTabWorkspace.SelectedPageChanging += AnalysisTabWorkspaceSelectedPageChanging;
		}

		/// <summary>
		/// Runs both from the toolbar command and directly; without raw data, or with more than 50
		/// tabs open, only a message is shown. With 50 tabs the check still passes, so a 51st tab
		/// can be opened; with 51 it is refused.
		/// </summary>
		[CommandHandler("OpenNewAnalysisCommand")]
		public void AnalysisTabWorkspaceNewTabRequested(object sender, EventArgs e)
		{
			if (HasRawData)
			{
				//That's a temporary fix to prevent a crash until we know how many rawdata module instances can be loaded.
				if (analysisTabWorkspace.TabPages.Count <= 50)
				{
					// The dialog lists the presenter's names; on OK the presenter gets a fresh
					// GUID string as the instance id and the current local time, with the last two
					// arguments null.
					using (var findAnalysis = new ChooseAnalysis(_presenter.AvailableAnalysisNames))
					{
						findAnalysis.StartPosition = FormStartPosition.CenterParent;
						if (findAnalysis.ShowDialog() == DialogResult.OK)
							_presenter.AddAnalysis(findAnalysis.SelectedModuleId, findAnalysis.TabName, Guid.NewGuid().ToString(),DateTime.Now, null, null);
					}
				}
				else
				{
					XtraMessageBox.Show(LookAndFeel, Properties.Resources.MaximumNumberOfAnalysisMessage, Properties.Resources.GenericMessageCaption,
										MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
			{
				XtraMessageBox.Show(LookAndFeel, Properties.Resources.NoMeasuredDataMessage, Properties.Resources.GenericMessageCaption,
										MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		[CommandHandler("CloseAnalysisCommand")]
		public void CloseActiveAnalysisToolStripMenuItemClick(object sender, EventArgs e)
		{
			// Removal happens only on Yes; the toolbar is then rebuilt so the delete button
			// disappears once no tab is left.
			if (XtraMessageBox.Show(LookAndFeel, String.Format(CultureInfo.CurrentCulture, UserMessages.DeleteTab, analysisTabWorkspace.SelectedTabPage.Text),
										   UserMessages.DeleteTabCaption,
										   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
										   == DialogResult.Yes)
			{
				_presenter.RemoveAnalysis(analysisTabWorkspace.SelectedTabPage);
				ManageContentSensitiveItems();
			}
		}

		#endregion


		/// <summary>
		/// Does nothing unless the active smart part implements INotificationsReceiver.
		/// </summary>
		private void AnalysisSettingsClick(object sender, EventArgs e)
		{
			// Call settings window.
			if (analysisTabWorkspace.ActiveSmartPart != null)
			{
				if (analysisTabWorkspace.ActiveSmartPart is INotificationsReceiver)
				{
					((INotificationsReceiver)(analysisTabWorkspace.ActiveSmartPart)).ShowSettingsDialog();
				}
			}
		}

		/// <summary>
		/// Prepares the menu before showing it at the cursor: the settings item is enabled only for
		/// an INotificationsReceiver, and the layout item matching its ViewsCount gets the only
		/// check mark. An unlisted count leaves the check marks as they were.
		/// </summary>
		private void AnalysisTabWorkspaceHeaderRightClick(object sender, HeaderClickEventArgs e)
		{
			if (analysisTabWorkspace.ActiveSmartPart != null)
			{
				if (analysisTabWorkspace.ActiveSmartPart is INotificationsReceiver)
				{
					// Items[0] is analysisSettings, the first item added to cmAnalysis.
					cmAnalysis.Items[0].Enabled = true;
					switch (((INotificationsReceiver)(analysisTabWorkspace.ActiveSmartPart)).ViewsCount)
					{
						case LayoutView.ViewsCount.oneView:
							oneSectionToolStripMenuItem.Checked = true;
							twoSectionsToolStripMenuItem.Checked = false;
							threeSectionsToolStripMenuItem.Checked = false;
							fourSectionsToolStripMenuItem.Checked = false;
							break;
						case LayoutView.ViewsCount.twoViews:
							oneSectionToolStripMenuItem.Checked = false;
							twoSectionsToolStripMenuItem.Checked = true;
							threeSectionsToolStripMenuItem.Checked = false;
							fourSectionsToolStripMenuItem.Checked = false;
							break;
						case LayoutView.ViewsCount.threeViews:
							oneSectionToolStripMenuItem.Checked = false;
							twoSectionsToolStripMenuItem.Checked = false;
							threeSectionsToolStripMenuItem.Checked = true;
							fourSectionsToolStripMenuItem.Checked = false;
							break;
						case LayoutView.ViewsCount.fourViews:
							oneSectionToolStripMenuItem.Checked = false;
							twoSectionsToolStripMenuItem.Checked = false;
							threeSectionsToolStripMenuItem.Checked = false;
							fourSectionsToolStripMenuItem.Checked = true;
							break;
						default:
							break;
					}
				}
				else
				{
					cmAnalysis.Items[0].Enabled = false;
				}
			}
			else
			{
				cmAnalysis.Items[0].Enabled = false;
			}
			cmAnalysis.Show(Cursor.Position);
		}

		/// <summary>
		/// Fires before the selection moves, so PrevPage is the tab being left; pages without an
		/// AnalysisInstanceInfo tag raise nothing.
		/// </summary>
		private void AnalysisTabWorkspaceSelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
		{
			if (e.PrevPage != null)
			{
				if (e.PrevPage.Tag != null)
				{
					if (e.PrevPage.Tag is AnalysisInstanceInfo)
					{
						//Raise the event
                        var ev = new AnalysisLoosingFocusEventArgs();
						ev.AnalysisInstanceId = ((AnalysisInstanceInfo)e.PrevPage.Tag).AnalysisInstanceId;
						//Invoke the event
						if (AnalysisLoosingFocus != null)
						{
							AnalysisLoosingFocus(this, ev);
						}
					}
				}
			}
		}

        private void AnalysisTabWorkspaceSmartPartActivated(object sender, WorkspaceEventArgs e)
        {
            ManageContentSensitiveItems();
        }

		/// <summary>
		/// Like the other section handlers, forwards to the matching OnShow method only when the
		/// active smart part is an INotificationsReceiver.
		/// </summary>
		private void FourSectionsToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (analysisTabWorkspace.ActiveSmartPart != null)
			{
				if (analysisTabWorkspace.ActiveSmartPart is INotificationsReceiver)
				{
					((INotificationsReceiver)(analysisTabWorkspace.ActiveSmartPart)).OnShow4SectionsClick();
				}
			}
		}

		private void OneSectionToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (analysisTabWorkspace.ActiveSmartPart != null)
			{
				if (analysisTabWorkspace.ActiveSmartPart is INotificationsReceiver)
				{
					((INotificationsReceiver)(analysisTabWorkspace.ActiveSmartPart)).OnShow1SectionClick();
				}
			}
		}

		/// <summary>
		/// The dialog starts with the current caption; cancelling or entering an empty name leaves
		/// the tab unchanged, otherwise the presenter renames the selected page.
		/// </summary>
		private void RenameToolStripMenuItemClick(object sender, EventArgs e)
		{
			using (RenameDialog dialog = new RenameDialog())
			{
				dialog.NewName = (analysisTabWorkspace.SelectedTabPage).Text;
				
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					string newName = dialog.NewName;

					if (!string.IsNullOrEmpty(newName))
					{
						// Rename ...
						Presenter.RenameAnalysis(analysisTabWorkspace.SelectedTabPage,newName);						
					}
				}
			}
		}

		private void ThreeSectionsToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (analysisTabWorkspace.ActiveSmartPart != null)
			{
				if (analysisTabWorkspace.ActiveSmartPart is INotificationsReceiver)
				{
					((INotificationsReceiver)(analysisTabWorkspace.ActiveSmartPart)).OnShow3SectionsClick();
				}
			}
		}

		private void TwoSectionsToolStripMenuItemClick(object sender, EventArgs e)
		{
			if (analysisTabWorkspace.ActiveSmartPart != null)
			{
				if (analysisTabWorkspace.ActiveSmartPart is INotificationsReceiver)
				{
					((INotificationsReceiver)(analysisTabWorkspace.ActiveSmartPart)).OnShow2SectionsClick();
				}
			}
		}


		#region Properties

		public XtraTabWorkspace AnalysisWorkspace
		{
			get
			{
				return analysisTabWorkspace;
			}
		}

		/// <summary>
		/// The CreateNew attribute has ObjectBuilder supply a new presenter when the view is built;
		/// the setter ignores null and gives the presenter its back-reference through View.
		/// </summary>
		[CreateNew]
		public AnalysisViewPresenter Presenter
		{
			get
			{
				return _presenter;
			}
			set
			{
				if (value != null)
				{
					_presenter = value;
					_presenter.View = this;
				}
			}
		}

		/// <summary>
		/// Set from outside; gates whether a new analysis may be opened.
		/// </summary>
		public bool HasRawData { get; set; }

		public string WorkspaceName
		{
			get
			{
				return analysisTabWorkspace.Name;
			}
		}

        public Microsoft.Practices.CompositeUI.Utility.ReadOnlyDictionary<System.Windows.Forms.Control, DevExpress.XtraTab.XtraTabPage> WorkspacePages 
        { 
            get 
            {
                return analysisTabWorkspace.Pages;
            } 
        }

        #endregion


		#region IAnalysisView Membres

		/// <summary>
		/// Hands the module list to the presenter, which supplies the names shown when a new
		/// analysis is chosen.
		/// </summary>
		public void Initialize(IAnalysisModule[] availableAnalysisModules)
		{
			_presenter.InitializeModuleList(availableAnalysisModules);
		}

        /// <summary>
        /// Rebuilds the toolbar from scratch: reset, then the add button every time, then, when a
        /// tab exists and the active part is an INotificationsReceiver, that view's own items
        /// followed by the delete button. With zero tabs only the add button remains.
        /// </summary>
        public void ManageContentSensitiveItems()
        {
            IShellExtensionService extensionService = this.Presenter.WorkItem.Services.Get<IShellExtensionService>();
            extensionService.ResetToolBar();

            extensionService.AddToolBarItem(Properties.Settings.Default.AddAnalysisToolTipText,
                                            Resources.Analysis_Add.ToBitmap(),
                                            this.Presenter.WorkItem.Commands["OpenNewAnalysisCommand"]);

            if (analysisTabWorkspace.TabPages.Count > 0 && analysisTabWorkspace.ActiveSmartPart is INotificationsReceiver)
            {
                INotificationsReceiver activeView = analysisTabWorkspace.ActiveSmartPart as INotificationsReceiver;
                activeView.ManageContextSensitiveToolBar(extensionService);

                extensionService.AddToolBarItem(Properties.Settings.Default.DeleteAnalysisToolTipText,
                                                Resources.Analysis_Delete.ToBitmap(),
                                                this.Presenter.WorkItem.Commands["CloseAnalysisCommand"]);
            }
        }

		#endregion

		/// <summary>
		/// Releases the presenter and the designer components only when disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_presenter != null)
				{
					_presenter.Dispose();
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
