// Stand-in for the real-time PCR instrument, written for this project: starts the HTTP server
// that answers the Instrument Manager on 127.0.0.1.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace InstrumentStandIn
{
    public static class Program
    {
        private const string Usage =
            "usage: InstrumentStandIn.exe [--port 8080] [--folder DIR] [--cycles 40] [--cycle-seconds 15] [--dyes FAM,VIC] [--serial 1200001] [--protocol-version 1.01.00]";

        public static int Main(string[] args)
        {
            int port = 8080;
            string folder = Path.Combine(Path.GetTempPath(), "instrument-stand-in");
            int cycles = 40;
            double cycleSeconds = 15;
            string[] dyes = { "FAM", "VIC" };
            long serial = 1200001;
            string protocolVersion = InstrumentServer.Version;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string value = i + 1 < args.Length ? args[i + 1] : null;
                    switch (args[i])
                    {
                        case "--port": port = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
                        case "--folder": folder = value; i++; break;
                        case "--cycles": cycles = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
                        case "--cycle-seconds": cycleSeconds = double.Parse(value, CultureInfo.InvariantCulture); i++; break;
                        case "--dyes": dyes = value.Split(',').Select(d => d.Trim()).Where(d => d.Length > 0).ToArray(); i++; break;
                        case "--serial": serial = long.Parse(value, CultureInfo.InvariantCulture); i++; break;
                        case "--protocol-version": protocolVersion = value; i++; break;
                        default: throw new ArgumentException(args[i]);
                    }
                }
            }
            catch (Exception)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            using (var server = new InstrumentServer(folder, port) { Cycles = cycles, CycleSeconds = cycleSeconds, Dyes = dyes, SerialNumber = serial, ProtocolVersion = protocolVersion })
            {
                server.Start();
                Console.WriteLine("Instrument stand-in on http://127.0.0.1:{0}/, experiments in {1}", port, server.Store.Folder);
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }

            return 0;
        }
    }
}
