/*
 * Talks to LC120 instruments over HTTP. It checks whether an instrument is reachable, polls each
 * instrument's status and running-experiment fluorescence data, and queues file delete, download
 * and upload requests that share one progress dialog. The file methods build one Request per file
 * not already queued, add a progress control for it to the shared container, show the container,
 * and then hand every request to the request queue. Each request's callback parses the reply and
 * reports success or error through the dispatcher captured at construction. The polling methods
 * send one asynchronous GET per instrument URL and skip a new poll while the previous one for that
 * URL is outstanding; they write results onto the instrument object under a lock on it. When the
 * queue raises ProcessingComplete the dialog is closed, and Dispose detaches that handler and
 * disposes the queue and the dialog.
 */
namespace Telvimex.LC120.InstrumentManager.Model
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading;
    using System.Windows.Threading;
    using Dispatcher = Telvimex.LC120.InstrumentManager.Utilities.UiDispatcher;
    using System.Xml;
    using System.Xml.Serialization;

    using log4net;

    using Telvimex.LC120.Core;
    using Telvimex.LC120.InstrumentManager.Controls;
    using Telvimex.LC120.InstrumentManager.HttpCom;
    using Telvimex.LC120.InstrumentManager.Model.Interfaces;
    using Telvimex.LC120.InstrumentManager.OnlineMonitorDto;
    using Telvimex.LC120.InstrumentManager.Properties;

    using Resources = Telvimex.LC120.InstrumentManager.Resources.InstrumentManagerResource;

    /// <summary>
    /// The instrument communicator.
    /// </summary>
    public class InstrumentCommunicator : IInstrumentCommunicator, IDisposable
    {
        #region static fields

        /// <summary>
        /// LC120 Instrument protocol version.
        /// </summary>
        private static readonly string ProtocolVersion = "1.01.00";

        /// <summary>
        /// logging object
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(InstrumentCommunicator));

        #endregion

        #region fields 

        /// <summary>
        /// Request queue
        /// </summary>
        private readonly RequestQueue requestQueue = new RequestQueue();

        /// <summary>
        /// Used to track fluorescence data requests
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> fluorescenceDataRequestsInProgress = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Used to track status data requests
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> statusDataRequestsInProgress = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Dispatcher through which every progress-control update and the FileDownloadCompleted
        /// event is invoked. It is read once in the constructor and never replaced.
        /// </summary>
        private readonly Dispatcher dispatcher;

        /// <summary>
        /// Becomes true on the first Dispose call; later calls then do nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// file download completed event
        /// </summary>
        public event EventHandler<EventArgs> FileDownloadCompleted;

        /// <summary>
        /// File download progress dialog
        /// </summary>
        private ProgressControlContainer<ProgressControlBase> dialog = new ProgressControlContainer<ProgressControlBase>();

        #endregion

        #region constructor / destructor 

        /// <summary>
        /// Initializes a new instance of the <see cref="InstrumentCommunicator" /> class.
        /// </summary>
        public InstrumentCommunicator()
        {            
            // Captured once here. Every callback below routes its control updates through this
            // instance, so which dispatcher is used depends on where the constructor runs.
            this.dispatcher = Dispatcher.CurrentDispatcher;
            // Subscribed so the shared progress dialog is closed when the queue reports
            // completion. Dispose removes this handler before it disposes the queue.
            this.requestQueue.ProcessingComplete += this.QueueProcessingCompleted;
        }

        #endregion

        #region public method's

        /// <summary>
        /// Delete file from LC 120 instrument
        /// </summary>
        /// <param name="host">Name of host (LC120)</param>
        /// <param name="port">Port for communication</param>
        /// <param name="files">List of path to files</param>
        public void DeleteFiles(string host, int port, IEnumerable<IExperimentFile> files)
        {
            // A null file list is ignored: no dialog is shown and nothing is queued.
            if (files == null)
            {
                return;
            }

            var requestCollection = new List<Request>();

            foreach (var file in files)
            {
                var selectedFile = file;

                // A file is skipped when the queue already holds a Delete request for the same URI
                // and file id, so asking again while one is pending does not queue it twice. The
                // id is part of the URI as a query string (for file id 42 it ends with ?id=42) and
                // is also passed as the Param value.
                if (this.requestQueue.ContainsRequest(
                    RequestType.Delete, 
                    new UriBuilder("http", host, port, Settings.Default.DeleteFileResourcePath, "?id=" + selectedFile.Id).Uri, 
                    selectedFile.Id)
                   )
                {
                    continue;
                }

                var filename = file.Name;

                // Deletes use a marquee control whose progress is only ever set to 0 here, unlike
                // the byte-count ProgressControl used for downloads and uploads. Each control gets
                // its own cancellation source.
                var progressControl = new MarqueeProgressControl();
                progressControl.Title = Resources.UploadFileDialogTitle;
                progressControl.SetInfoText("Deleting file : " + Path.GetFileName(filename));
                progressControl.SetActualProgress(0);
                progressControl.CancellationSource = new CancellationTokenSource();

                // The shared container is replaced only when an earlier one has been disposed, for
                // example after QueueProcessingCompleted closed it. Otherwise the new controls are
                // added beside any still open from an earlier batch.
                if (this.dialog.IsDisposed)
                {
                    this.dialog = new ProgressControlContainer<ProgressControlBase>();
                }

                this.dialog.Add(progressControl);
                // ResponseCallback handles a callback state that carries either a Response or an
                // Exception. Param holds the file id that the queue's duplicate check compares
                // against.
                var request = new Request
                {
                    Type = RequestType.Delete,
                    TargetUri =
                        new UriBuilder("http", host, port, Settings.Default.DeleteFileResourcePath, "?id=" + file.Id).Uri,
                    ProgressForm = progressControl,
                    
                    ResponseCallback = (callbackState) =>
                    {
                        // A reply body is parsed as an XML Response. An ok value of 0 means
                        // success; any other value is reported with the instrument's Value text as
                        // the error reason.
                        if (callbackState.Response != null)
                        {
                            using (var responseStream = callbackState.Response.GetResponseStream())
                            {
                                XmlReader reader = null;

                                try
                                {
                                    if (responseStream != null)
                                    {
                                        // XmlSerializer throws when the body is not a valid
                                        // Response document. That lands in the catch below, which
                                        // logs it and marks the control with SetError's second
                                        // argument set to true.
                                        var serializer = new XmlSerializer(typeof(Response));
                                        reader = XmlReader.Create(responseStream);
                                        var response = (Response)serializer.Deserialize(reader);

                                        if (response != null)
                                        {
                                            // On success the control shows the name of the deleted
                                            // file and is stopped.
                                            if (response.ok == 0)
                                            {
                                                this.dispatcher.Invoke(
                                                    DispatcherPriority.Normal,
                                                    new Action(() =>
                                                        {
                                                            progressControl.SetInfoText(
                                                                string.Format(
                                                                    CultureInfo.InvariantCulture,
                                                                    "File {0} deleted.",
                                                                    file.Name));
                                                            progressControl.Stop();
                                                        }));
                                            }
                                            else
                                            {
                                                // A non-zero ok is logged and shown with SetError's
                                                // second argument false. The exception paths pass
                                                // true.
                                                log.Error(
                                                    string.Format(
                                                        CultureInfo.CurrentCulture,
                                                        "Deleting file '{0}' failed. {1}",
                                                        filename,
                                                        response.Value));

                                                this.dispatcher.Invoke(
                                                    DispatcherPriority.Normal,
                                                    new Action(() =>
                                                        {
                                                            progressControl.SetError(
                                                                string.Format(
                                                                    CultureInfo.InvariantCulture,
                                                                    "Deleting file '{0}' failed. {1}",
                                                                    filename,
                                                                    response.Value),
                                                                false);
                                                        }));
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any failure while reading or parsing the reply is logged
                                    // with the full exception; only its message is shown on the
                                    // control.
                                    log.Error(
                                        string.Format(
                                            CultureInfo.CurrentCulture,
                                            "Delete file '{0}' from {1} failed. {2}",
                                            filename,
                                            host,
                                            ex));

                                    this.dispatcher.Invoke(
                                        DispatcherPriority.Normal,
                                        new Action(
                                            () =>
                                            progressControl.SetError(
                                                string.Format(
                                                    CultureInfo.InvariantCulture,
                                                    "Failed to process response from the instrument. {0}",
                                                    ex.Message),
                                                true)));
                                }
                                finally
                                {
                                    // The reader is closed only if it was created, which happens
                                    // only when a stream exists. The stream is closed here
                                    // explicitly and again by the surrounding using block.
                                    if (reader != null)
                                    {
                                        reader.Close();
                                    }

                                    if (responseStream != null)
                                    {
                                        responseStream.Close();
                                    }
                                }
                            }
                        }
                        else if (callbackState.Exception != null)
                        {
                            // No response but an exception means the request itself failed. The
                            // full exception is logged, and a shortened message is shown on the
                            // control.
                            log.Error(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    "Delete file '{0}' from {1} failed. {2}",
                                    filename,
                                    host,
                                    callbackState.Exception));

                            this.dispatcher.Invoke(
                                DispatcherPriority.Normal,
                                new Action(
                                    () =>
                                    {
                                        var msg = string.Format(
                                            CultureInfo.InvariantCulture, callbackState.Exception.Message);
                                        if (callbackState.Exception is AggregateException)
                                        {
                                            msg = string.Format(
                                                CultureInfo.InvariantCulture, callbackState.Exception.InnerException.Message);
                                            if (callbackState.Exception.InnerException is OperationCanceledException)
                                            {
                                                msg = callbackState.Exception.InnerException.Message;
                                            }
                                        }

                                        progressControl.SetError(
                                             string.Format(CultureInfo.InvariantCulture, "Delete '{0}' failed. {1}", filename, msg),
                                            true);
                                    }));
                        }
                    },
                    Param = file.Id
                };

                requestCollection.Add(request);
            }

            // The dialog is shown, activated and refreshed before any request is enqueued, so
            // every control of this batch is already in a visible container when its callback can
            // first update it.
            this.dialog.Show();
            this.dialog.Activate();
            this.dialog.Refresh();

            // Requests are enqueued in file order only after the loop. When the queue raises
            // ProcessingComplete, QueueProcessingCompleted closes the dialog.
            foreach (var request in requestCollection)
            {
                this.requestQueue.EnqueueRequest(request);
            }
        }

        /// <summary>
        /// Download file from LC 120 instrument
        /// </summary>
        /// <param name="host">Name of host (LC120)</param>
        /// <param name="port">Port for communication</param>
        /// <param name="files">List of path to files intended for download</param>
        /// <param name="targetDirectory">Absolute path to target directory</param>
        /// <param name="instrumentSoftwareVersion">Instrument software version</param>
        public void DownloadFiles(string host, int port, IEnumerable<IExperimentFile> files, string targetDirectory, string instrumentSoftwareVersion)
        {
            var requestList = new List<Request>();

            foreach (var file in files)
            {
                var selectedFile = file;

                // Same duplicate check as in DeleteFiles, but for the Download type and the
                // download resource path.
                if (this.requestQueue.ContainsRequest(
                    RequestType.Download, 
                    new UriBuilder("http", host, port, Settings.Default.DownloadFileResourcePath, "?id=" + selectedFile.Id).Uri, 
                    selectedFile.Id)
                    )
                {
                    continue;
                }

                // The local name is derived from the file and the instrument software version by
                // FileHandlerHelper. That name is shown on the control, used in every message, and
                // resolved under the target directory by GetTargetFilePath.
                var filename = FileHandlerHelper.GetFileNameWithValidExtension(file, instrumentSoftwareVersion);

                var progressControl = new ProgressControl();
                progressControl.Title = Resources.UploadFileDialogTitle;
                progressControl.SetInfoText("Downloading file : " + Path.GetFileName(filename));
                progressControl.SetActualProgress(0);
                progressControl.CancellationSource = new CancellationTokenSource();

                if (this.dialog.IsDisposed)
                {
                    this.dialog = new ProgressControlContainer<ProgressControlBase>();
                }

                this.dialog.Add(progressControl);
                var request = new Request
                {
                    Type = RequestType.Download,
                    TargetUri =
                        new UriBuilder("http", host, port, Settings.Default.DownloadFileResourcePath, "?id=" + file.Id).Uri,
                    ProgressForm = progressControl,
                    
                    ResponseCallback =
                        callbackState =>
                        {
                            // A reply whose content type is accepted is streamed to disk. Any
                            // other reply is parsed as an XML Response, so an error document from
                            // the instrument is reported rather than saved as the file.
                            if (callbackState.Response != null)
                            {
                                var responseStream = callbackState.Response.GetResponseStream();

                                FileStream destinationFileStream = null;
                                // The branch depends only on whether the configured
                                // AcceptedFileMIMEType setting contains the response's
                                // ContentType.
                                if (Settings.Default.AcceptedFileMIMEType.Contains(
                                    callbackState.Response.ContentType))
                                {
                                    try
                                    {
                                        // GetTargetFilePath throws UnauthorizedAccessException
                                        // when the name resolves outside the target directory; the
                                        // matching catch below reports it. FileMode.Create
                                        // overwrites an existing file of the same name.
                                        destinationFileStream = new FileStream(
                                            GetTargetFilePath(targetDirectory, filename),
                                            FileMode.Create,
                                            FileAccess.ReadWrite);

                                        // Scale used when the content is longer than int.MaxValue.
                                        // coef = 2.147483647E+9 / length maps the byte count onto
                                        // the int range of the progress control: a length of
                                        // 4,294,967,294 gives coef of about 0.5, so the full
                                        // download shows as about int.MaxValue.
                                        const double CoefPhy = 2.147483647E+9;

                                        int max = 0;
                                        double coef = 1;
                                        byte[] buffer = null;

                                        // With a known length the buffer is one thousandth of it,
                                        // and at least 1 byte. For example, 5,000,000 bytes give a
                                        // 5,000-byte buffer and about 1,000 reads, while 800 bytes
                                        // give 0, which is raised to 1.
                                        if (callbackState.Response.ContentLength > 0)
                                        {
                                            var bLength = (int)(callbackState.Response.ContentLength / 1000);

                                            if (bLength <= 0)
                                            {
                                                bLength = 1;
                                            }

                                            buffer = new byte[bLength];

                                            // Lengths up to int.MaxValue use the byte count itself
                                            // as the progress maximum, and coef stays 1.
                                            if (callbackState.Response.ContentLength > int.MaxValue)
                                            {
                                                max = int.MaxValue;
                                                coef = CoefPhy / callbackState.Response.ContentLength;
                                            }
                                            else
                                            {
                                                max = (int)callbackState.Response.ContentLength;
                                            }
                                        }
                                        else
                                        {
                                            // When ContentLength is not above 0 (WebResponse
                                            // reports -1 for an unknown length), the maximum is 1,
                                            // the buffer is a fixed 1,024 bytes and coef stays 1.
                                            max = 1;
                                            buffer = new byte[1024];
                                        }

                                        // The maximum is set on the control before the first
                                        // progress value is sent.
                                        this.dispatcher.Invoke(
                                            DispatcherPriority.Normal,
                                            new Action(() =>
                                            {
                                                progressControl.Maximum = max;
                                            }));

                                        int iReadedBytes = 0;
                                        // With a null stream iReadedBytes stays 0, so the loop is
                                        // skipped and the empty file just created is closed and
                                        // reported as downloaded.
                                        if (responseStream != null)
                                        {
                                            iReadedBytes = responseStream.Read(buffer, 0, buffer.Length);
                                        }

                                        long processedData = 0;
                                        // Read returns 0 only at the end of the stream. Each chunk
                                        // is written, added to processedData and shown as
                                        // processedData * coef; after 2,500 bytes with coef 1 the
                                        // control shows 2,500.
                                        while (iReadedBytes != 0)
                                        {
                                            destinationFileStream.Write(buffer, 0, iReadedBytes);
                                            processedData += iReadedBytes;

                                            this.dispatcher.Invoke(
                                                DispatcherPriority.Normal,
                                                new Action(() =>
                                                {
                                                    progressControl.SetActualProgress((int)(processedData * coef));
                                                }));

                                            iReadedBytes = responseStream.Read(buffer, 0, buffer.Length);
                                        }

                                        // On success the file is flushed to disk and closed, then
                                        // the variable is set to null so the finally block does
                                        // not flush and close it again. If an exception is thrown
                                        // earlier the variable is still set, and finally closes
                                        // the partly written file.
                                        destinationFileStream.Flush(true);
                                        destinationFileStream.Close();
                                        destinationFileStream = null;

                                        // Success is reported and FileDownloadCompleted is raised
                                        // inside the dispatcher action, after the file has been
                                        // closed. The XML-reply branch below never raises the
                                        // event, even when ok is 0.
                                        this.dispatcher.Invoke(
                                        DispatcherPriority.Normal,
                                        new Action(() =>
                                        {
                                            if (progressControl != null)
                                            {
                                                progressControl.SetInfoText(
                                                    string.Format(
                                                        CultureInfo.InvariantCulture,
                                                        "File {0} downloaded.",
                                                        Path.GetFileName(filename)));
                                                progressControl.Stop();
                                                this.RaiseFileDownloadCompleted();
                                            }
                                        }));
                                    }
                                    catch (IOException ex)
                                    {
                                        // ProcessException's last parameter, isComException, is
                                        // left false here and in the two catches that follow. Only
                                        // the general catch passes true.
                                        this.ProcessException(
                                            ex,
                                            string.Format(
                                                CultureInfo.CurrentCulture,
                                                "Download file '{0}' from {1} failed.",
                                                filename,
                                                host),
                                                    progressControl);
                                    }
                                    catch (UnauthorizedAccessException ex)
                                    {
                                        this.ProcessException(
                                            ex,
                                            string.Format(
                                                CultureInfo.CurrentCulture,
                                                "Download file '{0}' from {1} failed.",
                                                filename,
                                                host),
                                                    progressControl);
                                    }
                                    catch (System.Security.SecurityException ex)
                                    {
                                        this.ProcessException(
                                            ex,
                                            string.Format(
                                                CultureInfo.CurrentCulture,
                                                "Download file '{0}' from {1} failed.",
                                                filename,
                                                host),
                                                    progressControl);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any exception not caught above, including failures
                                        // reading the response stream, is reported with
                                        // isComException true.
                                        this.ProcessException(
                                            ex,
                                            string.Format(
                                                CultureInfo.CurrentCulture,
                                                "Download file '{0}' from {1} failed.",
                                                filename,
                                                host),
                                                    progressControl,
                                            true);
                                    }
                                    finally
                                    {
                                        // Both streams are closed whatever happened. In this
                                        // branch the response stream is not in a using block, so
                                        // this is where it gets closed.
                                        if (responseStream != null)
                                        {
                                            responseStream.Close();
                                        }

                                        if (destinationFileStream != null)
                                        {
                                            destinationFileStream.Flush(true);
                                            destinationFileStream.Close();
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-file reply: parsed as an XML Response in the same way as
                                    // in DeleteFiles. An ok of 0 only shows "File downloaded." and
                                    // writes nothing to disk.
                                    XmlReader reader = null;

                                    try
                                    {
                                        if (responseStream != null)
                                        {
                                            var serializer = new XmlSerializer(typeof(Response));
                                            reader = XmlReader.Create(responseStream);
                                            var response = (Response)serializer.Deserialize(reader);

                                            if (response != null)
                                            {
                                                if (response.ok == 0)
                                                {
                                                    this.dispatcher.Invoke(
                                                        DispatcherPriority.Normal,
                                                        new Action(() =>
                                                        {
                                                            progressControl.SetInfoText("File downloaded.");
                                                            progressControl.Stop();
                                                        }));
                                                }
                                                else
                                                {
                                                    log.Error(
                                                        string.Format(
                                                            CultureInfo.CurrentCulture,
                                                            "Downloading file '{0}' failed. {1}",
                                                            filename,
                                                            response.Value));

                                                    this.dispatcher.Invoke(
                                                        DispatcherPriority.Normal,
                                                        new Action(() =>
                                                        {
                                                            progressControl.SetError(
                                                                string.Format(
                                                                    CultureInfo.InvariantCulture,
                                                                    "Downloading file '{0}' failed. {1}",
                                                                    filename,
                                                                    response.Value),
                                                                false);
                                                        }));
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error(
                                            string.Format(
                                                CultureInfo.CurrentCulture,
                                                "Download file '{0}' from {1} failed. {2}",
                                                filename,
                                                host,
                                                ex));

                                        this.dispatcher.Invoke(
                                            DispatcherPriority.Normal,
                                            new Action(
                                                () =>
                                                progressControl.SetError(
                                                    string.Format(
                                                        CultureInfo.InvariantCulture,
                                                        "Failed to process response from the instrument. {0}",
                                                        ex.Message),
                                                    true)));
                                    }
                                    finally
                                    {
                                        if (reader != null)
                                        {
                                            reader.Close();
                                        }

                                        if (responseStream != null)
                                        {
                                            responseStream.Close();
                                        }
                                    }
                                }
                            }
                            else if (callbackState.Exception != null)
                            {
                                // Request failure without a response is handled as in DeleteFiles,
                                // with "Download" in the texts.
                                log.Error(
                                    string.Format(
                                        CultureInfo.CurrentCulture,
                                        "Download file '{0}' from {1} failed. {2}",
                                        filename,
                                        host,
                                        callbackState.Exception));

                                this.dispatcher.Invoke(
                                    DispatcherPriority.Normal,
                                    new Action(
                                        () =>
                                        {
                                            var msg = string.Format(
                                                CultureInfo.InvariantCulture, callbackState.Exception.Message);
                                            if (callbackState.Exception is AggregateException)
                                            {
                                                msg = string.Format(
                                                    CultureInfo.InvariantCulture, callbackState.Exception.InnerException.Message);
                                                if (callbackState.Exception.InnerException is OperationCanceledException)
                                                {
                                                    msg = callbackState.Exception.InnerException.Message;
                                                }
                                            }

                                            progressControl.SetError(
                                                 string.Format(CultureInfo.InvariantCulture, "Download '{0}' failed. {1}", filename, msg),
                                                true);
                                        }));
                            }
                        },
                    Param = file.Id
                };

                requestList.Add(request);
            }

            this.dialog.Show();
            this.dialog.Activate();
            this.dialog.Refresh();

            foreach (var request in requestList)
            {
                this.requestQueue.EnqueueRequest(request);
            }
        }

        /// <summary>
        /// Process the request exception and update progress dialog
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="message">Log message</param>
        /// <param name="progressControl">Progress dialog instance</param>
        /// <param name="isComException">if set to <c>true</c> [is com exception].</param>
        private void ProcessException(Exception ex, string message, ProgressControl progressControl, bool isComException = false)
        {
            // Logs the message together with the exception, then shows "message. exception
            // message" on the control through the dispatcher. With a null control only the log
            // entry is written. isComException is passed unchanged as SetError's second argument.
            log.Error(message, ex);
            if (progressControl != null)
            {
                this.dispatcher.Invoke(
                            DispatcherPriority.Normal,
                            new Action(
                            () =>
                            progressControl.SetError(
                            string.Format(CultureInfo.InvariantCulture, "{0}. {1}", message, ex.Message),
                            isComException)));
            }
        }

        /// <summary>
        /// Checks if connection to LC120 instrument is available
        /// </summary>
        /// <param name="strServer">server name</param>
        /// <param name="message">Addition info message</param>
        /// <returns>Information if the connection exists</returns>
        public InstrumentConnectionState IsConnectionAvailable(string strServer, out string message)
        {
            // The result starts as Offline and is refined only when a response arrives. message
            // stays empty unless the status is not 200 or a WebException occurs.
            var result = InstrumentConnectionState.Offline;
            HttpWebRequest httpWebRequest = null;
            HttpWebResponse httpWebResponse = null;
            // Uses the configured instrument port and status path, not a port argument. This is
            // the same URL that UpdateStatus polls.
            var uriBuilder = new UriBuilder(
                "http",
                strServer,
                Settings.Default.InstrumentComPort,
                Settings.Default.InstrumentStatusResourcePath);

            message = string.Empty;

            try
            {
                // Synchronous GET with the configured timeout. HttpWebRequest.GetResponse throws
                // WebException on timeouts, unreachable hosts and error status codes; the catch
                // below turns these into Offline with the exception's message.
                httpWebRequest = (HttpWebRequest)WebRequest.Create(uriBuilder.Uri.ToString());
                httpWebRequest.Timeout = Settings.Default.HttpGetTimeOut;
                httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                // Only statuses that GetResponse returns without throwing reach this point. Any of
                // those other than 200 gives Offline, with the status code and description joined
                // by a line break.
                if (HttpStatusCode.OK != httpWebResponse.StatusCode)
                {
                    result = InstrumentConnectionState.Offline;
                    message = httpWebResponse.StatusCode + "\r\n"
                                                         + httpWebResponse.StatusDescription;
                }
                else
                {
                    var responseStream = httpWebResponse.GetResponseStream();
                    if (responseStream != null)
                    {
                        Telvimex.LC120.InstrumentManager.Instrument instrument = null;
                        try
                        {
                            // XmlSerializer reports malformed or unexpected XML as
                            // InvalidOperationException. That case returns
                            // ConnectedCanNotProcessStatusInfo at once, and the finally block
                            // still closes the response.
                            instrument = this.DeserializeDeviceStatus(responseStream);
                        }
                        catch (InvalidOperationException invalidOperationException)
                        {
                            log.Error(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    "Test connection failed. Failed to deserialize Device Status for instrument {0}. {1}",
                                    strServer,
                                    invalidOperationException));

                            result = InstrumentConnectionState.ConnectedCanNotProcessStatusInfo;
                            return result;
                        }

                        if (instrument != null)
                        {
                            // The protocol versions must match exactly (see IsCompatibleVersion);
                            // otherwise the result is VersionMismatch.
                            if (!this.IsCompatibleVersion(instrument.ProtocolVersion))
                            {
                                result = InstrumentConnectionState.VersionMismatch;
                            }
                            else
                            {
                                // When the version is compatible but there is no Information
                                // element, the result keeps its initial Offline value.
                                if (instrument.Information != null)
                                {
                                    // An instrument reporting Notconnected answered but has remote
                                    // monitoring off. Any other reported status counts as
                                    // Connected.
                                    if (instrument.Information.InstrumentStatus == Telvimex.LC120.InstrumentManager.InstrumentStatus.Notconnected)
                                    {
                                        result = InstrumentConnectionState.ConnectedRemoteMonitoringDisabled;
                                    }
                                    else
                                    {
                                        result = InstrumentConnectionState.Connected;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A null deserialization result, like a null stream below, means the
                            // instrument answered but provided no status.
                            result = InstrumentConnectionState.ConnectedNoStatusInfoAvailable;
                        }
                    }
                    else
                    {
                        result = InstrumentConnectionState.ConnectedNoStatusInfoAvailable;
                    }
                }
            }
            catch (WebException webEx)
            {
                log.Error(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Connection failed for {0}: {1}",
                        strServer,
                        webEx));

                result = InstrumentConnectionState.Offline;
                message = webEx.Message;
                return result;
            }
            finally
            {
                // Closing the response releases the connection. This runs on every path, including
                // the early returns inside the try and the catch.
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// Updates the running experiment data.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        public void UpdateRunningExperimentData(IInstrument instrument)
        {
            // Null or offline instruments are not polled, and nothing on them is changed.
            if (instrument != null && instrument.IsOnline)
            {
                var uriBuilder = new UriBuilder(
                    "http",
                    instrument.IpHost,
                    Settings.Default.InstrumentComPort,
                    Settings.Default.InstrumentFlourescenceDataResiurcePath);

                // Only one poll per URL at a time. The flag for this URL is read (and added as
                // false on first use); if it is still true from an earlier request, this call
                // returns without sending.
                var inProgress = this.fluorescenceDataRequestsInProgress.GetOrAdd(uriBuilder.Uri.ToString(), false);
                if (inProgress)
                {
                    // do not start new request to the same url if prev one is still in progress
                    return;
                }

                // The URL is marked busy before the request is sent. The callback clears the flag
                // first thing, so a later call can poll again once any reply or failure has
                // arrived.
                this.fluorescenceDataRequestsInProgress.AddOrUpdate(uriBuilder.Uri.ToString(), true, (s, b) => true);

                HttpSocket.GetAsyncTask(
                    uriBuilder.Uri,
                    (callbackState) =>
                        {
                            // Cleared before any processing, so a parse failure further down does
                            // not leave the URL blocked.
                            this.fluorescenceDataRequestsInProgress.AddOrUpdate(uriBuilder.Uri.ToString(), false, (s, b) => false);

                            Stream responseStream = null;
                            // A fresh result object is built on each poll and assigned to
                            // OnlineData as a whole, so values from an earlier poll never mix with
                            // new ones.
                            var runningExperimentData = new RunningExperimentData();

                            if (callbackState.Response != null)
                            {
                                responseStream = callbackState.Response.GetResponseStream();
                            }

                            if (responseStream != null)
                            {
                                // The instrument passed as the state argument to GetAsyncTask
                                // below is read back from callbackState.State. Every update is
                                // skipped when this cast gives null.
                                var currentInstrument = callbackState.State as IInstrument;
                                // The status code decides what happens. 200 carries data to parse,
                                // 204 sets OnlineData to null, and anything else stores a generic
                                // error.
                                var httpStatus = ((HttpWebResponse)callbackState.Response).StatusCode;

                                switch (httpStatus)
                                {
                                    case HttpStatusCode.OK:
                                        Experiment experimentStatus = null;
                                        try
                                        {
                                            // A deserialization failure stores a result holding
                                            // only the error and leaves experimentStatus null. The
                                            // block below is then skipped, so that error stays as
                                            // OnlineData.
                                            experimentStatus = DeserializeDeviceFlourescenceData(responseStream);
                                        }
                                        catch (InvalidOperationException invalidOperationException)
                                        {
                                            log.Error(
                                                string.Format(
                                                    CultureInfo.CurrentCulture,
                                                    "Failed to deserialize Flourescence data for instrument {0}. {1}",
                                                    instrument.IpHost,
                                                    invalidOperationException));

                                            if (currentInstrument != null)
                                            {
                                                lock (currentInstrument)
                                                {
                                                    runningExperimentData.Error = string.Format(
                                                        CultureInfo.InvariantCulture,
                                                        "Failed to process response from the instrument. {0}",
                                                        invalidOperationException.Message);

                                                    currentInstrument.OnlineData = runningExperimentData;
                                                }
                                            }
                                        }

                                        if (currentInstrument != null && experimentStatus != null)
                                        {
                                            lock (currentInstrument)
                                            {
                                                // Header values such as name, id, times and cycle
                                                // counts are copied only when Info is present;
                                                // without it only chart data is filled.
                                                if (experimentStatus.Info != null)
                                                {
                                                    runningExperimentData.ExperimentName = experimentStatus.Info.Name;

                                                    // Guid.TryParse sets its out value to Guid.Empty on
                                                    // failure, so ExperimentId is assigned only when the
                                                    // GUID text parses. Otherwise it keeps whatever the
                                                    // new RunningExperimentData holds.
                                                    var guid = Guid.NewGuid();
                                                    if (Guid.TryParse(experimentStatus.Info.GUID, out guid))
                                                    {
                                                        runningExperimentData.ExperimentId = guid;
                                                    }

                                                    runningExperimentData.Start = experimentStatus.Info.StartTime;

                                                    if (experimentStatus.Info.EndTimeSpecified)
                                                    {
                                                        runningExperimentData.EndPredicted = experimentStatus.Info.EndTime;
                                                    }

                                                    runningExperimentData.ExpectedDuration = experimentStatus.Info.ExpectedDuration;
                                                    runningExperimentData.ExpectedLastMesurementPoint =
                                                        experimentStatus.Info.ExpectedLastMeasurement;

                                                    runningExperimentData.ExperimentState =
                                                        this.TranslateRunningExpState(experimentStatus.Info.State);

                                                    // When CurrentTime is present, progress is the
                                                    // number of seconds since StartTime: a start of
                                                    // 10:00:00 and a current time of 10:05:30 give 330.
                                                    // Without it, progress is taken from the measurement
                                                    // timestamps further down.
                                                    if (experimentStatus.Info.CurrentTimeSpecified)
                                                    {
                                                        runningExperimentData.ActualProgress =
                                                            (experimentStatus.Info.CurrentTime - experimentStatus.Info.StartTime)
                                                                .TotalSeconds;
                                                    }

                                                    if (experimentStatus.Info.RunInfo != null)
                                                    {
                                                        runningExperimentData.ActualProgram =
                                                            experimentStatus.Info.RunInfo.ProgramName;

                                                        runningExperimentData.ActualCycle =
                                                            experimentStatus.Info.RunInfo.CurrentCycle;

                                                        runningExperimentData.TotalCycles =
                                                            experimentStatus.Info.RunInfo.TotalCycles;
                                                    }
                                                }

                                                if (experimentStatus.FluorescenceData != null)
                                                {
                                                    // Points are grouped into one SeriesData per dye and
                                                    // well. A dye's list is indexed by the well Index
                                                    // minus 1, so well Index 1 is entry 0.
                                                    var processedData = new Dictionary<string, List<SeriesData>>();
                                                    foreach (var measurement in experimentStatus.FluorescenceData)
                                                    {
                                                        if (!processedData.ContainsKey(measurement.DyeName.ToString()))
                                                        {
                                                            processedData.Add(
                                                                measurement.DyeName.ToString(),
                                                                new List<SeriesData>());
                                                        }

                                                        for (int i = 0; i < measurement.Well.Length; i++)
                                                        {

                                                            // A dye's list that is shorter than the well index
                                                            // is padded with empty series for that dye. With 2
                                                            // entries and Index 5, three are added so that Index
                                                            // 5 lands at entry 4; wells absent from the data
                                                            // keep an empty series with no points.
                                                            if (measurement.Well[i].Index > processedData[measurement.DyeName.ToString()].Count)
                                                            {
                                                                var length = measurement.Well[i].Index -
                                                                             processedData[measurement.DyeName.ToString()].Count;
                                                                for (var j = 0; j < length; j++)
                                                                {
                                                                    var dataSetData = new SeriesData
                                                                    {
                                                                        DyeName = measurement.DyeName.ToString()
                                                                    };

                                                                    processedData[measurement.DyeName.ToString()].Add(dataSetData);
                                                                }
                                                            }

                                                            SeriesData dataset = processedData[measurement.DyeName.ToString()][measurement.Well[i].Index - 1];

                                                            try
                                                            {
                                                                // The tooltip is the plate position derived from the
                                                                // well index and the instrument's plate size. If the
                                                                // conversion throws FormatException or
                                                                // ArgumentException, the plain index text is used
                                                                // instead.
                                                                dataset.Tooltip =
                                                                    NumberToPositionConverter.Convert(
                                                                        measurement.Well[i].Index.ToString(CultureInfo.InvariantCulture),
                                                                        instrument.PlateSize);
                                                            }
                                                            catch (FormatException)
                                                            {
                                                                dataset.Tooltip = measurement.Well[i].Index.ToString(CultureInfo.InvariantCulture);
                                                            }

                                                            catch (ArgumentException)
                                                            {
                                                                dataset.Tooltip = measurement.Well[i].Index.ToString(CultureInfo.InvariantCulture);
                                                            }

                                                            // Y is the well value converted through its
                                                            // invariant-culture text. XTime treats TimeStamp as
                                                            // milliseconds, so 1,500 becomes a TimeSpan of 1.5
                                                            // seconds.
                                                            dataset.Points.Add(
                                                                new DoublePoint
                                                                {
                                                                    Y =
                                                                        Convert.ToDouble(
                                                                            Convert.ToString(
                                                                                measurement.Well[i].Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture),
                                                                    XTime = new TimeSpan((long)measurement.TimeStamp * TimeSpan.TicksPerMillisecond)
                                                                });

                                                            // The colour depends on the well's 1-based position
                                                            // in this measurement's Well array, not on its
                                                            // Index. It is reassigned for every measurement, so
                                                            // the last measurement decides it.
                                                            dataset.Color =
                                                                DefaultColorProvider.GetDefaultColorForPosition(i + 1);
                                                        }

                                                        // Without CurrentTime, progress is overwritten for
                                                        // each measurement in turn. After the loop it holds
                                                        // the last measurement's timestamp divided by 1000;
                                                        // for example 90,000 gives 90.
                                                        if (experimentStatus.Info != null && !experimentStatus.Info.CurrentTimeSpecified)
                                                        {
                                                            runningExperimentData.ActualProgress = measurement.TimeStamp / 1000;
                                                        }
                                                    }

                                                    // The first point time is the smallest timestamp
                                                    // across all measurements divided by 1000. An empty
                                                    // array gives 0, which also avoids Min throwing on
                                                    // an empty sequence.
                                                    if (experimentStatus.FluorescenceData.Length > 0)
                                                    {
                                                        runningExperimentData.FirstMeasurementPointTime =
                                                            experimentStatus.FluorescenceData.Select(
                                                                e => e.TimeStamp)
                                                                .Min() / 1000;
                                                    }
                                                    else
                                                    {
                                                        runningExperimentData.FirstMeasurementPointTime = 0;
                                                    }

                                                    // The series of all dyes are joined into one list.
                                                    // Dyes with an empty list are left out, but empty
                                                    // padding series inside a non-empty list stay.
                                                    var dataSets = new List<SeriesData>();
                                                    foreach (var key in processedData.Keys)
                                                    {
                                                        if (processedData[key] != null && processedData[key].Count > 0)
                                                        {
                                                            dataSets.AddRange(processedData[key]);
                                                        }
                                                    }

                                                    runningExperimentData.ChartData = dataSets;
                                                }

                                                // Assigned even when Info and FluorescenceData are
                                                // both missing, so the instrument then holds an
                                                // empty result rather than the previous data.
                                                currentInstrument.OnlineData = runningExperimentData;
                                            }
                                        }

                                        break;
                                    case HttpStatusCode.NoContent:
                                        if (currentInstrument != null)
                                        {
                                            lock (currentInstrument)
                                            {
                                                currentInstrument.OnlineData = null;
                                            }
                                        }

                                        break;
                                    default:
                                        if (currentInstrument != null)
                                        {
                                            lock (currentInstrument)
                                            {
                                                // Any status other than 200 or 204 stores a generic
                                                // error with no data.
                                                runningExperimentData.Error = string.Format("Can not process response from the instrument.");

                                                currentInstrument.OnlineData = runningExperimentData;
                                            }
                                        }

                                        break;
                                }

                                // Return after the switch. The code below runs only when there is
                                // no response stream.
                                return;
                            }

                            // Without a stream, a 204 reply stores an empty result object. This
                            // differs from the null stored above for a 204 that has a stream.
                            var instr = callbackState.State as IInstrument;
                            if (callbackState.Response != null)
                            {
                                if (((HttpWebResponse)callbackState.Response).StatusCode == HttpStatusCode.NoContent)
                                {
                                    if (instr != null)
                                    {
                                        lock (instr)
                                        {
                                            instr.OnlineData = runningExperimentData;
                                        }
                                    }
                                }
                            }

                            // A failure is logged and stored as "Communication failed." with a
                            // short reason. The reason is a timeout text when the inner
                            // WebException's status is RequestCanceled, the WebExceptionStatus
                            // name for any other inner WebException, and otherwise the exception's
                            // own message. With neither a response nor an exception, nothing is
                            // changed.
                            if (callbackState.Exception != null)
                            {
                                log.Error(
                                    string.Format(
                                        CultureInfo.CurrentCulture,
                                        "Flourescence data communication failed; instrument: {0}. {1}",
                                        instrument.IpHost,
                                        callbackState.Exception));

                                if (instr != null)
                                {
                                    lock (instr)
                                    {
                                        var exceptionMessage = callbackState.Exception.Message;
                                        if (callbackState.Exception.InnerException != null && callbackState.Exception.InnerException is WebException)
                                        {
                                            if ((callbackState.Exception.InnerException as WebException).Status == WebExceptionStatus.RequestCanceled)
                                            {
                                                exceptionMessage = string.Format(
                                                    CultureInfo.InvariantCulture,
                                                    Resources.RequestTimeOutMessage);
                                            }
                                            else
                                            {
                                                exceptionMessage =
                                                    (callbackState.Exception.InnerException as WebException)
                                                        .Status.ToString();
                                            }
                                        }

                                        runningExperimentData.Error = string.Format(
                                            CultureInfo.CurrentCulture,
                                            "Communication failed. {0}",
                                            exceptionMessage);

                                        instr.OnlineData = runningExperimentData;
                                    }
                                }
                            }
                        },
                    instrument,
                    "application/x-www-form-urlencoded");
            }
        }

        /// <summary>
        /// Request instrument status
        /// </summary>
        /// <param name="instrument">Instrument which status was requested</param>
        public void UpdateStatus(IInstrument instrument)
        {
            // Builds the same status URL as IsConnectionAvailable. instrument must not be null,
            // since its IpHost is read before any check.
            var uriBuilder = new UriBuilder(
                "http",
                instrument.IpHost,
                Settings.Default.InstrumentComPort,
                Settings.Default.InstrumentStatusResourcePath);

            // Same one-request-per-URL guard as in UpdateRunningExperimentData, but with a
            // separate dictionary, so status polls and fluorescence polls of one instrument do not
            // block each other.
            var inProgress = this.statusDataRequestsInProgress.GetOrAdd(uriBuilder.Uri.ToString(), false);

            if (inProgress)
            {
                // do not start new request to the same url if prev one is still in progress
                return;
            }

            this.statusDataRequestsInProgress.AddOrUpdate(uriBuilder.Uri.ToString(), true, (s, b) => true);

            HttpSocket.GetAsyncTask(
                uriBuilder.Uri,
                (callbackState) =>
                    {
                        // Cleared first, so any outcome of the callback frees the URL for the next
                        // poll.
                        this.statusDataRequestsInProgress.AddOrUpdate(uriBuilder.Uri.ToString(), false, (s, b) => false);

                        Stream responseStream = null;
                        if (callbackState.Response != null)
                        {
                            responseStream = callbackState.Response.GetResponseStream();
                        }

                        if (responseStream != null)
                        {
                            var currentInstrument = callbackState.State as IInstrument;

                            Telvimex.LC120.InstrumentManager.Instrument deviceStatus = null;
                            try
                            {
                                // A parse failure sets the instrument to Offline with the
                                // serializer's message and leaves deviceStatus null, so the update
                                // block below is skipped.
                                deviceStatus = this.DeserializeDeviceStatus(responseStream);
                            }
                            catch (InvalidOperationException invalidOperationException)
                            {
                                log.Error(
                                    string.Format(
                                        CultureInfo.CurrentCulture,
                                        "Failed to deserialize Device Status for instrument {0}. {1}",
                                        instrument.IpHost,
                                        invalidOperationException));

                                if (currentInstrument != null)
                                {
                                    lock (currentInstrument)
                                    {
                                        currentInstrument.Status = InstrumentStatus.Offline;
                                        currentInstrument.ErrorMessage =
                                            invalidOperationException.Message;
                                    }
                                }
                            }

                            if (currentInstrument != null && deviceStatus != null)
                            {
                                lock (currentInstrument)
                                {
                                    // Everything below happens under the instrument lock. With a
                                    // matching protocol version the reported status is translated
                                    // to the client enum, or set to Undefined when Information is
                                    // missing.
                                    if (this.IsCompatibleVersion(deviceStatus.ProtocolVersion))
                                    {
                                        currentInstrument.Status = deviceStatus.Information != null ?
                                            this.TranslateInstrumentState(deviceStatus.Information.InstrumentStatus) : InstrumentStatus.Undefined;

                                        // For any status except RemoteMonitoringDeactivated, the
                                        // serial number, software version and file list are
                                        // refreshed and the error message is cleared. With
                                        // monitoring deactivated, those fields are emptied
                                        // instead.
                                        if (currentInstrument.Status != InstrumentStatus.RemoteMonitoringDeactivated)
                                        {
                                            currentInstrument.SerialNumber = deviceStatus.Information != null ?
                                                deviceStatus.Information.SerialNumber.ToString(CultureInfo.InvariantCulture) : string.Empty;
                                            currentInstrument.InstrumentSoftwareVersion = deviceStatus.Information != null ?
                                                deviceStatus.Information.SoftwareVersion : string.Empty;
                                            currentInstrument.ErrorMessage = string.Empty;

                                            var experimentFiles = new List<IExperimentFile>();
                                            if (deviceStatus.Experiments != null)
                                            {
                                                // Stored experiments keep their id, name, translated
                                                // status and storage, modified date and size, and
                                                // are marked SyncState.Sync.
                                                foreach (var experiment in deviceStatus.Experiments)
                                                {
                                                    var exp = new ExperimentFile(experiment.id)
                                                    {
                                                        Name = experiment.Name,
                                                        Status = this.TranslateExperimentState(experiment.ExperimentStatus),
                                                        Storage = this.TranslateStorageType(experiment.Storage),
                                                        SynchronizationState = SyncState.Sync,
                                                        ModifiedDate = experiment.ModifiedDate,
                                                        Size = experiment.Size
                                                    };

                                                    experimentFiles.Add(exp);
                                                }
                                            }

                                            if (deviceStatus.AsyncExperiments != null)
                                            {
                                                // Async experiments carry only an id and a name.
                                                // They get Async storage and Async sync state, with
                                                // status, date and size set to null.
                                                foreach (var asyncExperiment in deviceStatus.AsyncExperiments)
                                                {
                                                    var exp = new ExperimentFile(asyncExperiment.id)
                                                    {
                                                        Name = asyncExperiment.Name,
                                                        Status = null,
                                                        Storage = StorageType.Async,
                                                        SynchronizationState = SyncState.Async,
                                                        ModifiedDate = null,
                                                        Size = null
                                                    };

                                                    experimentFiles.Add(exp);
                                                }
                                            }

                                            // The new list replaces the previous one, so files the
                                            // instrument no longer reports disappear.
                                            currentInstrument.Files = experimentFiles;
                                        }
                                        else
                                        {
                                            currentInstrument.SerialNumber = string.Empty;
                                            currentInstrument.InstrumentSoftwareVersion = string.Empty;
                                            currentInstrument.ErrorMessage = string.Empty;
                                            currentInstrument.Files = new List<IExperimentFile>();
                                        }
                                    }
                                    else
                                    {
                                        // A protocol mismatch sets VersionMismatch, clears serial
                                        // number, version and error text, and leaves an empty file
                                        // list.
                                        currentInstrument.Status = InstrumentStatus.VersionMismatch;
                                        currentInstrument.SerialNumber = string.Empty;
                                        currentInstrument.InstrumentSoftwareVersion = string.Empty;
                                        currentInstrument.ErrorMessage = string.Empty;
                                        currentInstrument.Files = new List<IExperimentFile>();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a response stream the instrument is set to Offline and its
                            // details are cleared. Files becomes null here rather than an empty
                            // list.
                            var currentInstrument = callbackState.State as IInstrument;

                            if (currentInstrument != null)
                            {
                                lock (currentInstrument)
                                {
                                    // Remembered before the status is overwritten, so the failure
                                    // is logged only on the change into Offline and not on every
                                    // later poll that also fails.
                                    var prevStateValue = currentInstrument.Status != InstrumentStatus.Offline;

                                    currentInstrument.Status = InstrumentStatus.Offline;
                                    currentInstrument.SerialNumber = string.Empty;
                                    currentInstrument.InstrumentSoftwareVersion = string.Empty;
                                    currentInstrument.Files = null;

                                    if (callbackState.Exception != null)
                                    {
                                        if (prevStateValue)
                                        {
                                            log.Error(
                                                string.Format(
                                                    CultureInfo.CurrentCulture,
                                                    "Status update failed for instrument {0}. {1}",
                                                    instrument.IpHost,
                                                    callbackState.Exception));
                                        }

                                        // The error text is mapped as in
                                        // UpdateRunningExperimentData but stored without a prefix.
                                        // When there is no exception, ErrorMessage keeps its
                                        // previous value.
                                        var exceptionMessage = callbackState.Exception.Message;
                                        if (callbackState.Exception.InnerException != null && callbackState.Exception.InnerException is WebException)
                                        {
                                            if ((callbackState.Exception.InnerException as WebException).Status == WebExceptionStatus.RequestCanceled)
                                            {
                                                exceptionMessage = string.Format(
                                                    CultureInfo.InvariantCulture,
                                                    Resources.RequestTimeOutMessage);
                                            }
                                            else
                                            {
                                                exceptionMessage =
                                                    (callbackState.Exception.InnerException as WebException)
                                                        .Status.ToString();
                                            }
                                        }

                                        currentInstrument.ErrorMessage = exceptionMessage;
                                    }
                                }
                            }
                        }
                    },
                instrument,
                "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// Upload file to LC 120 instrument
        /// </summary>
        /// <param name="host">Name of host (LC120)</param>
        /// <param name="port">Port for communication</param>
        /// <param name="files">List of path to files intended for upload</param>
        public void UploadFiles(string host, int port, IEnumerable<FileInfo> files)
        {
            var requestCollection = new List<Request>();

            foreach (var file in files)
            {
                var selectedFile = file;
                // Uploads all target the same upload path with no id in the URI, so the duplicate
                // check relies on the full local path passed as Param.
                var isContains = this.requestQueue.ContainsRequest(
                    RequestType.Upload,
                    new UriBuilder("http", host, port, Settings.Default.UploadFileResourcePath).Uri,
                    selectedFile.FullName);

                if (isContains)
                {
                    continue;
                }

                var progressControl = new ProgressControl();
                progressControl.Title = Resources.UploadFileDialogTitle;
                progressControl.SetInfoText("Uploading file : " + Path.GetFileName(file.Name));
                progressControl.SetActualProgress(0);
                progressControl.CancellationSource = new CancellationTokenSource();

                if (this.dialog.IsDisposed)
                {
                    this.dialog = new ProgressControlContainer<ProgressControlBase>();
                }

                this.dialog.Add(progressControl);
                // Same request shape as in DeleteFiles, plus a RequestCallback that forwards
                // progress values to the control.
                var request = new Request
                {
                    Type = RequestType.Upload,
                    TargetUri =
                        new UriBuilder("http", host, port, Settings.Default.UploadFileResourcePath).Uri,
                    ProgressForm = progressControl,                    
                    ResponseCallback = (callbackState) =>
                    {
                        // Reply handling matches DeleteFiles. Messages on the control use
                        // file.Name, while the log uses the full local path.
                        if (callbackState.Response != null)
                        {
                            using (var responseStream = callbackState.Response.GetResponseStream())
                            {
                                XmlReader reader = null;

                                try
                                {
                                    if (responseStream != null)
                                    {
                                        var serializer = new XmlSerializer(typeof(Response));
                                        reader = XmlReader.Create(responseStream);
                                        var response = (Response)serializer.Deserialize(reader);

                                        if (response != null)
                                        {
                                            if (response.ok == 0)
                                            {
                                                this.dispatcher.Invoke(
                                                    DispatcherPriority.Normal,
                                                    new Action(() =>
                                                    {
                                                        if (progressControl != null)
                                                        {
                                                            progressControl.SetInfoText(
                                                                string.Format(
                                                                    CultureInfo.InvariantCulture,
                                                                    "File '{0}' uploaded.",
                                                                    file.Name));
                                                            progressControl.Stop();
                                                        }
                                                    }));
                                            }
                                            else
                                            {
                                                log.Error(
                                                    string.Format(
                                                        CultureInfo.CurrentCulture,
                                                        "Uploading file '{0}' failed. {1}",
                                                        file.Name,
                                                        response.Value));

                                                this.dispatcher.Invoke(
                                                    DispatcherPriority.Normal,
                                                    new Action(() =>
                                                    {
                                                        if (progressControl != null)
                                                        {
                                                            progressControl.SetError(
                                                                string.Format(
                                                                    CultureInfo.InvariantCulture,
                                                                    "Uploading file '{0}' failed. {1}",
                                                                    file.Name,
                                                                    response.Value),
                                                                false);
                                                        }
                                                    }));
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(
                                        string.Format(
                                            CultureInfo.CurrentCulture,
                                            "Upload file '{0}' from {1} failed. {2}",
                                            file.FullName,
                                            host,
                                            ex));

                                    this.dispatcher.Invoke(
                                                DispatcherPriority.Normal,
                                                new Action(
                                                () =>
                                                {
                                                    if (progressControl != null)
                                                    {
                                                        progressControl.SetError(
                                                            string.Format(
                                                                CultureInfo.InvariantCulture,
                                                                "Failed to upload file '{0}'. Can not to process response from the instrument. {1}",
                                                                file.Name,
                                                                ex.Message),
                                                            true);
                                                    }
                                                }));
                                }
                                finally
                                {
                                    if (reader != null)
                                    {
                                        reader.Close();
                                    }

                                    if (responseStream != null)
                                    {
                                        responseStream.Close();
                                    }
                                }
                            }
                        }
                        else if (callbackState.Exception != null)
                        {
                            // Here the failure is logged inside the dispatcher action, whereas the
                            // other file methods log before invoking. The message is shortened the
                            // same way as in DeleteFiles.
                            this.dispatcher.Invoke(
                            DispatcherPriority.Normal,
                            new Action(
                            () =>
                                {
                                    log.Error(
                                String.Format(CultureInfo.CurrentCulture, "Upload file '{0}' from {1} failed. {2}", file.FullName, host, callbackState.Exception));

                                    if (progressControl != null)
                                    {
                                        var msg = string.Format(
                                            CultureInfo.InvariantCulture, callbackState.Exception.Message);
                                        if (callbackState.Exception is AggregateException)
                                        {
                                            msg = string.Format(
                                                CultureInfo.InvariantCulture, callbackState.Exception.InnerException.Message);
                                            if (callbackState.Exception.InnerException is OperationCanceledException)
                                            {
                                                msg = callbackState.Exception.InnerException.Message;
                                            }
                                        }

                                        progressControl.SetError(
                                         string.Format(CultureInfo.InvariantCulture, "Upload '{0}' failed. {1}", file.Name, msg),
                                        true);
                                    }
                                }));
                        }
                    },
                    RequestCallback = (requestCallback) =>
                    {
                        // The ProgressState of each RequestCallback state is passed to
                        // SetActualProgress through the dispatcher, so the control shows upload
                        // progress as it is reported.
                        this.dispatcher.Invoke(
                        DispatcherPriority.Normal,
                        new Action(() =>
                            {
                                if (progressControl != null)
                                {
                                    progressControl.SetActualProgress(requestCallback.ProgressState);
                                }
                            }));
                    },
                    Param = file.FullName
                };

                requestCollection.Add(request);
            }

            // Same show-then-enqueue order as in DeleteFiles, so the controls are visible before
            // any upload starts.
            this.dialog.Show();
            this.dialog.Activate();
            this.dialog.Refresh();

            foreach (var request in requestCollection)
            {
                this.requestQueue.EnqueueRequest(request);
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Deserialize the status object from instrument.
        /// </summary>
        /// <param name="responseStream">Stream returned from instrument</param>
        /// <returns>Experiment objeject</returns>
        private Experiment DeserializeDeviceFlourescenceData(Stream responseStream)
        {
            // Decodes the stream as UTF-8 and deserializes an Experiment. Disposing the
            // StreamReader also closes the response stream. Malformed XML throws
            // InvalidOperationException, which the caller catches.
            using (var sr = new StreamReader(responseStream, Encoding.UTF8))
            {
                using (var reader = XmlReader.Create(sr))
                {
                    var serializer = new XmlSerializer(typeof(Experiment));
                    return serializer.Deserialize(reader) as Experiment;
                }
            }
        }

        /// <summary>
        /// Deserializes the device status.
        /// </summary>
        /// <param name="stream">Webresponse stream</param>
        /// <returns>Device status instance</returns>
        private Telvimex.LC120.InstrumentManager.Instrument DeserializeDeviceStatus(Stream stream)
        {
            // Same pattern for the instrument status document. It is used by both
            // IsConnectionAvailable and UpdateStatus, which each catch InvalidOperationException
            // from it.
            using (var sr = new StreamReader(stream, Encoding.UTF8))
            {
                using (var reader = XmlReader.Create(sr))
                {
                    var serializer = new XmlSerializer(typeof(Telvimex.LC120.InstrumentManager.Instrument));
                    return serializer.Deserialize(reader) as Telvimex.LC120.InstrumentManager.Instrument;
                }
            }
        }

        /// <summary>
        /// Builds the full path of a downloaded file and makes sure it lies inside the target directory.
        /// </summary>
        /// <param name="targetDirectory">Target directory</param>
        /// <param name="fileName">File name</param>
        /// <returns>Full path of the file</returns>
        private static string GetTargetFilePath(string targetDirectory, string fileName)
        {
            // An empty or null target resolves against the current directory. A trailing separator
            // is added so the prefix test below cannot match a sibling folder; with C:\Data, a
            // file resolving to C:\Data2\x would otherwise pass.
            var directory = Path.GetFullPath(string.IsNullOrEmpty(targetDirectory) ? "." : targetDirectory);
            if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                directory += Path.DirectorySeparatorChar;
            }

            // GetFullPath collapses .. segments, so C:\Data\ combined with ..\x.rdml becomes
            // C:\x.rdml, which fails the prefix test and throws. An absolute file name replaces
            // the directory in Path.Combine and is tested the same way. The comparison ignores
            // case.
            var fullPath = Path.GetFullPath(Path.Combine(directory, fileName));
            if (!fullPath.StartsWith(directory, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "File name '{0}' does not resolve to a path inside '{1}'.",
                        fileName,
                        directory));
            }

            return fullPath;
        }

        private void RaiseFileDownloadCompleted()
        {
            // Raised with a new EventArgs only when a handler is attached. The only caller is the
            // dispatcher action that runs after a successful file download.
            if (this.FileDownloadCompleted != null)
            {
                this.FileDownloadCompleted(
                    this,
                    new EventArgs());
            }
        }

        /// <summary>
        /// Maps the instrument's experiment status to the client enum. Any value not listed keeps
        /// Undefined.
        /// </summary>
        private ExperimentStatus TranslateExperimentState(InstrumentManager.ExperimentStatus value)
        {
            ExperimentStatus retVal = ExperimentStatus.Undefined;
            switch (value)
            {
                case InstrumentManager.ExperimentStatus.aborted:
                    retVal = ExperimentStatus.Aborted;
                    break;
                case InstrumentManager.ExperimentStatus.error:
                    retVal = ExperimentStatus.Error;
                    break;
                case InstrumentManager.ExperimentStatus.processed:
                    retVal = ExperimentStatus.Processed;
                    break;
                case InstrumentManager.ExperimentStatus.running:
                    retVal = ExperimentStatus.Running;
                    break;
                case InstrumentManager.ExperimentStatus.undefined:
                    retVal = ExperimentStatus.Undefined;
                    break;
                case InstrumentManager.ExperimentStatus.unprocessed:
                    retVal = ExperimentStatus.Unprocessed;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Maps each instrument status to the client's InstrumentStatus, for example Draweropen to
        /// DrawerOpen. Any unlisted value yields Undefined.
        /// </summary>
        private InstrumentStatus TranslateInstrumentState(InstrumentManager.InstrumentStatus value)
        {
            InstrumentStatus retValue = InstrumentStatus.Undefined;

            switch (value)
            {
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Notconnected:
                    retValue = InstrumentStatus.NotConnected;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Startup:
                    retValue = InstrumentStatus.Startup;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Standby:
                    retValue = InstrumentStatus.Standby;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Running:
                    retValue = InstrumentStatus.Running;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Ready:
                    retValue = InstrumentStatus.Ready;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Parking:
                    retValue = InstrumentStatus.Parking;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Parked:
                    retValue = InstrumentStatus.Parked;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Initializing:
                    retValue = InstrumentStatus.Initializing;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Error:
                    retValue = InstrumentStatus.Error;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Draweropen:
                    retValue = InstrumentStatus.DrawerOpen;
                    break;
                case Telvimex.LC120.InstrumentManager.InstrumentStatus.Aborting:
                    retValue = InstrumentStatus.Aborting;
                    break;
                case InstrumentManager.InstrumentStatus.Remotemonitoringdeactivated:
                    retValue = InstrumentStatus.RemoteMonitoringDeactivated;
                    break;
                case InstrumentManager.InstrumentStatus.LidReheating:
                    retValue = InstrumentStatus.LidReheating;
                    break;
            }

            return retValue;
        }

        private RunningExperimentState TranslateRunningExpState(ExperimentInfoState value)
        {
            // Unlisted states fall back to Running, not to an undefined value.
            RunningExperimentState retVal = RunningExperimentState.Running;
            switch (value)
            {
                case ExperimentInfoState.Running:
                    retVal = RunningExperimentState.Running;
                    break;
                case ExperimentInfoState.Aborted:
                    retVal = RunningExperimentState.Aborted;
                    break;
                case ExperimentInfoState.Completed:
                    retVal = RunningExperimentState.Completed;
                    break;
            }

            return retVal;
        }

        private StorageType TranslateStorageType(Storage value)
        {
            // usb, hdd and all map to their counterparts; any other value gives Undefined.
            StorageType retValue = StorageType.Undefined;
            switch (value)
            {
                case Storage.usb:
                    retValue = StorageType.Usb;
                    break;
                case Storage.hdd:
                    retValue = StorageType.Hdd;
                    break;
                case Storage.all:
                    retValue = StorageType.All;
                    break;
            }

            return retValue;
        }

        /// <summary>
        /// Method test compatibility of client and server (instrument) protocol versions.
        /// </summary>
        /// <param name="protocolVersion">Server (instrument) protocol version.</param>
        /// <returns>Boolean value. If true it is compatible.</returns>
        private bool IsCompatibleVersion(string protocolVersion)
        {
            // Compatible means exactly equal to the client version after both are parsed as
            // System.Version. Because "1.01.00" parses as 1.1.0, an instrument sending 1.1.0
            // matches, while 1.01.01 or 1.1 do not.
            var isCompatible = false;

            // Check if server protocol is empty
            System.Version serverProtocolVersion = null;
            // An empty or whitespace version leaves serverProtocolVersion null, and
            // Version.CompareTo(null) returns a positive value, so that instrument counts as
            // incompatible. Text that System.Version cannot parse makes this constructor throw to
            // the caller.
            if (!string.IsNullOrWhiteSpace(protocolVersion))
            {
                serverProtocolVersion = new System.Version(protocolVersion);
            }

            var clientProtocolVersion = new System.Version(InstrumentCommunicator.ProtocolVersion);

            if (clientProtocolVersion.CompareTo(serverProtocolVersion) == 0)
            {
                isCompatible = true;
            }

            return isCompatible;
        }

        #endregion

        #region event handlers

        private void QueueProcessingCompleted(object sender, EventArgs e)
        {
            // Closes the shared dialog once the queue reports completion. A disposed container is
            // left alone, and the file methods create a new one the next time they run.
            if (!this.dialog.IsDisposed)
            {
                this.dialog.TryClose();
            }
        }

        #endregion

        public void Dispose()
        {
            // Runs the managed cleanup, then tells the garbage collector that no finalization is
            // needed.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag turns repeated calls into no-ops. Managed members are released
            // only when called with disposing true.
            if (!disposed)
            {
                if (disposing)
                {
                    // The handler is detached before the queue is disposed, so the queue no longer
                    // calls into this object. The dialog is disposed last.
                    this.requestQueue.ProcessingComplete -= this.QueueProcessingCompleted;
                    this.requestQueue.Dispose();
                    this.dialog.Dispose();
                }

                disposed = true;
            }
        }
    }
}
