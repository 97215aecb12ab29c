// Stand-in for the real-time PCR instrument's HTTP interface, written for this project (the device
// itself is not rebuilt). It answers the requests the Instrument Manager sends with the XML its
// reply classes read: the status document, the experiment files, and the fluorescence of the
// running run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace InstrumentStandIn
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 that behaves like the instrument:
    /// <list type="bullet">
    /// <item>GET  /status               the instrument document (protocol and software version, status, serial number, experiment list)</item>
    /// <item>GET  /runningexperiment    the run's information and fluorescence so far; 204 when no run was started</item>
    /// <item>POST /download?id=...      the experiment file</item>
    /// <item>POST /upload               a multipart upload of an experiment file; an unprocessed experiment starts a run when none is running</item>
    /// <item>POST /delete?id=...        removes an experiment file</item>
    /// </list>
    /// The paths are the defaults of the Instrument Manager's settings.
    /// </summary>
    public class InstrumentServer : IDisposable
    {
        public const string Version = "1.01.00";

        private readonly HttpListener listener = new HttpListener();
        private readonly ExperimentStore store;
        private readonly object runSync = new object();
        private Thread listenerThread;
        private RunSimulation run;

        public InstrumentServer(string folder, int port)
        {
            store = new ExperimentStore(folder);
            Port = port;
            ProtocolVersion = Version;
            SerialNumber = 1200001;
            Cycles = 40;
            CycleSeconds = 15;
            Dyes = new[] { "FAM", "VIC" };
            listener.Prefixes.Add(string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port));
        }

        public int Port { get; private set; }

        public ExperimentStore Store
        {
            get { return store; }
        }

        /// <summary>Protocol version the status document reports (the Instrument Manager needs 1.01.00).</summary>
        public string ProtocolVersion { get; set; }

        public long SerialNumber { get; set; }

        /// <summary>Cycles of a run started by an upload.</summary>
        public int Cycles { get; set; }

        /// <summary>Length of one cycle of a run, in seconds.</summary>
        public double CycleSeconds { get; set; }

        /// <summary>Dyes acquired in every cycle.</summary>
        public IList<string> Dyes { get; set; }

        /// <summary>The last run started, running or finished; null before the first.</summary>
        public RunSimulation Run
        {
            get { lock (runSync) { return run; } }
        }

        public void Start()
        {
            listener.Start();
            listenerThread = new Thread(Listen) { IsBackground = true, Name = "Instrument stand-in" };
            listenerThread.Start();
        }

        /// <summary>Starts a run of a held experiment file now.</summary>
        public RunSimulation StartRun(StoredExperiment experiment)
        {
            var started = new RunSimulation(experiment.Name, store.Read(experiment), DateTime.Now, Cycles, CycleSeconds, Dyes);
            lock (runSync)
            {
                run = started;
            }

            return started;
        }

        public void Dispose()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private bool IsRunning(string experimentName)
        {
            var current = Run;
            return current != null && current.IsRunning(DateTime.Now)
                && string.Equals(current.Name, experimentName, StringComparison.OrdinalIgnoreCase);
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
                string method = context.Request.HttpMethod;
                Console.WriteLine("{0:HH:mm:ss} {1} {2}", DateTime.Now, method, context.Request.Url.PathAndQuery);
                switch (path)
                {
                    case "status":
                        WriteXml(context.Response, WriteStatus);
                        break;
                    case "runningexperiment":
                        WriteRunningExperiment(context.Response);
                        break;
                    case "download":
                        Download(context);
                        break;
                    case "upload":
                        Upload(context);
                        break;
                    case "delete":
                        Delete(context);
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try
                {
                    context.Response.StatusCode = 500;
                }
                catch (InvalidOperationException)
                {
                }
            }
            finally
            {
                try
                {
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        private void WriteStatus(XmlWriter w)
        {
            var experiments = store.List();
            w.WriteStartElement("Instrument");
            w.WriteElementString("ProtocolVersion", ProtocolVersion);
            w.WriteStartElement("Information");
            var current = Run;
            w.WriteElementString("InstrumentStatus", current != null && current.IsRunning(DateTime.Now) ? "Running" : "Ready");
            w.WriteElementString("SerialNumber", SerialNumber.ToString(CultureInfo.InvariantCulture));
            w.WriteElementString("SoftwareVersion", Version);
            w.WriteEndElement();
            w.WriteStartElement("Experiments");
            foreach (var e in experiments)
            {
                w.WriteStartElement("Experiment");
                w.WriteAttributeString("id", e.Id);
                w.WriteElementString("Name", e.Name);
                w.WriteElementString("ExperimentStatus", IsRunning(e.Name) ? "running" : e.IsProcessed ? "processed" : "unprocessed");
                w.WriteElementString("Storage", "hdd");
                w.WriteElementString("ModifiedDate", XmlConvert.ToString(e.Modified, XmlDateTimeSerializationMode.Local));
                w.WriteElementString("Size", e.Size.ToString(CultureInfo.InvariantCulture));
                w.WriteEndElement();
            }

            w.WriteEndElement();
            w.WriteEndElement();
        }

        private void WriteRunningExperiment(HttpListenerResponse response)
        {
            var current = Run;
            if (current == null)
            {
                response.StatusCode = (int)HttpStatusCode.NoContent;
                return;
            }

            DateTime now = DateTime.Now;
            bool running = current.IsRunning(now);
            WriteXml(response, w =>
            {
                w.WriteStartElement("Experiment");
                w.WriteStartElement("Info");
                w.WriteElementString("Name", current.Name);
                w.WriteElementString("GUID", current.Guid.ToString());
                w.WriteElementString("StartTime", XmlConvert.ToString(current.Start, XmlDateTimeSerializationMode.Local));
                if (!running)
                {
                    w.WriteElementString("EndTime", XmlConvert.ToString(current.End, XmlDateTimeSerializationMode.Local));
                }

                w.WriteElementString("CurrentTime", XmlConvert.ToString(running ? now : current.End, XmlDateTimeSerializationMode.Local));
                w.WriteElementString("ExpectedDuration", XmlConvert.ToString(current.ExpectedDurationSeconds));
                w.WriteElementString("ExpectedLastMeasurement", XmlConvert.ToString(current.ExpectedDurationSeconds));
                w.WriteElementString("State", running ? "Running" : "Completed");
                w.WriteStartElement("RunInfo");
                w.WriteElementString("ProgramName", "Amplification");
                w.WriteElementString("CurrentCycle", current.CurrentCycle(now).ToString(CultureInfo.InvariantCulture));
                w.WriteElementString("TotalCycles", current.Cycles.ToString(CultureInfo.InvariantCulture));
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("FluorescenceData");
                foreach (var m in current.Measurements(now))
                {
                    w.WriteStartElement("Measurement");
                    w.WriteAttributeString("TimeStamp", m.TimeStampMilliseconds.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("DyeName", m.DyeName);
                    for (int i = 0; i < m.Wells.Length; i++)
                    {
                        w.WriteStartElement("Well");
                        w.WriteAttributeString("Index", (i + 1).ToString(CultureInfo.InvariantCulture));
                        w.WriteAttributeString("Value", XmlConvert.ToString(Math.Round(m.Wells[i], 5)));
                        w.WriteEndElement();
                    }

                    w.WriteEndElement();
                }

                w.WriteEndElement();
                w.WriteEndElement();
            });
        }

        private void Download(HttpListenerContext context)
        {
            var experiment = store.Find(context.Request.QueryString["id"]);
            if (experiment == null)
            {
                WriteResponse(context.Response, false, "No experiment with this id.");
                return;
            }

            byte[] content = store.Read(experiment);
            context.Response.ContentType = "application/x-zip-compressed";
            context.Response.ContentLength64 = content.Length;
            context.Response.OutputStream.Write(content, 0, content.Length);
        }

        private void Delete(HttpListenerContext context)
        {
            var experiment = store.Find(context.Request.QueryString["id"]);
            if (experiment == null)
            {
                WriteResponse(context.Response, false, "No experiment with this id.");
            }
            else if (IsRunning(experiment.Name))
            {
                WriteResponse(context.Response, false, "The experiment is running.");
            }
            else
            {
                store.Delete(experiment);
                WriteResponse(context.Response, true, string.Empty);
            }
        }

        private void Upload(HttpListenerContext context)
        {
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }

            string fileName;
            byte[] content;
            if (!Multipart.TryReadFile(context.Request.ContentType, body, out fileName, out content))
            {
                WriteResponse(context.Response, false, "The request holds no file.");
                return;
            }

            string error;
            var experiment = store.Save(fileName, content, out error);
            if (experiment == null)
            {
                WriteResponse(context.Response, false, error);
                return;
            }

            // The operator starting the uploaded run on the instrument is played by the stand-in
            // itself: an unprocessed experiment starts as soon as no other run is going.
            if (!experiment.IsProcessed)
            {
                var current = Run;
                if (current == null || !current.IsRunning(DateTime.Now))
                {
                    StartRun(experiment);
                }
            }

            WriteResponse(context.Response, true, string.Empty);
        }

        private static void WriteResponse(HttpListenerResponse response, bool ok, string text)
        {
            WriteXml(response, w =>
            {
                w.WriteStartElement("Response");
                w.WriteAttributeString("ok", ok ? "yes" : "no");
                w.WriteString(text);
                w.WriteEndElement();
            });
        }

        private static void WriteXml(HttpListenerResponse response, Action<XmlWriter> write)
        {
            byte[] bytes;
            using (var buffer = new MemoryStream())
            {
                using (var w = XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    write(w);
                }

                bytes = buffer.ToArray();
            }

            response.ContentType = "text/xml; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
