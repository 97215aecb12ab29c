/*
 * Holds the shared test fixtures. StandIn starts an InstrumentServer on loopback, in a fresh
 * temporary folder and on a free port, and writes that port into the application's settings so the
 * code under test connects to it. Ui owns one background STA thread with a Windows Forms message
 * loop, and runs test bodies and their awaits on it. Because the port setting is shared by the
 * whole process, parallel test execution is turned off.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using InstrumentStandIn;
using Telvimex.LC120.InstrumentManager.Properties;
using Xunit;

// One instrument port setting for the whole process: the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telvimex.LC120.InstrumentManager.Tests
{
    /// <summary>The instrument stand-in on 127.0.0.1 and a free port, with the port setting pointed at it.</summary>
    internal sealed class StandIn : IDisposable
    {
        public const string Host = "127.0.0.1";

        public StandIn()
        {
            Folder = Path.Combine(Path.GetTempPath(), "instr-tests-" + Guid.NewGuid().ToString("N"));
            // 6 cycles of 0.5 s are the defaults. Tests change CycleSeconds on Server when they
            // need a longer run.
            Server = new InstrumentServer(Path.Combine(Folder, "instrument"), FreePort()) { Cycles = 6, CycleSeconds = 0.5 };
            Server.Start();
            // Writes through the settings indexer. Save is not called here, so only the in-process
            // value changes.
            Settings.Default["InstrumentComPort"] = Server.Port;
        }

        public string Folder { get; private set; }

        public InstrumentServer Server { get; private set; }

        /// <summary>A local experiment file of the given name and some content.</summary>
        public FileInfo LocalFile(string name, int size = 5000)
        {
            var directory = Directory.CreateDirectory(Path.Combine(Folder, "local"));
            var bytes = new byte[size];
            new Random(name.GetHashCode()).NextBytes(bytes);
            var path = Path.Combine(directory.FullName, name);
            File.WriteAllBytes(path, bytes);
            return new FileInfo(path);
        }

        /// <summary>
        /// Port 0 lets the operating system pick a free loopback port, which is read back and then
        /// released for the caller to use.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Dispose();
            try
            {
                // An IOException while deleting is ignored, so files left behind in the temporary
                // folder do not fail the test.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Runs test code on the user interface thread, with a Windows Forms message loop, as the program
    /// does. One thread serves all tests: Mono's Windows Forms marshals to the first such thread.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Created on first use, so the user interface thread starts with the first Ui.Run, and
        /// every later test reuses it.
        /// </summary>
        private static readonly Lazy<SynchronizationContext> Context = new Lazy<SynchronizationContext>(() =>
        {
            SynchronizationContext context = null;
            Exception error = null;
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                try
                {
                    // Created on the new thread itself, before the waiting caller is released. A
                    // failure here is passed back and rethrown on the caller's thread.
                    context = new WindowsFormsSynchronizationContext();
                    SynchronizationContext.SetSynchronizationContext(context);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                ready.Set();
                if (error == null)
                {
                    // A loop with no form. The thread is a background thread, so it does not keep
                    // the process alive after the tests.
                    Application.Run();
                }
            }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment, and it must be set before the
            // thread starts.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            if (error != null)
            {
                throw new Exception("The user interface thread did not start: " + error.Message, error);
            }
            return context;
        });

        public static void Run(Func<Task> body)
        {
            Exception error = null;
            var done = new ManualResetEvent(false);
            // The posted body runs on the user interface thread. done is set in finally only after
            // the awaited body has finished, continuations included, and whatever it throws is
            // rethrown here on the test thread, wrapped.
            Context.Value.Post(
                async state =>
                {
                    try
                    {
                        await body();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                },
                null);
            // Blocks the test thread for up to 2 minutes.
            Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)), "The user interface thread did not finish.");
            if (error != null)
            {
                throw new Exception("Failed on the user interface thread: " + error.Message, error);
            }
        }

        /// <summary>Waits, keeping the message loop running, until the condition holds.</summary>
        public static async Task Until(Func<bool> condition, string what, int seconds = 20)
        {
            // Checks every 50 ms. Each await returns to the user interface context, so messages
            // keep being handled in between, and the default 20 s allows about 400 checks before
            // the assertion fails with the given description.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting: " + what);
                await Task.Delay(50);
            }
        }
    }
}
