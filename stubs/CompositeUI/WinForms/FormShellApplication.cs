// Stand-in for Microsoft.Practices.CompositeUI.WinForms (Composite UI Application Block), written
// for this project: the Windows Forms application classes.
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>
    /// Adds the Windows Forms command adapters and remembers the user interface thread (for
    /// ThreadOption.UserInterface) once the shell exists.
    /// </summary>
    public abstract class WindowsFormsApplication<TWorkItem, TShell> : CabShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
    {
        protected override void AddRequiredServices()
        {
            base.AddRequiredServices();
            ICommandAdapterMapService mapService = RootWorkItem.Services.Get<ICommandAdapterMapService>();
            mapService.Register(typeof(ToolStripItem), typeof(ToolStripItemCommandAdapter));
            mapService.Register(typeof(Control), typeof(ControlCommandAdapter));
        }

        protected override void OnRootWorkItemInitialized()
        {
            EventTopic.CaptureUserInterfaceThread();
            base.OnRootWorkItemInitialized();
            EventTopic.CaptureUserInterfaceThread();
        }
    }

    /// <summary>A program whose shell is a form: Start runs the message loop on it.</summary>
    public abstract class FormShellApplication<TWorkItem, TShell> : WindowsFormsApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        protected override void Start()
        {
            Application.Run(Shell);
        }
    }
}
