using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraTab;
using LogicNP.FileViewControl;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Telvimex.LC120.ControlKit;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.InstrumentManager.Controls;
using Telvimex.LC120.InstrumentManager.Model;
using Telvimex.LC120.InstrumentManagerModule.Interface;
using Xunit;

namespace Telvimex.LC120.InstrumentManager.Tests
{
    using Instrument = Telvimex.LC120.InstrumentManager.Model.Instrument;

    public class ModuleTests
    {
        [Fact]
        public void ToolsMenuShowsTheSavedInstrumentsAndOpenHandsTheChosenFilesToTheShell()
        {
            Ui.Run(async () =>
            {
                using (var standIn = new StandIn())
                {
                    var listFile = Path.Combine(standIn.Folder, "Instruments.xml");
                    // The list is written before the controller runs so the view finds it when it
                    // is first shown.
                    new InstrumentXmlStorageHandler(listFile).Store(new[] { new Instrument { IpHost = StandIn.Host, Location = "Lab 1", IsDefault = true } });
                    var experiment = standIn.LocalFile("downloaded.lc96p");

                    var root = new WorkItem();
                    // Added as an item of the root work item so the event broker wires its
                    // EventSubscription, and registered as the IShellExtensionService the module
                    // calls.
                    var shell = root.Items.AddNew<Shell>();
                    root.Services.Add<IShellExtensionService>(shell);
                    var moduleWorkItem = root.WorkItems.AddNew<ControlledWorkItem<ModuleController>>();
                    // The list file path must be set before Run, which registers the menu command.
                    moduleWorkItem.Controller.InstrumentListFile = listFile;
                    moduleWorkItem.Controller.Run();

                    shell.ToolsMenu["Instrument Manager"].Execute();
                    // The view exists only after the command has run, and is looked up by the id
                    // the controller uses.
                    var view = moduleWorkItem.SmartParts.Get<InstrumentManagerView>(ModuleController.InstrumentManagerViewId);
                    // The view is disposed even when an assertion fails.
                    try
                    {
                        var instrument = Assert.Single(view.InstrumentsHandler.Instruments);
                        Assert.Equal("Lab 1", instrument.Location);
                        // Selection and the online check happen asynchronously after the view
                        // opens.
                        await Ui.Until(() => view.InstrumentsHandler.SelectedInstrument == instrument && instrument.IsOnline, "instrument selected and online");

                        // Send / Receive: choose the experiment among the local files and open it.
                        view.Controls.Find("instrumentDetailTabControl", true).OfType<XtraTabControl>().Single().SelectedTabPageIndex = 1;
                        // FileBrowser and FileView are found by type through the whole control
                        // tree, because Controls.Find matches names only.
                        var browser = Descendants(view).OfType<FileBrowser>().Single();
                        browser.SelectedDirectory = experiment.DirectoryName;
                        var files = Descendants(browser).OfType<FileView>().Single();
                        // The file view fills in asynchronously after its directory is set.
                        await Ui.Until(() => files.ItemCount == 1, "local file listed");
                        // Selecting the listed file is what enables the Open button checked below.
                        files.Items.Cast<ListItem>().Single().Selected = true;
                        var open = (Button)view.Controls.Find("btnOpen", true).Single();
                        Assert.True(open.Enabled);
                        open.PerformClick();

                        // The subscription runs on the publishing thread, so the file is already
                        // recorded when the click returns.
                        Assert.Equal(experiment.FullName, Assert.Single(shell.Opened).FullName);

                        // Closing the window and choosing the menu again shows the Instrument Manager again.
                        view.FindForm().Close();
                        // Running the command again must reuse the same view instance and make its
                        // window visible again.
                        shell.ToolsMenu["Instrument Manager"].Execute();
                        Assert.Same(view, moduleWorkItem.SmartParts.Get<InstrumentManagerView>(ModuleController.InstrumentManagerViewId));
                        Assert.True(view.FindForm().Visible);
                    }
                    finally
                    {
                        view.Dispose();
                    }
                }
            });
        }

        /// <summary>
        /// Walks the tree depth first and yields each control before its children.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var grandChild in Descendants(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>The shell's side: its Tools menu and its subscription to the files to open.</summary>
        public class Shell : IShellExtensionService
        {
            /// <summary>
            /// Keyed by caption. Dictionary.Add throws when a caption is already present, so
            /// registering the same caption twice fails the test.
            /// </summary>
            public readonly Dictionary<string, Command> ToolsMenu = new Dictionary<string, Command>();

            public readonly List<FileInfo> Opened = new List<FileInfo>();

            public Size ShellFormSize
            {
                get { return Size.Empty; }
            }

            /// <summary>
            /// ThreadOption.Publisher calls the handler on the publishing thread, during the
            /// publish.
            /// </summary>
            [EventSubscription("OpenExperimentsFromInstrument", ThreadOption.Publisher)]
            public void OpenExperimentsFromInstrumentManagerHandler(object sender, Infrastructure.Interface.EventArgs<OpenExperiementsFromInstrumentManagerEventArgs> e)
            {
                this.Opened.AddRange(e.Data.ExperimentFiles);
            }

            public void AddToolsMenuItem(string caption, Command command)
            {
                this.ToolsMenu.Add(caption, command);
            }

            /// <summary>
            /// Every member the test does not expect throws NotSupportedException, so any call to
            /// one of them shows up as a failure.
            /// </summary>
            public void AddExperimentContextMenuItem(string caption, Command command) { throw new NotSupportedException(); }
            public void AddShortcutToWorkspaceMenu(string caption, string tabName) { throw new NotSupportedException(); }
            public void AddStartupWizardQuickStartLink(string text, Command command) { throw new NotSupportedException(); }
            public void AddToolBarItem(string caption, Bitmap icon, Command command) { throw new NotSupportedException(); }
            public IWorkspace GetMainWorkspaceForExperiment(string experimentId) { throw new NotSupportedException(); }
            public void ResetToolBar() { throw new NotSupportedException(); }
            public bool ShowOpenFileDialog(string filter, ref string fileName) { throw new NotSupportedException(); }
            public string ShowSaveFileDialog(string fileName, string filter) { throw new NotSupportedException(); }
            public void ShowWaitCursor() { throw new NotSupportedException(); }
            public void ShowDefaultCursor() { throw new NotSupportedException(); }
        }
    }
}
