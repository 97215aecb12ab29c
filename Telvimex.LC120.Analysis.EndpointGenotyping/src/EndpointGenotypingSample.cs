/*
 * Represents one sample as a single point on the genotyping scatter plot, implementing ISerieData
 * so the chart can read its coordinates, colour, marker and tooltip. The point comes from the
 * measured EPF1/EPF2 pair, while colour and marker shape are derived from GroupType rather than
 * stored. The calculated values and GroupTypeCalculated sit alongside the measured ones and take
 * part in equality and cloning. Hashing uses Graph1Id. Excluded, GeneName, Removed, GroupType and
 * GroupTypeCalculated raise PropertyChanged, while the auto-properties do not.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

using ChartFX.WinForms;

using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Analysis.EndpointGenotyping;
using Telvimex.LC120.ControlKit;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    public class EndpointGenotypingSample : ISerieData, INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// These are the measured coordinates; if either one is null, GetDataPoints gives the
        /// sample no plot point.
        /// </summary>
        public double? EPF1
        {
            get;
            set;
        }

        public double? EPF2
        {
            get;
            set;
        }

        /// <summary>
        /// Within this class the calculated values are read only by Equals and Clone.
        /// </summary>
        public double? EPF1Calculated
        {
            get;
            set;
        }

        public double? EPF2Calculated
        {
            get;
            set;
        }

        bool excluded;

        /// <summary>
        /// A removed sample reads as excluded while the excluded field keeps its own value, so
        /// clearing Removed brings the stored flag back into view.
        /// </summary>
        public bool Excluded
        {
            set
            {
                excluded = value;

                RaisePropertyChanged("Excluded");
            }
            get
            {
                // A sample is considered excluded only if the Excluded flag is set to true or the Removed flag is set to true.
                return excluded || removed;
            }
        }

        string geneName;

        public string GeneName
        {
            set
            {
                geneName = value;

                RaisePropertyChanged("GeneName");
            }
            get
            {
                return geneName;
            }
        }

        public Guid Graph1Id
        {
            get;
            set;
        }

        public Guid Graph2Id
        {
            get;
            set;
        }
        
        bool removed;
        
        public bool Removed
        {
            set
            {
                removed = value;

                RaisePropertyChanged("Removed");
            }
            get
            {
                return removed;
            }
        }

        /// <summary>
        /// Compares property by property, including the derived Color and Excluded (which folds in
        /// Removed), but leaves out MarkerShape, Tag and event subscribers. It returns false for
        /// null or any other type. Since Graph1Id is among the compared values, equal samples share
        /// the hash from GetHashCode.
        /// </summary>
        public override bool Equals(object obj)
        {
            var sample = obj as EndpointGenotypingSample;
            
            bool isEqual = false;

            if (sample != null)
            {
                isEqual = (Description == sample.Description) &&
                    (EPF1Calculated == sample.EPF1Calculated) &&
                    (EPF2Calculated == sample.EPF2Calculated) &&
                    (EPF1 == sample.EPF1) &&
                    (EPF2 == sample.EPF2) &&
                    (Excluded == sample.Excluded) &&
                    (Color == sample.Color) &&
                    (GalleryType == sample.GalleryType) &&
                    (GeneName == sample.GeneName) &&
                    (Graph1Id == sample.Graph1Id) &&
                    (Graph2Id == sample.Graph2Id) &&
                    (GroupType == sample.GroupType) &&
                    (GroupTypeCalculated== sample.GroupTypeCalculated) &&
                    (MarkerSize == sample.MarkerSize) &&
                    (Name == sample.Name) &&
                    (Removed == sample.Removed) &&
                    (SampleName == sample.SampleName) &&
                    (Tooltip == sample.Tooltip);
            }

            return isEqual;
        }

        /// <summary>
        /// Hashes only Id, which is Graph1Id, so changing Graph1Id changes the hash of a sample
        /// already stored in a hashed set or dictionary.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        #region ISerieData Members

        [XmlIgnore]
        public System.Drawing.Color Color
        {
            // Always derived from GroupType: each of the five known group types maps to its own
            // fixed RGB value, and any other value falls back to gray. The setter discards what it
            // is given.
            get
            {
                var color = System.Drawing.Color.Gray;

                switch (GroupType)
                {
                    case GroupType.Heterozygote:
                        color = System.Drawing.Color.FromArgb(0xF8, 0x8B, 0x07);
                        break;
                    case GroupType.Mutant:
                        color = System.Drawing.Color.FromArgb(0x43, 0x7B, 0xB5);
                        break;
                    case GroupType.Negative:
                        color = System.Drawing.Color.FromArgb(0x66, 0x99, 0x00);
                        break;
                    case GroupType.Unknown:
                        color = System.Drawing.Color.FromArgb(0xCC, 0x00, 0x33);
                        break;
                    case GroupType.Wildtype:
                        color = System.Drawing.Color.FromArgb(0xB5, 0x47, 0x96);
                        break;
                }

                return new System.Drawing.SolidBrush(color).Color;
            }
            set
            { 

            }
        }

        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Mirrors GeneName; there is no separate dye field.
        /// </summary>
        public string DyeName
        {
            get
            {
                return geneName;
            }
        }

        public Gallery GalleryType
        {
            get;
            set;
        }

        private GroupType groupType;

        public GroupType GroupType
        {
            get
            {
                return groupType;
            }

            set
            {
                groupType = value;
                RaisePropertyChanged("GroupType");
            }
        }

        private GroupType groupTypeCalculated;

        public GroupType GroupTypeCalculated
        {
            get
            {
                return groupTypeCalculated;
            }

            set
            {
                groupTypeCalculated = value;
                RaisePropertyChanged("GroupTypeCalculated");
            }
        }

        /// <summary>
        /// Reuses Graph1Id, so two samples with the same Graph1Id share an Id and a hash code.
        /// </summary>
        public Guid Id
        {
            get
            {
                return Graph1Id;
            }
        }

        /// <summary>
        /// Derived from GroupType like Color: heterozygote and wildtype draw triangles, mutant and
        /// negative draw circles, unknown draws a diamond, and anything else draws no marker. The
        /// setter is empty, so the MarkerShape assignment in Clone changes nothing.
        /// </summary>
        public MarkerShape MarkerShape
        {
            get
            {

                switch (GroupType)
                {
                    case GroupType.Heterozygote:
                        {
                            return MarkerShape.Triangle;
                        }

                    case GroupType.Mutant:
                        {
                            return MarkerShape.Circle;
                        }

                    case GroupType.Negative:
                        {
                            return MarkerShape.Circle;
                        }

                    case GroupType.Unknown:
                        {
                            return MarkerShape.Diamond;
                        }

                    case GroupType.Wildtype:
                        {
                            return MarkerShape.Triangle;
                        }

                    default:
                        {
                            return MarkerShape.None;
                        }

                }
            }
            set
            { // Setter method has no implementation.
            } 
        }

        public short MarkerSize
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string SampleName
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the sample itself, so code that holds only the ISerieData can reach the sample;
        /// assignments are ignored.
        /// </summary>
        [XmlIgnore]
        public object Tag
        {
            get
            {
                return this;
            }
            set { }
        }

        public string Tooltip
        {
            get;
            set;
        }

        #endregion

        #region IDataSeries Members

        /// <summary>
        /// Yields exactly one point (X = EPF1, Y = EPF2) when both values are present and an empty
        /// array otherwise; the calculated EPF values are never used here. Example: EPF1 0.8 with
        /// EPF2 null gives no point.
        /// </summary>
        public DoublePoint[] GetDataPoints()
        {
            DoublePoint[] points;

            if (EPF1!= null && EPF2!=null)
            {
                points = new DoublePoint[]
                {
                    new DoublePoint()
                    {
                        X = EPF1.Value,
                        Y = EPF2.Value
                    }
                };
            }
            else
            {
                points = new DoublePoint[]
                {
                };
            }

            return points;
        }

        /// <summary>
        /// Same result as GetDataPoints; the class keeps no separate raw pair.
        /// </summary>
        public DoublePoint[] GetRawDataPoints()
        {
            return GetDataPoints();
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Utilyty method.")]
        protected void RaisePropertyChanged(string propertyName)
        {
            // Does nothing when no handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// The initializer runs the setters, but the new object has no subscribers yet, so no
        /// events reach anyone. Excluded is copied from its getter, so cloning a removed sample
        /// also sets the copy's own excluded flag: after Removed is cleared on the copy it still
        /// reads as excluded, unlike the source.
        /// </summary>
        public object Clone()
        {
            var sample = new EndpointGenotypingSample()
            {
                Description = Description,
                EPF1Calculated = EPF1Calculated,
                EPF2Calculated = EPF2Calculated,
                EPF1 = EPF1,
                EPF2 = EPF2,
                Excluded = Excluded,
                GalleryType = GalleryType,
                GeneName = GeneName,
                Graph1Id = Graph1Id,
                Graph2Id = Graph2Id,
                GroupType = GroupType,
                GroupTypeCalculated = GroupTypeCalculated,
                MarkerShape = MarkerShape,
                MarkerSize = MarkerSize,
                Name = Name,
                Removed = Removed,
                SampleName = SampleName,
                Tooltip = Tooltip
            };

            return sample;
        }

        #endregion
    }
}
