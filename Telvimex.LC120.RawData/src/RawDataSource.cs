/*
 * Holds one sample's raw-data series: amplification points, melting points both flat and grouped
 * by step, and a time-ordered merge of the two. It also carries concentration and replicate values
 * that raise change notifications, and it paints a sample-type cell. InitializeFluorescenceSeries
 * reads the amplification points set in the constructor and the MeltingSeriesPointsData filled by
 * the InitializeMeltingSeries override, so both must be set before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;
using Telvimex.LC120.Infrastructure.Common.DataModel;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.Core;
using SampleTypeEnum = Telvimex.LC120.RawData.SampleTypes;

namespace Telvimex.LC120.RawData
{
    public class RawDataSource : DataSourceBase, IReplicateProvider
    {
        private IEnumerable<DoublePoint> allAmplificationSeriesPointsData;
        private double? concentration;
        private IEnumerable<DoublePoint> fluorescenceSeriesPointsData;
        private IEnumerable<IGrouping<Guid?, DoublePoint>> meltingSeriesByStep;
        private string replicate;

        public IEnumerable<DoublePoint> AllAmplificationSeriesPointsData
        {
            get { return allAmplificationSeriesPointsData; }
        }

        [XmlIgnore]
        public double? Concentration
        {
            get { return concentration; }
            set
            {
                // A notification is raised only on a real change. Assigning the same value,
                // including null over null, does nothing.
                if (concentration != value)
                {
                    concentration = value;
                    RaisePropertyChanged("Concentration");
                }
            }
        }

        [XmlIgnore]
        public IEnumerable<DoublePoint> FluorescenceSeriesPointsData
        {
            get { return fluorescenceSeriesPointsData; }
        }

        [XmlIgnore]
        public IEnumerable<IGrouping<Guid?, DoublePoint>> MeltingSeriesByStep
        {
            get { return meltingSeriesByStep; }
        }

        [XmlIgnore]
        public string Replicate
        {
            get { return replicate; }
            set
            {
                // String inequality compares contents, so setting an equal string raises no
                // notification.
                if (replicate != value)
                {
                    replicate = value;
                    RaisePropertyChanged("Replicate");
                }
            }
        }
        public RawDataSource(FactGraph factGraph, int? lastAmplificationCycle)
            : base(factGraph, true, lastAmplificationCycle)
        {
            // This field must be assigned before InitializeFluorescenceSeries, which enumerates
            // it.
            allAmplificationSeriesPointsData = GetAmplificationPoints(factGraph, null);
            InitializeFluorescenceSeries();
        }

        /// <summary>
        /// Builds every point from a FactMeltingValue. A missing temperature or fluorescence
        /// becomes 0, and XTime is left unset when no time is recorded. Each point is tagged with
        /// its StepID so the grouped form can be derived from the same list.
        /// </summary>
        protected override void InitializeMeltingSeries(FactGraph factGraph, bool filterMelting, Guid? meltingStepId)
        {
            var meltingData = new List<Tuple<Guid?, DoublePoint>>();

            DoublePoint doublePoint;
            foreach (FactMeltingValue measure in factGraph.FactMeltingValue)
            {
                doublePoint = new DoublePoint();
                doublePoint.X = measure.Temperature ?? 0;
                doublePoint.Y = measure.Fluorescence ?? 0;
                if (measure.Time != null)
                {
                    // The stored time is read as a number of seconds, so 90 becomes a TimeSpan of
                    // 1 minute 30 seconds.
                    doublePoint.XTime = TimeSpan.FromSeconds(measure.Time.Value);
                }
                meltingData.Add(new Tuple<Guid?, DoublePoint>(measure.StepID, doublePoint));
            }

            MeltingSeriesPointsData = meltingData.Select(m => m.Item2).ToArray();
            // GroupBy puts points with a null StepID into a group of their own. Groups come out in
            // the order their key first appears, and points keep their measurement order. ToArray
            // fixes the result so later reads do not regroup.
            meltingSeriesByStep = meltingData.GroupBy(m => m.Item1, m => m.Item2).ToArray();
        }

        /// <summary>
        /// Appends amplification points, then melting points, and sorts the result by XTime.
        /// OrderBy is stable, so points with equal XTime keep that append order.
        /// </summary>
        private void InitializeFluorescenceSeries()
        {
            var fluorescenceSeriesData = new List<DoublePoint>();

            foreach (DoublePoint amplificationPoint in allAmplificationSeriesPointsData)
            {
                fluorescenceSeriesData.Add(amplificationPoint);
            }

            foreach (DoublePoint meltingPoint in MeltingSeriesPointsData)
            {
                fluorescenceSeriesData.Add(meltingPoint);
            }

            fluorescenceSeriesPointsData = fluorescenceSeriesData.OrderBy(d => d.XTime).ToArray();
        }

        public override void DrawItem(Graphics graphic, Rectangle drawingArea, Font font, bool isSelected)
        {
            // Nothing is painted for a sample without a type key.
            if (SampleTypeKey != null)
            {
                StringFormat stringFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

                // The color fill is drawn first so the letter sits on top of it. A key that
                // matches none of the five cases below gets the fill with no text.
                graphic.FillRectangle(new SolidBrush(SampleTypeColor), drawingArea);

                switch (SampleTypeKey.Value)
                {
                    case (int)SampleTypeEnum.Unknown:
                        graphic.DrawString("U", font, Brushes.White, drawingArea, stringFormat);
                        break;
                    case (int)SampleTypeEnum.Standard:
                        graphic.DrawString("S", font, Brushes.White, drawingArea, stringFormat);
                        break;
                    case (int)SampleTypeEnum.Positive:
                        graphic.DrawString("+", font, Brushes.White, drawingArea, stringFormat);
                        break;
                    case (int)SampleTypeEnum.Negative:
                        graphic.DrawString("-", font, Brushes.White, drawingArea, stringFormat);
                        break;
                    case (int)SampleTypeEnum.NtcControl:
                        graphic.DrawString("--", font, Brushes.White, drawingArea, stringFormat);
                        break;
                }
            }
        }
    }
}
