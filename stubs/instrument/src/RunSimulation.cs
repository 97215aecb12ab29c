// Stand-in for a run on the instrument, written for this project: a simple model of the
// uploaded run that advances with the clock and gives each well a sigmoid amplification curve.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace InstrumentStandIn
{
    /// <summary>One fluorescence acquisition: one dye, all wells, at one time since the start.</summary>
    public class Measurement
    {
        public int TimeStampMilliseconds { get; set; }

        public string DyeName { get; set; }

        /// <summary>Value per well; index 0 is well 1.</summary>
        public double[] Wells { get; set; }
    }

    /// <summary>
    /// The run of one uploaded experiment: <see cref="Cycles"/> cycles of
    /// <see cref="CycleSeconds"/> each, one acquisition per dye at the end of every cycle. The
    /// curve parameters of each well (baseline, plateau, threshold cycle, steepness, and whether it
    /// amplifies at all) come from a hash of the experiment file's content, so different uploads
    /// give different curves and the same upload gives the same ones.
    /// </summary>
    public class RunSimulation
    {
        public const int WellCount = 96;

        private readonly byte[] seed;

        public RunSimulation(string name, byte[] content, DateTime start, int cycles, double cycleSeconds, IEnumerable<string> dyes)
        {
            Name = name;
            Guid = Guid.NewGuid();
            Start = start;
            Cycles = cycles;
            CycleSeconds = cycleSeconds;
            Dyes = dyes.ToList();
            using (var sha = SHA256.Create())
            {
                seed = sha.ComputeHash(content ?? new byte[0]);
            }
        }

        public string Name { get; private set; }

        public Guid Guid { get; private set; }

        public DateTime Start { get; private set; }

        public int Cycles { get; private set; }

        public double CycleSeconds { get; private set; }

        public IList<string> Dyes { get; private set; }

        public double ExpectedDurationSeconds
        {
            get { return Cycles * CycleSeconds; }
        }

        public DateTime End
        {
            get { return Start.AddSeconds(ExpectedDurationSeconds); }
        }

        public bool IsRunning(DateTime now)
        {
            return now < End;
        }

        /// <summary>Cycles finished by <paramref name="now"/> (0 before the first acquisition).</summary>
        public int CompletedCycles(DateTime now)
        {
            double elapsed = (now - Start).TotalSeconds;
            return Math.Max(0, Math.Min(Cycles, (int)Math.Floor(elapsed / CycleSeconds)));
        }

        /// <summary>The cycle in progress at <paramref name="now"/>, counted from 1.</summary>
        public int CurrentCycle(DateTime now)
        {
            return Math.Min(Cycles, CompletedCycles(now) + 1);
        }

        /// <summary>Every acquisition made by <paramref name="now"/>.</summary>
        public IEnumerable<Measurement> Measurements(DateTime now)
        {
            int done = CompletedCycles(now);
            for (int cycle = 1; cycle <= done; cycle++)
            {
                int timeStamp = (int)Math.Round(cycle * CycleSeconds * 1000);
                for (int d = 0; d < Dyes.Count; d++)
                {
                    var values = new double[WellCount];
                    for (int well = 1; well <= WellCount; well++)
                    {
                        values[well - 1] = Fluorescence(well, d, cycle);
                    }

                    yield return new Measurement { TimeStampMilliseconds = timeStamp, DyeName = Dyes[d], Wells = values };
                }
            }
        }

        /// <summary>Baseline plus a logistic rise around the well's threshold cycle.</summary>
        public double Fluorescence(int well, int dye, int cycle)
        {
            double baseline = 0.05 + 0.05 * Unit(well, dye, 0);
            bool amplifies = Unit(well, dye, 1) >= 0.15;
            double plateau = amplifies ? 0.6 + 0.8 * Unit(well, dye, 2) : 0.0;
            double thresholdCycle = Cycles * (0.45 + 0.3 * Unit(well, dye, 3));
            double steepness = 1.2 + 0.8 * Unit(well, dye, 4);
            double drift = 0.0005 * cycle;
            return baseline + drift + plateau / (1.0 + Math.Exp(-(cycle - thresholdCycle) / steepness));
        }

        /// <summary>A number in [0, 1) fixed by the run's content, the well, the dye and the parameter.</summary>
        private double Unit(int well, int dye, int parameter)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (byte b in seed)
                {
                    h = (h ^ b) * 16777619;
                }

                foreach (int v in new[] { well, dye, parameter })
                {
                    h = (h ^ (uint)v) * 16777619;
                    h ^= h >> 15;
                    h *= 2246822519;
                    h ^= h >> 13;
                }

                return (h & 0xFFFFFF) / (double)0x1000000;
            }
        }
    }
}
