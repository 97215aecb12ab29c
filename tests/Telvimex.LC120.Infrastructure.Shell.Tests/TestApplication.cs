using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Library;

namespace Telvimex.LC120.Infrastructure.Shell.Tests
{
    /// <summary>
    /// Starts the program's application class (services registered as at a real start, a plain
    /// form as shell, the modules of the test folder's catalog: none) and runs a test body in
    /// place of the message loop, with the root work item.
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

        protected override void Start()
        {
            this.body(this.RootWorkItem);
        }
    }
}
