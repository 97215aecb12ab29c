/*
 * Builds in-memory raw-data XML documents for the mapper tests, with synthetic readings that
 * Sigmoid can supply. The single-channel Create puts each well's readings in one channel with the
 * given filter ids and passes them to the multi-channel Create. That overload writes one
 * Amplification program of Quantification measurements per well and channel. It then adds fixed
 * tables of excitation and emission filters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;

namespace Telvimex.DP.CalcPack.Tests
{
    /// <summary>
    /// Builds raw-data XML (the RawDataFormat layout) for tests.
    /// </summary>
    internal static class RawDataXml
    {
        public static double[] Sigmoid(int cycles, double baseline, double height, double midpoint)
        {
            // Gives readings for cycles 1 to cycles: a baseline, a drift of 0.5 per cycle, and a
            // logistic rise of the given height with steepness 0.7 that is half done at the
            // midpoint. For example, baseline 0, height 100 and midpoint 2 give 51 at cycle 2 (1
            // of drift plus 50).
            return Enumerable.Range(1, cycles)
                .Select(x => baseline + 0.5 * x + height / (1 + Math.Exp(-0.7 * (x - midpoint))))
                .ToArray();
        }

        /// <summary>
        /// One quantification curve per well (position, name, readings) on the given channel.
        /// </summary>
        public static XmlDocument Create(IEnumerable<Tuple<int, string, double[]>> wells, int excitation = 1, int emission = 1)
        {
            return Create(wells.Select(w => Tuple.Create(w.Item1, w.Item2, new[] { Tuple.Create(excitation, emission, w.Item3) })));
        }

        /// <summary>
        /// Wells with several channels: (excitation id, emission id, readings) each.
        /// </summary>
        public static XmlDocument Create(IEnumerable<Tuple<int, string, Tuple<int, int, double[]>[]>> wells)
        {
            var xml = new StringBuilder("<RawData Version=\"1.0\"><Wells>");
            foreach (var well in wells)
            {
                xml.AppendFormat("<Well Position=\"{0}\" PositionName=\"{1}\"><Programs><Program Id=\"1\" Name=\"Amplification\"><Channels>", well.Item1, well.Item2);
                foreach (var channel in well.Item3)
                {
                    // The channel tuple is (excitation, emission, readings), so Item2 fills
                    // EmissionFilterId and Item1 fills ExcitationFilterId.
                    xml.AppendFormat("<Channel EmissionFilterId=\"{0}\" ExcitationFilterId=\"{1}\"><MeasurementTypes><MeasurementType Type=\"Quantification\"><Measurements>", channel.Item2, channel.Item1);
                    for (int i = 0; i < channel.Item3.Length; i++)
                    {
                        // Sequence numbers start at 1. Readings are formatted with the invariant
                        // culture so the decimal separator stays a dot on any machine.
                        xml.AppendFormat(CultureInfo.InvariantCulture, "<Measurement Sequence=\"{0}\" Validity=\"true\"><Value>{1}</Value></Measurement>", i + 1, channel.Item3[i]);
                    }

                    xml.Append("</Measurements></MeasurementType></MeasurementTypes></Channel>");
                }

                xml.Append("</Channels></Program></Programs></Well>");
            }

            xml.Append("</Wells><FilterTypes><ExcitationFilters>");
            // Only filter ids 1 to 3 are declared in each table. Excitation wavelengths come out
            // as 4.7e-7, 4.9e-7 and 5.1e-7, and emission wavelengths as 5.4e-7, 5.7e-7 and 6.0e-7.
            for (int id = 1; id <= 3; id++)
            {
                xml.AppendFormat(CultureInfo.InvariantCulture, "<Filter Id=\"{0}\" Name=\"Ex{0}\"><Position>{0}</Position><WaveLength>{1}</WaveLength></Filter>", id, 4.5e-7 + id * 2e-8);
            }

            xml.Append("</ExcitationFilters><EmissionFilters>");
            for (int id = 1; id <= 3; id++)
            {
                xml.AppendFormat(CultureInfo.InvariantCulture, "<Filter Id=\"{0}\" Name=\"Em{0}\"><Position>{0}</Position><WaveLength>{1}</WaveLength></Filter>", id, 5.1e-7 + id * 3e-8);
            }

            xml.Append("</EmissionFilters></FilterTypes></RawData>");
            var document = new XmlDocument();
            document.LoadXml(xml.ToString());
            return document;
        }
    }
}
