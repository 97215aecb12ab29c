using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Telvimex.LC120.ControlKit.Dialogs;
using Telvimex.LC120.InstrumentManager.Controls;
using Telvimex.LC120.InstrumentManager.Model;
using Telvimex.LC120.InstrumentManager.Properties;
using Xunit;

namespace Telvimex.LC120.InstrumentManager.Tests
{
    using ExperimentStatus = Telvimex.LC120.InstrumentManager.Model.ExperimentStatus;
    using Instrument = Telvimex.LC120.InstrumentManager.Model.Instrument;
    using InstrumentStatus = Telvimex.LC120.InstrumentManager.Model.InstrumentStatus;

    public class InstrumentManagerTests
    {
        /// <summary>
        /// Read from the settings on every access, so it gives whichever port was written last: the
        /// current StandIn's, or the free port in the unreachable test. It must be read only after
        /// that write.
        /// </summary>
        private static int Port
        {
            get { return Settings.Default.InstrumentComPort; }
        }

        /// <summary>
        /// Runs on the test thread without Ui.Run: disposing the control while it holds a
        /// cancellation source is enough for it to report the work as cancelled.
        /// </summary>
        [Fact]
        public void WorkWhoseProgressControlIsClosedCountsAsCancelled()
        {
            var progress = new ProgressControl { CancellationSource = new System.Threading.CancellationTokenSource() };
            progress.Dispose();
            Assert.True(progress.IsCancelled);
        }

        [Fact]
        public void AddingAnInstrumentTestsItsConnectionAndRefusesOtherProtocolsAndListedHosts()
        {
            Ui.Run(async () =>
            {
                using (var standIn = new StandIn())
                using (var communicator = new InstrumentCommunicator())
                {
                    var listed = await AddInstrument(communicator, StandIn.Host, new[] { StandIn.Host });
                    Assert.Contains(listed.Messages, m => m.Contains("already in the list"));
                    Assert.Null(listed.Instrument);

                    standIn.Server.ProtocolVersion = "1.00.00";
                    var mismatch = await AddInstrument(communicator, StandIn.Host, new string[0]);
                    Assert.Contains(mismatch.Messages, m => m.Contains("protocol version"));
                    Assert.Null(mismatch.Instrument);

                    // The version the status test expects from a Ready instrument. The restricted
                    // list holds only another address, so nothing blocks this host.
                    standIn.Server.ProtocolVersion = "1.01.00";
                    var added = await AddInstrument(communicator, StandIn.Host, new[] { "10.0.0.1" });
                    Assert.Empty(added.Messages);
                    Assert.Equal(StandIn.Host, added.Instrument.IpHost);
                }
            });
        }

        [Fact]
        public void InstrumentListWithItsDefaultIsSavedAndReadAtTheNextStart()
        {
            Ui.Run(async () =>
            {
                using (var standIn = new StandIn())
                using (var handler = new InstrumentListHandler(new InstrumentCommunicator()))
                {
                    var file = Path.Combine(standIn.Folder, "settings", "Instruments.xml");
                    var storage = new InstrumentXmlStorageHandler(file);
                    var first = new Instrument { IpHost = StandIn.Host, Location = "Lab 1", IsDefault = true };
                    var second = new Instrument { IpHost = "localhost", Location = "Lab 2" };
                    handler.AddInstrument(first);
                    handler.AddInstrument(second);

                    // After this line both instruments claim to be default. The assertion below
                    // shows that by the time the list is stored, the first instrument is no longer
                    // default.
                    second.IsDefault = true;
                    second.Comments = "PCR room";
                    storage.Store(handler.Instruments);
                    Assert.False(first.IsDefault);

                    // The list is stored again after the removal, and a fresh storage handler
                    // reads the file, so the check covers what was written rather than what is in
                    // memory.
                    handler.RemoveInstrument(first.Id);
                    storage.Store(handler.Instruments);

                    var saved = Assert.Single(new InstrumentXmlStorageHandler(file).Load());
                    Assert.Equal("localhost", saved.IpHost);
                    Assert.Equal("Lab 2", saved.Location);
                    Assert.Equal("PCR room", saved.Comments);
                    Assert.True(saved.IsDefault);
                    // The body's only await; the test needs no waiting.
                    await Task.Yield();
                }
            });
        }

        [Fact]
        public void StatusGivesSerialNumberSoftwareVersionAndFilesUnlessTheProtocolDiffers()
        {
            Ui.Run(async () =>
            {
                using (var standIn = new StandIn())
                using (var handler = new InstrumentListHandler(new InstrumentCommunicator()))
                {
                    File.Copy(standIn.LocalFile("run1.lc96p", 1234).FullName, Path.Combine(standIn.Server.Store.Folder, "run1.lc96p"));
                    var instrument = new Instrument { IpHost = StandIn.Host };
                    handler.AddInstrument(instrument);

                    // The update runs asynchronously, so the test polls for status Ready before it
                    // reads serial number, version and files.
                    handler.UpdateInstruments();
                    await Ui.Until(() => instrument.Status == InstrumentStatus.Ready, "status Ready");
                    Assert.True(instrument.IsOnline);
                    Assert.Equal("1200001", instrument.SerialNumber);
                    Assert.Equal("1.01.00", instrument.InstrumentSoftwareVersion);
                    var file = Assert.Single(instrument.Files);
                    Assert.Equal("run1", file.Name);
                    Assert.Equal(ExperimentStatus.Processed, file.Status);
                    Assert.Equal(StorageType.Hdd, file.Storage);
                    Assert.Equal(1234, file.Size);

                    // With a differing version, the next update must drop what was known: not
                    // online, an empty file list and an empty serial number.
                    standIn.Server.ProtocolVersion = "1.00.00";
                    handler.UpdateInstruments();
                    await Ui.Until(() => instrument.Status == InstrumentStatus.VersionMismatch, "status VersionMismatch");
                    Assert.False(instrument.IsOnline);
                    Assert.Empty(instrument.Files);
                    Assert.Equal(string.Empty, instrument.SerialNumber);
                }
            });
        }

        [Fact]
        public void FilesAreUploadedListedDownloadedAndDeleted()
        {
            Ui.Run(async () =>
            {
                using (var standIn = new StandIn())
                using (var communicator = new InstrumentCommunicator())
                {
                    var instrument = new Instrument { IpHost = StandIn.Host };
                    var local = standIn.LocalFile("run2.lc96u");
                    var onInstrument = Path.Combine(standIn.Server.Store.Folder, local.Name);
                    communicator.UploadFiles(StandIn.Host, Port, new[] { local });
                    await Ui.Until(() => File.Exists(onInstrument), "upload");

                    // The stand-in runs an uploaded experiment; it can be fetched once the run is over.
                    await Ui.Until(() => !standIn.Server.Run.IsRunning(DateTime.Now), "end of the run");
                    communicator.UpdateStatus(instrument);
                    await Ui.Until(() => instrument.Files != null && instrument.Files.Any(), "file list");
                    var file = instrument.Files.Single();
                    Assert.Equal(ExperimentStatus.Unprocessed, file.Status);

                    var downloadedEvents = 0;
                    communicator.FileDownloadCompleted += (s, e) => downloadedEvents++;
                    var target = Directory.CreateDirectory(Path.Combine(standIn.Folder, "downloads")).FullName;
                    // The same file is requested twice in a row. The event count shows that the
                    // second request, made while the first was under way, raises no further
                    // completion.
                    communicator.DownloadFiles(StandIn.Host, Port, new[] { file }, target, instrument.InstrumentSoftwareVersion);
                    communicator.DownloadFiles(StandIn.Host, Port, new[] { file }, target, instrument.InstrumentSoftwareVersion);
                    await Ui.Until(() => downloadedEvents == 1, "download");
                    // Leaves time for a second completion event to arrive before the count is
                    // checked again.
                    await Task.Delay(1000);
                    Assert.Equal(1, downloadedEvents); // the second request for the file while it was under way was dropped
                    // The downloaded bytes must match the uploaded file byte for byte.
                    Assert.Equal(File.ReadAllBytes(local.FullName), File.ReadAllBytes(Path.Combine(target, "run2.lc96u")));

                    communicator.DeleteFiles(StandIn.Host, Port, new[] { file });
                    await Ui.Until(() => !File.Exists(onInstrument), "delete");
                }
            });
        }

        [Fact]
        public void OnlineMonitorFollowsTheFluorescenceOfTheRunningRun()
        {
            Ui.Run(async () =>
            {
                using (var standIn = new StandIn())
                using (var communicator = new InstrumentCommunicator())
                using (var monitor = new OnlineMonitor())
                {
                    var instrument = new Instrument { IpHost = StandIn.Host };
                    // One-second cycles make the run last about 6 s, so it can still be seen as
                    // Running after the upload and status poll.
                    standIn.Server.CycleSeconds = 1;
                    communicator.UploadFiles(StandIn.Host, Port, new[] { standIn.LocalFile("run3.lc96u") });
                    await Ui.Until(() => standIn.Server.Run != null, "run start");
                    communicator.UpdateStatus(instrument);
                    await Ui.Until(() => instrument.Status == InstrumentStatus.Running, "status Running");

                    // The monitor gets its communicator and instrument before it is activated, and
                    // then polls the instrument by itself.
                    monitor.SetCommunicator(communicator);
                    monitor.SetInstrument(instrument);
                    monitor.Active = true;
                    await Ui.Until(() => instrument.OnlineData != null, "first poll");
                    var running = instrument.OnlineData;
                    Assert.Equal("run3", running.ExperimentName);
                    Assert.Equal(RunningExperimentState.Running, running.ExperimentState);
                    Assert.Equal(6, running.TotalCycles);
                    Assert.Equal(6, running.ExpectedDuration);
                    // No predicted end while the run is still going. The completed data below does
                    // have one.
                    Assert.Null(running.EndPredicted);

                    await Ui.Until(() => !standIn.Server.Run.IsRunning(DateTime.Now), "end of the run");
                    // After the run ends, the data is asked for directly rather than waiting for
                    // the monitor's next poll.
                    communicator.UpdateRunningExperimentData(instrument);
                    await Ui.Until(() => instrument.OnlineData.ExperimentState == RunningExperimentState.Completed, "completed run");
                    var done = instrument.OnlineData;
                    Assert.NotNull(done.EndPredicted);
                    var series = done.ChartData.ToList();
                    // 2 × 96 = 192 series, each with one point per cycle, 6 in all. More than 96
                    // of them rise by more than 0.1 between the first and last cycle.
                    Assert.Equal(2 * 96, series.Count);
                    Assert.All(series, s => Assert.Equal(6, s.GetDataPoints().Length));
                    Assert.True(series.Count(s => s.GetDataPoints().Last().Y > s.GetDataPoints().First().Y + 0.1) > 96);
                    // The snapshot taken during the run is a separate object that was not filled
                    // later: it has no chart, or one with fewer than 6 points.
                    Assert.True(running.ChartData == null || running.ChartData.First().GetDataPoints().Length < 6);
                }
            });
        }

        [Fact]
        public void AnUnreachableInstrumentIsNotConnected()
        {
            Ui.Run(async () =>
            {
                // A port that was free a moment ago has nothing listening on it. No StandIn is
                // made here, so this setting stays until the next StandIn overwrites it.
                Settings.Default["InstrumentComPort"] = StandIn.FreePort();
                using (var communicator = new InstrumentCommunicator())
                {
                    string message;
                    Assert.Equal(InstrumentConnectionState.NotConnected, communicator.IsConnectionAvailable(StandIn.Host, out message));
                    Assert.NotEmpty(message);

                    var instrument = new Instrument { IpHost = StandIn.Host };
                    // The failure is reported asynchronously through ErrorMessage. The file list
                    // is then empty rather than null.
                    communicator.UpdateStatus(instrument);
                    await Ui.Until(() => !string.IsNullOrEmpty(instrument.ErrorMessage), "error message");
                    Assert.Equal(InstrumentStatus.Offline, instrument.Status);
                    Assert.False(instrument.IsOnline);
                    Assert.Empty(instrument.Files);

                    // The editor says so and still lets the instrument be added.
                    var added = await AddInstrument(communicator, StandIn.Host, new string[0]);
                    Assert.Contains(added.Messages, m => m.Contains("not connected"));
                    Assert.Equal(StandIn.Host, added.Instrument.IpHost);
                }
            });
        }

        /// <summary>
        /// What one editor attempt produced: the texts of the message boxes closed during it, and
        /// the instrument, which is null when the dialog did not end with OK.
        /// </summary>
        private sealed class AddResult
        {
            public List<string> Messages = new List<string>();

            public Model.Interfaces.IInstrument Instrument;
        }

        /// <summary>Types the host into the instrument editor and clicks OK, closing each message box it shows.</summary>
        private static async Task<AddResult> AddInstrument(InstrumentCommunicator communicator, string host, IEnumerable<string> listedHosts)
        {
            var result = new AddResult();
            // Both the dialog and the timer are disposed when the attempt ends. The Windows Forms
            // timer ticks on this thread every 50 ms, including inside any modal loop a message
            // box runs during the click, so it can close boxes that would otherwise hold the click
            // up.
            using (var dialog = new InstrumentEditorDialog { Communicator = communicator, RestrictedAddresses = listedHosts })
            using (var closer = new Timer { Interval = 50 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.OfType<DetailedMessageBox>().ToList())
                    {
                        // Only labels named errorLabelControl are read. Their texts are what the
                        // tests match on, and they are recorded before the box is closed.
                        result.Messages.AddRange(box.Controls.Find("errorLabelControl", true).Select(c => c.Text));
                        box.Close();
                    }
                };
                closer.Start();
                dialog.Show();
                ((TextEdit)dialog.Controls.Find("hostEdit", true).Single()).Text = host;
                // The accept button is the editor's OK. Its click runs the address check and the
                // connection test.
                dialog.AcceptButton.PerformClick();
                // Lets messages already posted to this thread run before the dialog's result is
                // read.
                await Task.Yield();
                result.Instrument = dialog.DialogResult == DialogResult.OK ? dialog.Instrument : null;
            }

            return result;
        }
    }
}
