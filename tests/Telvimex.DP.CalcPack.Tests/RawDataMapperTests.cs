/*
 * Checks that the raw-data mapper turns two channels of one well into two separate curves. The two
 * channels' excitation and emission filter ids add up to the same number: 1 + 3 and 2 + 2 both
 * give 4.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Telvimex.DP.CalcPack.Tools.RawDataLib;
using Xunit;

// The raw-data mapper is one shared instance whose parameter templates are not thread-safe.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telvimex.DP.CalcPack.Tests
{
    public class RawDataMapperTests
    {
        [Fact]
        public void ChannelsWithTheSameFilterSumStaySeparateCurves()
        {
            var rawData = RawDataXml.Create(new[]
            {
                Tuple.Create(1, "A01", new[]
                {
                    Tuple.Create(1, 3, Enumerable.Repeat(10.0, 5).ToArray()),
                    Tuple.Create(2, 2, Enumerable.Repeat(20.0, 5).ToArray())
                })
            });

            var curves = RawDataMapper.Instance.Parse(new XmlNode[] { rawData.DocumentElement });

            Assert.Equal(2, curves.Count);
            // Each curve is written as its Filter parameter and its one distinct reading. The
            // expected 3:10 and 2:20 pair the emission ids with each channel's constant reading,
            // in channel order.
            Assert.Equal(new[] { "3:10", "2:20" }, curves.Cast<Telvimex.DP.CalcPack.Tools.Data.RdfOriginalCurve>().Select(c => string.Format(CultureInfo.InvariantCulture, "{0}:{1}",
                c.GetParametersFromName("Filter").Single().Value, c.YValues.Distinct().Single())));
        }
    }
}
