using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Library;
using Xunit;

// The tests start Windows Forms applications: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telvimex.LC120.Infrastructure.Shell.Tests
{
    /// <summary>
    /// Starts the program's application class (services registered as at a real start, a plain
    /// form as shell, no modules: they need the main window) and runs a test body in place of
    /// the message loop, with the root work item.
    /// </summary>
    internal sealed class TestApplication : SmartClientApplication<WorkItem, Form>
    {
        private readonly Action<WorkItem> body;

        private TestApplication(Action<WorkItem> body)
        {
            this.body = body;
        }

        public static void Run(Action<WorkItem> body)
        {
            new TestApplication(body).Run();
        }

        protected override void LoadModules()
        {
        }

        protected override void Start()
        {
            this.body(this.RootWorkItem);
        }
    }
}
