/*
 * Presents one sample for one dye as a grid row. Each property reads through to the shared
 * ISample, and gene name, concentration and colour come from that dye's reaction, looked up by the
 * dye's BusinessKey. Setters write back into the sample and, when tracking is on, record the
 * property name in ChangedProperties. The row raises PropertyChanged by relaying the sample's own
 * notifications under the row's property names. So every row built on one sample can refresh when
 * any of them edits it. CreateSampleRows is the only caller of the private constructor.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.SampleEditor.Constants;
using System.Drawing;

namespace Telvimex.LC120.SampleEditor.Model
{
    public class SampleRowAdapter : ISampleRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Rows are built eagerly into a list rather than yielded, so the null checks throw at call
        /// time, not on first enumeration. Rows follow the order of dyes, and an empty dye sequence
        /// gives an empty result.
        /// </summary>
        public static IEnumerable<SampleRowAdapter> CreateSampleRows(ISample sample, IEnumerable<IDye> dyes, bool enableTrackingPropertyChanges = false)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample", "Argument can not be null.");
            }
            if (dyes == null)
            {
                throw new ArgumentNullException("dyes", "Argument can not be null.");
            }
            
            var rows = new List<SampleRowAdapter>();
            foreach (var dye in dyes)
            {
                var row = new SampleRowAdapter(sample, dye, enableTrackingPropertyChanges);
                rows.Add(row);
            }

            return rows;
        }

        #region Members
        /// <summary>
        /// Holds each edited property name once, in first-edit order; it is filled only while
        /// TrackChangedProperties is true.
        /// </summary>
        private List<string> changedProperties = new List<string>();
        #endregion

        #region Constructor
        private SampleRowAdapter(ISample sample, IDye dye, bool enableTrackingPropertyChanges = false)
        {
            if (sample == null)
            {
                throw new ArgumentNullException("sample", "Argument can not be null.");
            }
            
            if (dye == null)
            {
                throw new ArgumentNullException("dye", "Argument can not be null.");
            }
            
            this.sample = sample;
            // This subscription is what feeds the row's PropertyChanged; the sample's event holds
            // a reference to this row for as long as it stays subscribed.
            this.sample.PropertyChanged += this.Sample_PropertyChanged;
            this.dye = dye;

            // The flag can be changed later. Names recorded before it is switched off remain until
            // ResetChangedPropertiesList.
            this.TrackChangedProperties = enableTrackingPropertyChanges;
        }
        #endregion

        #region ISampleRow binding properties
        
        /// <summary>
        /// Gets the the properties is changed.
        /// </summary>
        /// <value>
        /// The changed properties.
        /// </value>
        public IEnumerable<string> ChangedProperties
        {
            get
            {
                return this.changedProperties;
            }
        }

        public Color ColorCode
        {
            get
            {
                // Fallback colour used when the sample has no reaction for this dye.
                var value = Color.FromArgb(155, 67, 123, 181);
                var reaction = this.sample[this.dye.BusinessKey];
                if (reaction != null)
                {
                    value = reaction.Color;
                }
                return value;
            }
            set
            {
                // This setter raises ColorCode itself and, unlike the other setters, adds nothing
                // to ChangedProperties.
                this.sample.SetReactionColor(this.dye, value);
                this.RaisePropertyChanged("ColorCode");
            }
        }

        public bool IsColorDefined
        {
            get
            {
                // ColorCode always has a value because it falls back to a default, so this reports
                // true; assigning it throws NotSupportedException.
                return true;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string Condition
        {
            get
            {
                return this.sample.Condition;
            }
            set
            {
                this.sample.Condition = value;
                // This setter only records the edit and raises no PropertyChanged itself. Bound
                // views hear of it only if the sample raises Condition, which
                // Sample_PropertyChanged relays.
                this.HandlePropertyChanged("Condition");
            }
        }

        public IDye Dye
        {
            get
            {
                return this.dye;
            }
        }

        public double? GeneConcentration
        {
            get
            {
                // Null when there is no reaction for this dye or the reaction has no
                // concentration.
                double? value = null;
                var reaction = this.sample[this.dye.BusinessKey];
                if (reaction != null)
                {
                    value = reaction.Concentration;
                }
                
                return value;
            }
            set
            {
                this.sample.SetReactionConcentration(this.dye, value);
                // If the sample then raises Reactions, the relay announces both GeneName and
                // GeneConcentration.
                this.HandlePropertyChanged("GeneConcentration");
            }
        }

        public string GeneName
        {
            get
            {
                // An empty string, not null, when there is no reaction or the reaction has no
                // gene.
                var value = string.Empty;
                var reaction = this.sample[this.dye.BusinessKey];
                if (reaction != null)
                {
                    var gene = reaction.Gene;
                    if (gene != null)
                    {
                        value = gene.Name;
                    }
                }
                return value;
            }
            set
            {
                // The name goes to the sample's SetReaction along with this row's dye. As with the
                // other setters, no event is raised here.
                this.sample.SetReaction(this.dye, value);
                this.HandlePropertyChanged("GeneName");
            }
        }
        
        public string Name
        {
            get
            {
                return this.sample.Name;
            }
            set
            {
                this.sample.Name = value;
                this.HandlePropertyChanged("Name");
            }
        }

        public string Note
        {
            get
            {
                return this.sample.Note;
            }
            set
            {
                this.sample.Note = value;
                this.HandlePropertyChanged("Note");
            }
        }

        public int Number
        {
            get
            {
                return this.sample.Number;
            }
        }

        public string Position
        {
            get
            {
                return this.sample.Position;
            }
        }

        public string PreparationNote
        {
            get
            {
                return this.sample.PreparationNote;
            }
            set
            {
                this.sample.PreparationNote = value;
                this.HandlePropertyChanged("PreparationNote");
            }
        }

        public string ReplicateName
        {
            get
            {
                // A sample without a replicate shows an empty string rather than null.
                if (this.sample.Replicate == null)
                {
                    return string.Empty;
                }
                return this.sample.Replicate.Position;
            }
        }

        /// <summary>
        /// When true, edits made through this row's setters are recorded in ChangedProperties.
        /// </summary>
        public bool TrackChangedProperties { get; set; }

        public int Type
        {
            get
            {
                return this.sample.Type;
            }
            set
            {
                this.sample.Type = value;
                this.HandlePropertyChanged("Type");
            }
        }

        public string SampleTypeText
        {
            get
            {
                var sampleType = string.Empty;
                // Maps the numeric type to its SampleType description. For example, a Type equal
                // to (int)SampleType.NTC yields SampleType.NTC.GetDescription(). RunNotDefined and
                // any unlisted value give an empty string.
                switch (this.sample.Type)
                {
                    case (int)SampleType.Unknown:
                        {
                            sampleType = Constants.SampleType.Unknown.GetDescription();
                            break;
                        }
                    case (int)SampleType.Standard:
                        {
                            sampleType = Constants.SampleType.Standard.GetDescription();
                            break;
                        }
                    case (int)SampleType.NTC:
                        {
                            sampleType = Constants.SampleType.NTC.GetDescription();
                            break;
                        }
                    case (int)SampleType.Exogenous:
                        {
                            sampleType = Constants.SampleType.Exogenous.GetDescription();
                            break;
                        }
                    case (int)SampleType.PosCtrl:
                        {
                            sampleType = Constants.SampleType.PosCtrl.GetDescription();
                            break;
                        }
                    case (int)SampleType.RunNotDefined:
                        {
                            sampleType = string.Empty;
                            break;
                        }
                }

                return sampleType;
            }
        }

        /// <summary>
        /// Empties the record of edited names; the tracking flag itself is left as it is.
        /// </summary>
        public void ResetChangedPropertiesList()
        {
            this.changedProperties.Clear();
        }
        #endregion

        /// <summary>
        /// The ISample instance that every row created for it shares, not a copy.
        /// </summary>
        public ISample ParentSample
        {
            get
            {
                return this.sample;
            }
        }

        #region Private members
        private IDye dye;
        private ISample sample;
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Private methods
        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Translates sample property names into this row's names. TemplateColor surfaces as
        /// ColorCode and Replicate as ReplicateName. Reactions surfaces as both GeneName and
        /// GeneConcentration, because either may have changed. Other property names are not
        /// relayed.
        /// </summary>
        private void Sample_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Name":
                    {
                        this.RaisePropertyChanged("Name");
                        break;
                    }
                case "Type":
                    {
                        this.RaisePropertyChanged("Type");
                        break;
                    }
                case "TemplateColor":
                    {
                        this.RaisePropertyChanged("ColorCode");
                        break;
                    }
                case "Note":
                    {
                        this.RaisePropertyChanged("Note");
                        break;
                    }
                case "PreparationNote":
                    {
                        this.RaisePropertyChanged("PreparationNote");
                        break;
                    }
                case "Condition":
                    {
                        this.RaisePropertyChanged("Condition");
                        break;
                    }
                case "Replicate":
                    {
                        this.RaisePropertyChanged("ReplicateName");
                        break;
                    }
                case "Reactions":
                    {
                        this.RaisePropertyChanged("GeneName");
                        this.RaisePropertyChanged("GeneConcentration");
                        break;
                    }
            }
        }

        private void HandlePropertyChanged(string propertyName)
        {
            // With tracking on, setting Name twice and then Note once leaves ["Name", "Note"];
            // with tracking off, nothing is recorded.
            if (this.TrackChangedProperties && !this.changedProperties.Contains(propertyName))
            {
                this.changedProperties.Add(propertyName);
            }
        }

        #endregion
    }
}
