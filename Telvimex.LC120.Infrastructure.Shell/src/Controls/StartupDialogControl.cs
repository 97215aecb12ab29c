/*
 * Shows a three-tab startup view. The first tab holds quick-start links that fire composite UI
 * commands, the second links to recently opened files, and the third holds news and support links
 * read from the application settings. The constructor builds the support links and sets the
 * position for extra quick-start links. Setting ShellPresenter then fetches the recent-files and
 * message services from ParentWorkItem and binds named commands to the fixed links. The
 * recent-files tab is rebuilt from the service when the control's visibility changes, and when the
 * service reports a change while the control is visible. Most link clicks end by invoking the
 * CommandExecuted delegate so the host can react.
 */
namespace Telvimex.LC120.Infrastructure.Shell.Controls
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.Globalization;
  using System.IO;
  using System.Windows.Forms;

  using Telvimex.LC120.Infrastructure.Interface.Services;
  using Telvimex.LC120.Infrastructure.Shell.Properties;

  using DevExpress.Utils;

  using log4net;

  using Microsoft.Practices.CompositeUI;
  using Microsoft.Practices.CompositeUI.Commands;
  using Microsoft.Practices.CompositeUI.SmartParts;

  /// <summary>
  /// A user control for the startup dialog, that comprises quick start links, the recently opened files
  /// and news and support links. The support links are retrieved from the application settings.
  /// </summary>
  [SmartPart]
  public class StartupDialogControl : UserControl
  {
    #region Fields
    /// <summary>
    /// Caption of Installation folder in support link location
    /// </summary>
    private static readonly string appFolder = "AppFolder";

    /// <summary>
    /// The vertical offset between two quick start links.
    /// </summary>
    private int yOffset = 35; 

    /// <summary>
    /// Logger for this class. 
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(StartupDialogControl));

    /// <summary>
    /// Caption of User Data path in support link location
    /// </summary>
    private static readonly string userAppDataPath = "UserAppDataPath";

    /// <summary>
    /// The currentLocation control.
    /// </summary>
    private Point currentLocation;

    /// <summary>
    /// Link used to show the demonstration projekt.
    /// </summary>
    private LinkLabel demoDataLink;

    /// <summary>
    /// The parent work item
    /// </summary>
    private WorkItem parentWorkItem;

    /// <summary>
    /// RecentlyOpenedFilesService contains list of recently opened files.
    /// </summary>
    private IRecentlyOpenedFilesService recentlyOpenedFilesService;

    /// <summary>
    /// ShellFormPresenter contains logic for the shell form.
    /// </summary>
    private LC120ShellFormPresenter shellFormPresenter;

    /// <summary>
    /// IWindowsProviderService instance for showing message box dialog.
    /// </summary>
    private IWindowsProviderService windowsProviderService;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
    private Telvimex.LC120.ControlKit.LcPanel panel1;
    private DevExpress.XtraTab.XtraTabControl xtraTabControl;
    private DevExpress.XtraTab.XtraTabPage quickstartXtraTabPage;
    private DevExpress.XtraTab.XtraTabPage recentXtraTabPage;
    private DevExpress.XtraTab.XtraTabPage newsXtraTabPage;
    private DevExpress.XtraEditors.PictureEdit pictureEdit1;
    private DevExpress.XtraEditors.LabelControl labelProductName;
    /// <summary>
    /// Holds one link per recently opened file; RebuildRecentFileLinks clears and refills it, so
    /// any other control placed here is lost on the next rebuild.
    /// </summary>
    private System.Windows.Forms.FlowLayoutPanel recentFilesFlowLayoutPanel;
    private ImageLinkLabel newExperimentFromTemplateLinkLabel;
    private ImageLinkLabel newExperimentFromExistingLinkLabel;
    private ImageLinkLabel newExperimentLinkLabel;
    /// <summary>
    /// Receives the support links and then the demo link built in the constructor, in the order of
    /// the SupportLinks setting.
    /// </summary>
    private System.Windows.Forms.FlowLayoutPanel newsAndSupportFlowLayoutPanel;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    /// <summary>
    /// Its designer position is the anchor from which the constructor computes where the first link
    /// added by AddQuickStartLink goes.
    /// </summary>
    private ImageLinkLabel openExperimentLinkLabel;
    private Telvimex.DMCore.CUI.CUIStyleProvider cuiStyleProvider;
    private Telvimex.DMCore.CUI.CUIButtonProvider cuiButtonProvider1;
    private DevExpress.XtraEditors.LabelControl lblChooseOption;
    private Telvimex.LC120.ControlKit.LcGroupPanel buttonPanel;
    private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel1;
    private Telvimex.LC120.ControlKit.LcGroupPanel groupPanel2;
    private Telvimex.LC120.ControlKit.LcGroupPanel newsAndSupportGroupPanel;
    /// <summary>
    /// Parent of the four designer quick-start links and of every link added by AddQuickStartLink,
    /// which are placed by absolute location rather than by a layout panel.
    /// </summary>
    private Telvimex.LC120.ControlKit.LcGroupPanel pnlLinks;

    #endregion

    #region Auto-generated code

    /// <summary>
    /// Gets and sets the work item this smart part belongs to.
    /// </summary>
    /// <remarks>
    /// Smart parts are reused in the scope of their parent work item unless marked otherwise. That's why
    /// this member is here. It will honor the scoping rules for smart parts.
    /// </remarks>
    [ServiceDependency]
    public WorkItem ParentWorkItem
    {
      get
      {
        return this.parentWorkItem;
      }

      set
      {
        this.parentWorkItem = value;
      }
    }

    #endregion 

    #region Properties

    /// <summary>
    /// Gets or sets command executed event;
    /// </summary>
    public EventHandler CommandExecuted { get; set; }

    /// <summary>
    /// Gets or sets the shell of the Lightcycler Application.
    /// </summary>
    /// <value>The shell form presenter.</value>
    public LC120ShellFormPresenter ShellPresenter
    {
      get
      {
        return this.shellFormPresenter;
      }

      // The services are fetched only if ParentWorkItem was injected before this setter runs;
      // otherwise the recent files list stays empty and no commands are bound. RegisterCommands
      // binds the demo command only if demoDataLink was created in the constructor.
      set
      {
        this.shellFormPresenter = value;

        if (this.parentWorkItem != null)
        {
          this.recentlyOpenedFilesService = parentWorkItem.Services.Get<IRecentlyOpenedFilesService>();
          // This subscription is removed again in Dispose.
          recentlyOpenedFilesService.RecentlyOpenFilesChanged += new EventHandler(RecentlyOpenedFilesService_RecentlyOpenFilesChanged);

          this.windowsProviderService = parentWorkItem.Services.Get<IWindowsProviderService>();

          this.RegisterCommands();
        }
      }
    }

    #endregion 

    #region Methods

    /// <summary>
    /// Adds to the quickstart links.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="command">The command.</param>
    public void AddQuickStartLink(string text, Microsoft.Practices.CompositeUI.Commands.Command command)
    {
      // Builds a link coloured like the designer quick-start links but with a fixed 255 by 16
      // size, placed by absolute position inside pnlLinks.
      ImageLinkLabel linklabel = new ImageLinkLabel();
      linklabel.Text = text;
      linklabel.LinkBehavior = LinkBehavior.HoverUnderline;
      linklabel.LinkColor = Color.Black;
      linklabel.TabStop = true;
      linklabel.ActiveLinkColor = Color.FromArgb(67, 123, 181);
      linklabel.VisitedLinkColor = Color.Black;

      linklabel.Size = new System.Drawing.Size(255, 16);

      // Through LinkClicked, every click on this link also invokes CommandExecuted.
      linklabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkClicked);
      this.pnlLinks.Controls.Add(linklabel);
      // Each new link takes the current slot and moves the slot down by yOffset: with
      // openExperimentLinkLabel at Y 100, the first added link lands at Y 135 and the second at Y
      // 170.
      linklabel.Location = this.currentLocation;
      this.currentLocation.Y += this.yOffset;

      // AddInvoker hooks the command to the label's event of that name, so clicking the link
      // executes the command.
      command.AddInvoker(linklabel, "LinkClicked");
    }

    #endregion 

    /// <summary>
    /// Constructor.
    /// </summary>
    public StartupDialogControl()
    {
      this.InitializeComponent();

      // Without the SupportLinks setting, neither the support links nor demoDataLink are created,
      // and RegisterCommands then skips the demo command.
      if (Settings.Default.SupportLinks != null)
      {
        // Layout is suspended while all links are added and resumed once at the end, instead of
        // relaying out after each link.
        this.newsAndSupportFlowLayoutPanel.SuspendLayout();
        foreach (string item in Settings.Default.SupportLinks)
        {
          // Blank and whitespace-only entries produce no link.
          if (!string.IsNullOrWhiteSpace(item))
          {
            // Entries have the form caption, caption*path or caption*path*type, and parts after
            // the third are ignored; for example Manual*\docs\manual.pdf*AppFolder gives caption
            // Manual, path \docs\manual.pdf and type AppFolder.
            string[] splitedSupportLinkContent = item.Split('*');
            // A part left out of the entry stays empty, and an empty or unknown type leaves the
            // path exactly as written.
            string path = string.Empty;
            string caption = string.Empty;
            string type = string.Empty;

            // the type is only given in the caption*path*type form
            if (splitedSupportLinkContent.Length > 2)
            {
              type = splitedSupportLinkContent[2].Trim();
            }

            // the path is given in the caption*path*type and caption*path forms
            if (splitedSupportLinkContent.Length > 1)
            {
              path = splitedSupportLinkContent[1].Trim();
            }

            // the caption is always given first
            if (splitedSupportLinkContent.Length > 0)
            {
              caption = splitedSupportLinkContent[0].Trim();
            }
            // replace user external user data path type string by the integral user external user data path value
            if (type.Equals(userAppDataPath))
            {
              // The type must match exactly, case included, after trimming; only a path starting
              // with a backslash is prefixed, and any other path is kept as given.
              if (path.StartsWith("\\"))
              {
                // GetDirectoryName drops the last segment of Application.UserAppDataPath, so the
                // relative path is appended to its parent folder.
                string appDataPath = Path.GetDirectoryName(Application.UserAppDataPath);
                path = appDataPath + path;
              }
            }
            else if (type.Equals(appFolder))
            {
              // if starts with a '\' add the installation folder before the path
              if (path.StartsWith("\\"))
              {
                // GetDirectoryName drops the last folder of the startup path; with a startup path
                // of C:\Prog\App\bin the base becomes C:\Prog\App.
                string installationFolderPath = Path.GetDirectoryName(Application.StartupPath);

                // check if the support link file is stored one level above the installation folder
                if (File.Exists(installationFolderPath + "\\.." + path))
                {
                  // The folder above wins when the file exists there: for \docs\manual.pdf the
                  // path checked and kept is C:\Prog\App\..\docs\manual.pdf, with the .. segment
                  // left in.
                  path = installationFolderPath + "\\.." + path;
                }
                else
                {
                  // otherwise use the path below the installation folder
                  path = installationFolderPath + path;
                }
              }
            }

            // create the link
            LinkLabel newlabel = this.AddLinkLabel(this.newsAndSupportFlowLayoutPanel, caption, path);
            // Replaces the 6-pixel bottom margin set by AddLinkLabel, to space the support links
            // further apart.
            newlabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 14);
            // Support links open their Tag through Process.Start instead of running a command.
            newlabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.UrlLinkLabel_LinkClicked);
          }
        }

        // The demo link comes after all support links and gets a null Tag; it is handled only by
        // LinkClicked and by the demo command bound in RegisterCommands.
        this.demoDataLink = this.AddLinkLabel(this.newsAndSupportFlowLayoutPanel, Settings.Default.DemoExperimentsLinkCaption, null);
        this.demoDataLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkClicked);

        this.newsAndSupportFlowLayoutPanel.ResumeLayout();
      }

      // Puts the first slot for AddQuickStartLink one yOffset below the open-experiment link, so
      // added links follow the designer links; this runs whether or not support links exist.
      this.currentLocation = new Point(this.openExperimentLinkLabel.Location.X, this.openExperimentLinkLabel.Location.Y + this.yOffset);
    }

    /// <summary>
    /// Raises the Load event.
    /// </summary>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      // Adds nothing to the base behaviour; the recent-files list is filled from
      // HandleVisibleChanged instead.
      base.OnLoad(e);
    }
    
    /// <summary>
    /// Adds a new link to the given panel.
    /// </summary>
    /// <param name="panel">The panel.</param>
    /// <param name="caption">The caption.</param>
    /// <param name="address">The address.</param>
    /// <returns>The added link label control.</returns>
    private ImageLinkLabel AddLinkLabel(Panel panel, string caption, string address)
    {
      // Shared by the support links, the demo link and the recent-file links; each caller attaches
      // its own click handler.
      ImageLinkLabel newlabel = new ImageLinkLabel();
      newlabel.Text = caption;
      newlabel.AutoSize = true;
      // The address is kept in Tag, which the click handlers read back with ToString.
      newlabel.Tag = address;
      newlabel.Margin = new Padding(0, 0, 0, 6);
      newlabel.ActiveLinkColor = Color.FromArgb(67, 123, 181);
      // A separate ToolTip is created for each label, showing the full address on hover.
      ToolTip tooltip = new ToolTip();
      tooltip.SetToolTip(newlabel, address);
      
      // The label is already in the panel when returned, so callers set margin, font and handlers
      // afterwards.
      panel.Controls.Add(newlabel);
      return newlabel;
    }

    /// <summary>
    /// Handles the click on a link label so that the respective recently opened file is loaded.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    private void HandleRecentFileClick(object sender, EventArgs e)
    {
      // Get clicked link, which represents a recently open experiment.
      ImageLinkLabel linkLabel = sender as ImageLinkLabel;
      // Subscribed to Click rather than LinkClicked; nothing happens until ShellPresenter has been
      // set.
      if (linkLabel != null && this.ShellPresenter != null)
      {
        string path = linkLabel.Tag.ToString();
        StartupDialogControl.log.DebugFormat("Initiating opening experiment \"{0}\" from list of recent files.", path);
        // Open experiment, if the file still exists.
        if (File.Exists(path))
        {
          // CommandExecuted is invoked only after loading an existing file.
          this.ShellPresenter.LoadFile(path);
          this.OnCommandExecuted();
        }
        else // Otherwise, ask, if the entry should be removed from the list of recently opened files.
        {
          StartupDialogControl.log.DebugFormat("File \"{0}\" does not exist.", path);
          // A missing file invokes no CommandExecuted; the entry is removed from the service only
          // if the user answers yes to the question built from the path.
          if (this.windowsProviderService.ShowQuestion(string.Format(CultureInfo.CurrentCulture, Resources.RecentFileNotFoundMessageFormat, path)))
          {
            this.recentlyOpenedFilesService.Remove(path);
            StartupDialogControl.log.DebugFormat("File \"{0}\" removed from the list of recent experiment files.", path);
          }
        }
      }
    }

    /// <summary>
    /// Handles the VisibleChanged event of the control.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The event arguments.</param>
    private void HandleVisibleChanged(object sender, EventArgs e)
    {
      // Runs on both showing and hiding, so the list is current when it is shown even if changes
      // arrived while it was hidden.
      this.RebuildRecentFileLinks();
    }

    /// <summary>
    /// Rebuilds the recent file links.
    /// </summary>
    private void RebuildRecentFileLinks()
    {
      // Before ShellPresenter is set with a ParentWorkItem, the service is null and the panel
      // keeps its current content.
      if (this.recentlyOpenedFilesService != null)
      {
        this.recentFilesFlowLayoutPanel.SuspendLayout();
        // Existing links are removed first, so the panel mirrors the service's list in the
        // service's order.
        this.recentFilesFlowLayoutPanel.Controls.Clear();

        foreach (string path in this.recentlyOpenedFilesService.RecentlyOpenedFiles)
        {
          // The link shows only the file name without folder or extension, while Tag and tooltip
          // keep the full path; for C:\Data\run1.exp the link reads run1.
          string fileName = Path.GetFileNameWithoutExtension(path);

          LinkLabel linkLabel = this.AddLinkLabel(this.recentFilesFlowLayoutPanel, fileName, path);
          linkLabel.Font = new Font("Arial", 9F);
          linkLabel.Click += new EventHandler(this.HandleRecentFileClick);
        }

        this.recentFilesFlowLayoutPanel.ResumeLayout();
      }
    }

    /// <summary>
    /// Registers the commends.
    /// </summary>
    private void RegisterCommands()
    {
      // Each command is looked up by name in the parent work item and bound to the LinkClicked
      // event of its designer link, whose LinkClicked handler also invokes CommandExecuted.
      Microsoft.Practices.CompositeUI.Commands.Command newExperimentCommand = parentWorkItem.Commands["NewExperimentCommand"];
      if (newExperimentCommand != null)
      {
        newExperimentCommand.AddInvoker(this.newExperimentLinkLabel, "LinkClicked");
      }

      Microsoft.Practices.CompositeUI.Commands.Command newFromExistingCommand = parentWorkItem.Commands["NewFromExistingCommand"];
      if (newFromExistingCommand != null)
      {
        newFromExistingCommand.AddInvoker(this.newExperimentFromExistingLinkLabel, "LinkClicked");
      }

      Microsoft.Practices.CompositeUI.Commands.Command newFromTemplateCommand = parentWorkItem.Commands["NewFromTelvimexTemplate"];
      newFromTemplateCommand.AddInvoker(this.newExperimentFromTemplateLinkLabel, "LinkClicked");

      Microsoft.Practices.CompositeUI.Commands.Command openCommand = parentWorkItem.Commands["OpenCommand"];
      if (openCommand != null)
      {
        openCommand.AddInvoker(this.openExperimentLinkLabel, "LinkClicked");
      }

      Microsoft.Practices.CompositeUI.Commands.Command openDemoExperimentCommand = parentWorkItem.Commands["OpenDemoExperimentCommand"];
      // The demo link exists only when the SupportLinks setting was present at construction.
      if (openDemoExperimentCommand != null && this.demoDataLink != null)
      {
        openDemoExperimentCommand.AddInvoker(this.demoDataLink, "LinkClicked");
      }
    }

    /// <summary>
    /// Handles the LinkClicked event of the UserLinkLabel control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
    private void UrlLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ImageLinkLabel linkLabel = sender as ImageLinkLabel;
      if (linkLabel != null)
      {
        try
        {
          // Process.Start hands the Tag to the shell, so a URL opens in the default browser and a
          // file path in its associated program.
          Process.Start(linkLabel.Tag.ToString());
        }
        catch (Win32Exception ex)
        {
          // Only a Win32Exception, such as for a missing file or a file with no associated
          // program, is caught and reported here; other exception types leave this handler.
          StartupDialogControl.log.Error("Error while opening support link.", ex);
          this.windowsProviderService.ShowErrorMessage(Resources.SupportLinkOpeningErrorMessage, Resources.ErrorCaption);
        }

        // Runs whether or not starting the process failed.
        this.OnCommandExecuted();
      }
    }

    /// <summary>
    /// Called when [command executed].
    /// </summary>
    protected void OnCommandExecuted()
    {
      // CommandExecuted is a plain delegate property, not an event, so an assignment by the host
      // replaces any earlier handler; with no handler set, nothing is invoked.
      if (CommandExecuted != null)
      {
        CommandExecuted(this, new EventArgs());
      }
    }

    #region event handling

    /// <summary>
    /// Handles the LinkClicked event of the 'newLinkLabel' control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    private void LinkClicked(object sender, EventArgs e)
    {
      // Shared by the designer quick-start links, every link from AddQuickStartLink and the demo
      // link; it only notifies the host, while the work is done by the commands bound to the same
      // LinkClicked events.
      this.OnCommandExecuted();
    }

    /// <summary>
    /// Handles the RecentlyOpenFilesChanged event of the recentlyOpenedFilesService control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
    private void RecentlyOpenedFilesService_RecentlyOpenFilesChanged(object sender, EventArgs e)
    {
      // Changes while hidden are skipped, because HandleVisibleChanged rebuilds the list when the
      // control is shown again.
      if (this.Visible)
      {
        this.RebuildRecentFileLinks();
      }
    }
    #endregion

    /// <summary>
    /// Releases the unmanaged Resources that are used by the object and, optionally,
    /// releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resourcesl;
    /// <c>false</c> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      // eventually release components
      if (disposing)
      {
        if (this.components != null)
        {
          this.components.Dispose();
        }

        if (this.recentlyOpenedFilesService != null)
        {
          // A new delegate over the same target and method compares equal to the one added in the
          // ShellPresenter setter, so this removes that subscription.
          this.recentlyOpenedFilesService.RecentlyOpenFilesChanged -= new EventHandler(this.RecentlyOpenedFilesService_RecentlyOpenFilesChanged);
        }
      }

      // finally call the base class (this will also eliminate the need for the respective call to be put at the end of each branch above
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    /// <exclude/>
    private void InitializeComponent()
    {
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme12 = new Telvimex.DMCore.CUI.CUIColorScheme();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Telvimex.LC120.Infrastructure.Shell.Controls.StartupDialogControl));
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme1 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme2 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme13 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme14 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme3 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme4 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme15 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme16 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme17 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme18 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme19 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme20 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme21 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme5 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme6 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme7 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme8 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme9 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme10 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme11 = new Telvimex.DMCore.CUI.CUIColorScheme();
      Telvimex.DMCore.CUI.CUIColorScheme cUIColorScheme22 = new Telvimex.DMCore.CUI.CUIColorScheme();
      this.buttonPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
      this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
      this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
      this.panel1 = new Telvimex.LC120.ControlKit.LcPanel();
      this.labelProductName = new DevExpress.XtraEditors.LabelControl();
      this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
      this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
      this.quickstartXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
      this.groupPanel1 = new Telvimex.LC120.ControlKit.LcGroupPanel();
      this.lblChooseOption = new DevExpress.XtraEditors.LabelControl();
      this.pnlLinks = new Telvimex.LC120.ControlKit.LcGroupPanel();
      this.newExperimentLinkLabel = new Telvimex.LC120.Infrastructure.Shell.Controls.ImageLinkLabel();
      this.openExperimentLinkLabel = new Telvimex.LC120.Infrastructure.Shell.Controls.ImageLinkLabel();
      this.newExperimentFromExistingLinkLabel = new Telvimex.LC120.Infrastructure.Shell.Controls.ImageLinkLabel();
      this.newExperimentFromTemplateLinkLabel = new Telvimex.LC120.Infrastructure.Shell.Controls.ImageLinkLabel();
      this.recentXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
      this.groupPanel2 = new Telvimex.LC120.ControlKit.LcGroupPanel();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.recentFilesFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.newsXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
      this.newsAndSupportGroupPanel = new Telvimex.LC120.ControlKit.LcGroupPanel();
      this.newsAndSupportFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.cuiButtonProvider1 = new Telvimex.DMCore.CUI.CUIButtonProvider();
      this.cuiStyleProvider = new Telvimex.DMCore.CUI.CUIStyleProvider();
      ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
      this.xtraTabControl.SuspendLayout();
      this.quickstartXtraTabPage.SuspendLayout();
      this.groupPanel1.SuspendLayout();
      this.pnlLinks.SuspendLayout();
      this.recentXtraTabPage.SuspendLayout();
      this.groupPanel2.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.newsXtraTabPage.SuspendLayout();
      this.newsAndSupportGroupPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonPanel
      // 
      this.buttonPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(226)))), ((int)(((byte)(239)))));
      this.buttonPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
      this.cuiStyleProvider.SetCUIColorScheme(this.buttonPanel, cUIColorScheme12);
      resources.ApplyResources(this.buttonPanel, "buttonPanel");
      this.buttonPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
      this.buttonPanel.HeaderPanelHeight = 0;
      this.buttonPanel.Name = "buttonPanel";
      // 
      // xtraTabPage1
      // 
      this.cuiStyleProvider.SetCUIColorScheme(this.xtraTabPage1, cUIColorScheme);
      this.xtraTabPage1.Name = "xtraTabPage1";
      resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
      // 
      // xtraTabPage2
      // 
      this.cuiStyleProvider.SetCUIColorScheme(this.xtraTabPage2, cUIColorScheme1);
      this.xtraTabPage2.Name = "xtraTabPage2";
      resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
      // 
      // panel1
      // 
      this.panel1.Appearance.BackColor = System.Drawing.Color.White;
      this.panel1.Appearance.Options.UseBackColor = true;
      this.panel1.Controls.Add(this.labelProductName);
      this.panel1.Controls.Add(this.pictureEdit1);
      this.cuiStyleProvider.SetCUIColorScheme(this.panel1, cUIColorScheme2);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // labelProductName
      // 
      this.labelProductName.Appearance.Font = new System.Drawing.Font("Tahoma", 14F);
      this.labelProductName.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(47)))), ((int)(((byte)(73)))), ((int)(((byte)(111)))));
      this.labelProductName.Appearance.Options.UseFont = true;
      this.labelProductName.Appearance.Options.UseForeColor = true;
      this.labelProductName.Appearance.Options.UseTextOptions = true;
      this.labelProductName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.cuiStyleProvider.SetCUIColorScheme(this.labelProductName, cUIColorScheme13);
      resources.ApplyResources(this.labelProductName, "labelProductName");
      this.labelProductName.Name = "labelProductName";
      // 
      // pictureEdit1
      // 
      resources.ApplyResources(this.pictureEdit1, "pictureEdit1");
      this.cuiStyleProvider.SetCUIColorScheme(this.pictureEdit1, cUIColorScheme14);
      this.pictureEdit1.EditValue = global::Telvimex.LC120.Infrastructure.Shell.Properties.Resources.telvimex_logo;
      this.pictureEdit1.Name = "pictureEdit1";
      this.pictureEdit1.Properties.AllowFocused = false;
      this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.pictureEdit1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
      this.pictureEdit1.Properties.ReadOnly = true;
      this.pictureEdit1.Properties.ShowMenu = false;
      this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
      // 
      // xtraTabControl
      // 
      this.xtraTabControl.Appearance.BackColor = System.Drawing.Color.White;
      this.xtraTabControl.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.xtraTabControl.Appearance.Options.UseBackColor = true;
      this.xtraTabControl.Appearance.Options.UseForeColor = true;
      this.xtraTabControl.AppearancePage.Header.Font = new System.Drawing.Font("Tahoma", 10F);
      this.xtraTabControl.AppearancePage.Header.Options.UseFont = true;
      this.xtraTabControl.AppearancePage.Header.Options.UseTextOptions = true;
      this.xtraTabControl.AppearancePage.Header.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.xtraTabControl.AppearancePage.PageClient.BackColor = System.Drawing.Color.White;
      this.xtraTabControl.AppearancePage.PageClient.BackColor2 = System.Drawing.Color.White;
      this.xtraTabControl.AppearancePage.PageClient.Options.UseBackColor = true;
      resources.ApplyResources(this.xtraTabControl, "xtraTabControl");
      this.cuiStyleProvider.SetCUIColorScheme(this.xtraTabControl, cUIColorScheme3);
      this.xtraTabControl.LookAndFeel.SkinName = "CUI 30";
      this.xtraTabControl.LookAndFeel.UseDefaultLookAndFeel = false;
      this.xtraTabControl.Name = "xtraTabControl";
      this.xtraTabControl.SelectedTabPage = this.quickstartXtraTabPage;
      this.xtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.quickstartXtraTabPage,
            this.recentXtraTabPage,
            this.newsXtraTabPage});
      // 
      // quickstartXtraTabPage
      // 
      this.quickstartXtraTabPage.Appearance.PageClient.BackColor = System.Drawing.Color.Maroon;
      this.quickstartXtraTabPage.Appearance.PageClient.Options.UseBackColor = true;
      this.quickstartXtraTabPage.Controls.Add(this.groupPanel1);
      this.cuiStyleProvider.SetCUIColorScheme(this.quickstartXtraTabPage, cUIColorScheme4);
      this.quickstartXtraTabPage.Name = "quickstartXtraTabPage";
      resources.ApplyResources(this.quickstartXtraTabPage, "quickstartXtraTabPage");
      // 
      // groupPanel1
      // 
      this.groupPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
      this.groupPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
      this.groupPanel1.Controls.Add(this.lblChooseOption);
      this.groupPanel1.Controls.Add(this.pnlLinks);
      this.cuiStyleProvider.SetCUIColorScheme(this.groupPanel1, cUIColorScheme15);
      resources.ApplyResources(this.groupPanel1, "groupPanel1");
      this.groupPanel1.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
      this.groupPanel1.HeaderPanelHeight = 0;
      this.groupPanel1.Name = "groupPanel1";
      // 
      // lblChooseOption
      // 
      this.lblChooseOption.Appearance.Font = new System.Drawing.Font("Arial", 9.75F);
      this.lblChooseOption.Appearance.Options.UseFont = true;
      this.cuiStyleProvider.SetCUIColorScheme(this.lblChooseOption, cUIColorScheme16);
      resources.ApplyResources(this.lblChooseOption, "lblChooseOption");
      this.lblChooseOption.Name = "lblChooseOption";
      // 
      // pnlLinks
      // 
      this.pnlLinks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
      this.pnlLinks.BorderColor = System.Drawing.Color.Empty;
      this.pnlLinks.Controls.Add(this.newExperimentLinkLabel);
      this.pnlLinks.Controls.Add(this.openExperimentLinkLabel);
      this.pnlLinks.Controls.Add(this.newExperimentFromExistingLinkLabel);
      this.pnlLinks.Controls.Add(this.newExperimentFromTemplateLinkLabel);
      this.cuiStyleProvider.SetCUIColorScheme(this.pnlLinks, cUIColorScheme17);
      this.pnlLinks.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
      this.pnlLinks.HeaderPanelHeight = 0;
      resources.ApplyResources(this.pnlLinks, "pnlLinks");
      this.pnlLinks.Name = "pnlLinks";
      // 
      // newExperimentLinkLabel
      // 
      this.newExperimentLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(123)))), ((int)(((byte)(181)))));
      resources.ApplyResources(this.newExperimentLinkLabel, "newExperimentLinkLabel");
      this.cuiStyleProvider.SetCUIColorScheme(this.newExperimentLinkLabel, cUIColorScheme18);
      this.newExperimentLinkLabel.Image = Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Arrow1;
      this.newExperimentLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.newExperimentLinkLabel.LinkColor = System.Drawing.Color.Black;
      this.newExperimentLinkLabel.Name = "newExperimentLinkLabel";
      this.newExperimentLinkLabel.TabStop = true;
      this.newExperimentLinkLabel.VisitedLinkColor = System.Drawing.Color.Black;
      this.newExperimentLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
      // 
      // openExperimentLinkLabel
      // 
      this.openExperimentLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(123)))), ((int)(((byte)(181)))));
      resources.ApplyResources(this.openExperimentLinkLabel, "openExperimentLinkLabel");
      this.cuiStyleProvider.SetCUIColorScheme(this.openExperimentLinkLabel, cUIColorScheme19);
      this.openExperimentLinkLabel.Image = Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Arrow1;
      this.openExperimentLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.openExperimentLinkLabel.LinkColor = System.Drawing.Color.Black;
      this.openExperimentLinkLabel.Name = "openExperimentLinkLabel";
      this.openExperimentLinkLabel.TabStop = true;
      this.openExperimentLinkLabel.VisitedLinkColor = System.Drawing.Color.Black;
      this.openExperimentLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
      // 
      // newExperimentFromExistingLinkLabel
      // 
      this.newExperimentFromExistingLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(123)))), ((int)(((byte)(181)))));
      resources.ApplyResources(this.newExperimentFromExistingLinkLabel, "newExperimentFromExistingLinkLabel");
      this.cuiStyleProvider.SetCUIColorScheme(this.newExperimentFromExistingLinkLabel, cUIColorScheme20);
      this.newExperimentFromExistingLinkLabel.Image = Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Arrow1;
      this.newExperimentFromExistingLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.newExperimentFromExistingLinkLabel.LinkColor = System.Drawing.Color.Black;
      this.newExperimentFromExistingLinkLabel.Name = "newExperimentFromExistingLinkLabel";
      this.newExperimentFromExistingLinkLabel.TabStop = true;
      this.newExperimentFromExistingLinkLabel.VisitedLinkColor = System.Drawing.Color.Black;
      this.newExperimentFromExistingLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
      // 
      // newExperimentFromTemplateLinkLabel
      // 
      this.newExperimentFromTemplateLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(123)))), ((int)(((byte)(181)))));
      resources.ApplyResources(this.newExperimentFromTemplateLinkLabel, "newExperimentFromTemplateLinkLabel");
      this.cuiStyleProvider.SetCUIColorScheme(this.newExperimentFromTemplateLinkLabel, cUIColorScheme21);
      this.newExperimentFromTemplateLinkLabel.Image = Telvimex.LC120.Infrastructure.Shell.Properties.Resources.Arrow1;
      this.newExperimentFromTemplateLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.newExperimentFromTemplateLinkLabel.LinkColor = System.Drawing.Color.Black;
      this.newExperimentFromTemplateLinkLabel.Name = "newExperimentFromTemplateLinkLabel";
      this.newExperimentFromTemplateLinkLabel.TabStop = true;
      this.newExperimentFromTemplateLinkLabel.VisitedLinkColor = System.Drawing.Color.Black;
      this.newExperimentFromTemplateLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkClicked);
      // 
      // recentXtraTabPage
      // 
      this.recentXtraTabPage.Controls.Add(this.groupPanel2);
      this.cuiStyleProvider.SetCUIColorScheme(this.recentXtraTabPage, cUIColorScheme5);
      this.recentXtraTabPage.Name = "recentXtraTabPage";
      resources.ApplyResources(this.recentXtraTabPage, "recentXtraTabPage");
      // 
      // groupPanel2
      // 
      this.groupPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
      this.groupPanel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
      this.groupPanel2.Controls.Add(this.tableLayoutPanel1);
      this.cuiStyleProvider.SetCUIColorScheme(this.groupPanel2, cUIColorScheme6);
      resources.ApplyResources(this.groupPanel2, "groupPanel2");
      this.groupPanel2.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
      this.groupPanel2.HeaderPanelHeight = 0;
      this.groupPanel2.Name = "groupPanel2";
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.recentFilesFlowLayoutPanel, 0, 0);
      this.cuiStyleProvider.SetCUIColorScheme(this.tableLayoutPanel1, cUIColorScheme7);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // recentFilesFlowLayoutPanel
      // 
      resources.ApplyResources(this.recentFilesFlowLayoutPanel, "recentFilesFlowLayoutPanel");
      this.cuiStyleProvider.SetCUIColorScheme(this.recentFilesFlowLayoutPanel, cUIColorScheme8);
      this.recentFilesFlowLayoutPanel.MaximumSize = new System.Drawing.Size(524, 228);
      this.recentFilesFlowLayoutPanel.MinimumSize = new System.Drawing.Size(524, 100);
      this.recentFilesFlowLayoutPanel.Name = "recentFilesFlowLayoutPanel";
      // 
      // newsXtraTabPage
      // 
      this.newsXtraTabPage.Controls.Add(this.newsAndSupportGroupPanel);
      this.cuiStyleProvider.SetCUIColorScheme(this.newsXtraTabPage, cUIColorScheme9);
      this.newsXtraTabPage.Name = "newsXtraTabPage";
      resources.ApplyResources(this.newsXtraTabPage, "newsXtraTabPage");
      // 
      // newsAndSupportGroupPanel
      // 
      this.newsAndSupportGroupPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(238)))), ((int)(((byte)(245)))));
      this.newsAndSupportGroupPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
      this.newsAndSupportGroupPanel.Controls.Add(this.newsAndSupportFlowLayoutPanel);
      this.cuiStyleProvider.SetCUIColorScheme(this.newsAndSupportGroupPanel, cUIColorScheme10);
      resources.ApplyResources(this.newsAndSupportGroupPanel, "newsAndSupportGroupPanel");
      this.newsAndSupportGroupPanel.HeaderColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(247)))), ((int)(((byte)(250)))));
      this.newsAndSupportGroupPanel.HeaderPanelHeight = 0;
      this.newsAndSupportGroupPanel.Name = "newsAndSupportGroupPanel";
      // 
      // newsAndSupportFlowLayoutPanel
      // 
      this.cuiStyleProvider.SetCUIColorScheme(this.newsAndSupportFlowLayoutPanel, cUIColorScheme11);
      resources.ApplyResources(this.newsAndSupportFlowLayoutPanel, "newsAndSupportFlowLayoutPanel");
      this.newsAndSupportFlowLayoutPanel.Name = "newsAndSupportFlowLayoutPanel";
      // 
      // StartupDialogControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.xtraTabControl);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.buttonPanel);
      this.cuiStyleProvider.SetCUIColorScheme(this, cUIColorScheme22);
      this.DoubleBuffered = true;
      this.Name = "StartupDialogControl";
      this.VisibleChanged += new System.EventHandler(this.HandleVisibleChanged);
      ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
      this.xtraTabControl.ResumeLayout(false);
      this.quickstartXtraTabPage.ResumeLayout(false);
      this.groupPanel1.ResumeLayout(false);
      this.groupPanel1.PerformLayout();
      this.pnlLinks.ResumeLayout(false);
      this.pnlLinks.PerformLayout();
      this.recentXtraTabPage.ResumeLayout(false);
      this.groupPanel2.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.newsXtraTabPage.ResumeLayout(false);
      this.newsAndSupportGroupPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
