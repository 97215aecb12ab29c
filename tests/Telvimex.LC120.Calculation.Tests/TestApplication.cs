using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library;
using Telvimex.LC120.Infrastructure.Library.Services;
using Xunit;

// The tests start Windows Forms applications: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telvimex.LC120.Calculation.Tests
{
    /// <summary>
    /// Starts the program's application class, which registers the calculation services in the
    /// root work item at its start, and runs a test body in place of the message loop, with the
    /// root work item.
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
