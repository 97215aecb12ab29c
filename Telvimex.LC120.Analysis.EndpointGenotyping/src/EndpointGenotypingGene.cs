/*
 * Models one gene's classification borders on the endpoint scatter plot: a threshold plus four
 * ascending angles, each mark-area angle followed by an unknown-area angle. The limits for these
 * angles are read from SettingsHelper when the gene is built, and the field defaults are used when
 * no settings come back. Property setters clamp each angle to the min/max range and, when
 * ValidationEnabled is on, also keep it between its neighbours. SetAreas instead writes all four
 * at once and then runs CorrectAreas to restore the ordering. Every public setter except
 * ValidationEnabled raises PropertyChanged, while the constructors, SetAreas and CorrectAreas
 * write fields directly without notifying.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

using Telvimex.LC120.Analysis.EndpointGenotyping.Services;

namespace Telvimex.LC120.Analysis.EndpointGenotyping
{
    public class EndpointGenotypingGene : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Fixed when the instance is created and never reassigned, so a Clone gets a different Id
        /// than its source.
        /// </summary>
        private readonly Guid id = Guid.NewGuid();

        private string geneName;
        private double markArea1Angle1;
        private double markArea2Angle1;
        private bool removed;
        private double threshold;
        private double unknownArea1;
        private double unknownArea2;
        private bool validationEnabled;
        /// <summary>
        /// These are the default limits used when SettingsHelper.GetSettings returns null;
        /// otherwise the constructor replaces all five of them. The gap values set the spacing kept
        /// by CorrectAreas and by the validating setters.
        /// </summary>
        private double maxAngle = 50;
        private double minAngle = 0.1;
        private double minHeterozygoteAreaAngle = 1;
        private double minThreshold = 0.3;
        private int? selectedCycle;
        private double minUnknownAngle = 0.5;

        /// <summary>
        /// Reads the limits once per gene, so each instance keeps the values it copied at
        /// construction. selectedCycle is not touched here and stays null.
        /// </summary>
        public EndpointGenotypingGene()
        {
            var settings = SettingsHelper.GetSettings();

            if (settings != null)
            {
                maxAngle = settings.MaxAngle;
                minAngle = settings.MinAngle;
                minThreshold = settings.MinThreshold;
                minUnknownAngle = settings.MinUnknownAreaAngle;
                minHeterozygoteAreaAngle = settings.MinHeterozygoteAreaAngle;
            }
        }

        /// <summary>
        /// Stores the given values straight into the fields, so the threshold and angles are
        /// neither clamped nor reordered here and no PropertyChanged is raised. A threshold of 0.1
        /// stays 0.1 even though the setter would raise it to minThreshold. ValidationEnabled stays
        /// false.
        /// </summary>
        public EndpointGenotypingGene(string geneName, double threshold,
            double angle1, double unknown1, double angle2, double unknown2)
            : this()
        {
            this.geneName = geneName;

            this.threshold = threshold;

            this.markArea1Angle1 = angle1;
            this.unknownArea1 = unknown1;
            this.markArea2Angle1 = angle2;
            this.unknownArea2 = unknown2;
        }

        public string GeneName
        {
            get 
            { 
                return geneName;
            }
            set
            {
                geneName = value;
                RaisePropertyChanged("GeneName");
            }
        }

        /// <summary>
        /// Defines if area values are kept in order relative to each other when they are set.
        /// Is false by default, when the gene is created.
        /// </summary>
        [XmlIgnore]
        public bool ValidationEnabled
        {
            get
            {
                return validationEnabled;
            }
            set
            {
                validationEnabled = value;
            }
        }

        /// <summary>
        /// The cycle for which samples are displayed on graph
        /// </summary>
        [XmlIgnore]
        public int? SelectedCycle
        {
            get
            {
                return selectedCycle;
            }
            set
            {
                selectedCycle = value;
                RaisePropertyChanged("SelectedCycle");
            }
        }

        /// <summary>
        /// Clamps the four borders in ascending order so each keeps its minimum gap from the one
        /// before it. Each step uses the value just corrected, so the order of the regions matters.
        /// Example with defaults (max 50, heterozygote gap 1, unknown gap 0.5): markArea1Angle1 is
        /// capped at 48, unknownArea1 at 48.5, markArea2Angle1 at 49.5, unknownArea2 at 50.
        /// </summary>
        public void CorrectAreas()
        {
            #region Correct markArea1Angle1's value

            if (markArea1Angle1 < minAngle)
            {
                markArea1Angle1 = minAngle;
            }
            else if (markArea1Angle1 > maxAngle - minHeterozygoteAreaAngle - 2 * minUnknownAngle)
            {
                markArea1Angle1 = maxAngle - minHeterozygoteAreaAngle - 2 * minUnknownAngle;
            }

            #endregion

            #region Correct unknownArea1 

            if (unknownArea1 < markArea1Angle1 + minUnknownAngle)
            {
                unknownArea1 = markArea1Angle1 + minUnknownAngle;
            }
            else if (unknownArea1 > maxAngle - minHeterozygoteAreaAngle - minUnknownAngle)
            {
                unknownArea1 = maxAngle - minHeterozygoteAreaAngle - minUnknownAngle;
            }

            #endregion

            #region Correct markArea2Angle1's value

            if (markArea2Angle1 < unknownArea1 + minHeterozygoteAreaAngle)
            {
                markArea2Angle1 = unknownArea1 + minHeterozygoteAreaAngle;
            }
            else if (markArea2Angle1 > maxAngle - minUnknownAngle)
            {
                markArea2Angle1 = maxAngle - minUnknownAngle;
            }

            #endregion

            #region Correct unknownArea2

            if (unknownArea2 < markArea2Angle1 + minUnknownAngle)
            {
                unknownArea2 = markArea2Angle1 + minUnknownAngle;
            }
            else if (unknownArea2 > maxAngle)
            {
                unknownArea2 = maxAngle;
            }

            #endregion
        }

        /// <summary>
        /// Writes all four borders before correcting them, so the ordering checks see the new set
        /// together rather than comparing each value against old neighbours one at a time, as the
        /// validating setters do. No PropertyChanged is raised for the changed values.
        /// </summary>
        public void SetAreas(double angleArea1, double unknown1, double angleArea2, double unknown2)
        {
            markArea1Angle1 = angleArea1;
            unknownArea1 = unknown1;
            markArea2Angle1 = angleArea2;
            unknownArea2 = unknown2;

            CorrectAreas();
        }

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

        public double ThresholdValue
        {
            get
            {
                return threshold;
            }
            set
            {
                // Any value not above minThreshold is replaced by it: with the default 0.3,
                // setting 0.2 or 0.3 stores 0.3, and setting 0.35 stores 0.35. There is no upper
                // limit.
                if (value > minThreshold)
                {
                    threshold = value;
                }
                else 
                { 
                    threshold = minThreshold;
                }

                RaisePropertyChanged("ThresholdValue");
            }
        }

        public double MarkArea1Angle1
        {
            get
            {
                return markArea1Angle1;
            }
            set
            {
                // With validation on, the value is first clamped to the minAngle..maxAngle range
                // and then capped at unknownArea1 itself, without the unknown gap that
                // CorrectAreas keeps. With unknownArea1 at 10, setting 12 stores 10. Apart from
                // minAngle there is no lower bound.
                if (validationEnabled)
                {
                    var validLeftValue = GetValidAngle(value);

                    if (validLeftValue < unknownArea1)
                    {
                        markArea1Angle1 = validLeftValue;
                    }
                    else
                    {
                        markArea1Angle1 = unknownArea1;
                    }
                }
                else
                {
                    markArea1Angle1 = GetValidAngle(value);
                }

                RaisePropertyChanged("MarkArea1Angle1");
            }
        }

        public double MarkArea2Angle1
        {
            get
            {
                return markArea2Angle1;
            }
            set
            {
                // The lower bound is tested first, so if unknownArea1 plus the heterozygote gap
                // lies above unknownArea2 minus the unknown gap, the lower bound wins. Example
                // with defaults, unknownArea1 at 8 and unknownArea2 at 20: setting 5 stores 9,
                // setting 25 stores 19.5, and setting 15 stores 15.
                if (validationEnabled)
                {
                    var validRightValue = GetValidAngle(value);

                    if (validRightValue < unknownArea1 + minHeterozygoteAreaAngle)
                    {
                        markArea2Angle1 = unknownArea1 + minHeterozygoteAreaAngle;
                    } 
                    else if (validRightValue > unknownArea2 - minUnknownAngle)
                    {
                        markArea2Angle1 = unknownArea2 - minUnknownAngle;
                    }
                    else
                    {
                        markArea2Angle1 = validRightValue;
                    }
                }
                else
                {
                    markArea2Angle1 = GetValidAngle(value);
                }

                RaisePropertyChanged("MarkArea2Angle1");
            }
        }

        public bool Removed
        {
            get 
            { 
                return removed; 
            }
            set
            {
                removed = value;
                RaisePropertyChanged("Removed");
            }
        }

        public double UnknownArea1
        {
            get
            {
                return unknownArea1;
            }
            set
            {
                // Kept between markArea1Angle1 plus the unknown gap and markArea2Angle1 minus the
                // heterozygote gap, with the lower bound checked first. Example with defaults,
                // markArea1Angle1 at 5 and markArea2Angle1 at 12: setting 4 stores 5.5, setting
                // 11.5 stores 11, and setting 8 stores 8.
                if (validationEnabled)
                {
                    var validUnknown1 = GetValidAngle(value);

                    if (validUnknown1 < markArea1Angle1 + minUnknownAngle)
                    {
                        unknownArea1 = markArea1Angle1 + minUnknownAngle;
                    }
                    else if (validUnknown1 > markArea2Angle1 - minHeterozygoteAreaAngle)
                    {
                        unknownArea1 = markArea2Angle1 - minHeterozygoteAreaAngle;
                    }
                    else
                    {
                        unknownArea1 = validUnknown1;
                    }
                }
                else
                {
                    unknownArea1 = GetValidAngle(value);
                }

                RaisePropertyChanged("UnknownArea1");
            }
        }

        public double UnknownArea2
        {
            get
            {
                return unknownArea2;
            }
            set
            {
                // Only a lower bound taken from markArea2Angle1 applies; the upper limit is
                // maxAngle through GetValidAngle. With markArea2Angle1 at 30 and the defaults,
                // setting 30.2 stores 30.5 and setting 70 stores 50.
                if (validationEnabled)
                {
                    var validUnknown2 = GetValidAngle(value);

                    if (validUnknown2 < markArea2Angle1 + minUnknownAngle)
                    {
                        unknownArea2 = markArea2Angle1 + minUnknownAngle;
                    }
                    else 
                    {
                        unknownArea2 = validUnknown2;
                    }
                }
                else
                {
                    unknownArea2 = GetValidAngle(value);
                }

                RaisePropertyChanged("UnknownArea2");
            }
        }

        /// <summary>
        /// XmlSerializer skips this property because it has no setter, so a deserialized gene gets
        /// a fresh Guid from the field initializer.
        /// </summary>
        public Guid Id
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Returns null when no name has been set.
        /// </summary>
        public override string ToString()
        {
            return GeneName;
        }

        #region ICloneable Members

        /// <summary>
        /// Goes through the full constructor, so the copy reads its limits from SettingsHelper
        /// again and keeps the source's border values without clamping. It starts with
        /// ValidationEnabled false, Removed false, SelectedCycle null, no event subscribers and a
        /// new Id.
        /// </summary>
        public object Clone()
        {
            return new EndpointGenotypingGene(this.geneName, threshold,
                this.markArea1Angle1, this.unknownArea1, this.markArea2Angle1, this.unknownArea2);
        }

        #endregion

        /// <summary>
        /// Clamps the value into the minAngle..maxAngle range: with defaults, 0 becomes 0.1, 60
        /// becomes 50, and 25 stays 25. No spacing between borders is enforced here.
        /// </summary>
        private double GetValidAngle(double value)
        {
            if (value < minAngle)
            {
                return minAngle;
            }

            if (value > maxAngle)
            {
                return maxAngle;
            }

            return value;
        }
    }
}
