using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Interface.Tests
{
    public class ConstantsTests
    {
        /// <summary>
        /// The heat map's call legend lists every call once with its text.
        /// </summary>
        [Fact]
        public void CallLegendListsEachCallOnceWithItsText()
        {
            var items = typeof(CallValues).ToList().Cast<KeyValuePair<Enum, string>>().ToList();

            Assert.Equal(new[] { "Positive", "Negative", "Invalid", "N/A" }, items.Select(i => i.Value));
        }

        /// <summary>
        /// Sample types are stored by their description and read back by matching it, whichever
        /// name the writing part used.
        /// </summary>
        [Fact]
        public void SampleTypeNamesOfOneTypeShareTheStoredText()
        {
            Assert.Equal(SampleType.NegativeControl.GetDescription(), SampleType.NTC.GetDescription());
            Assert.Equal(SampleType.NonReverseTranscription.GetDescription(), SampleType.NRC.GetDescription());
            Assert.Equal(SampleType.Standard.GetDescription(), SampleType.StandardSample.GetDescription());
        }
    }
}
