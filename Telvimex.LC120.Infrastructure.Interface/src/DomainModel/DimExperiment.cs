/*
 * Defines an Entity Framework entity for an experiment keyed by a Guid, with nullable scalar
 * settings, links to one plate and one project, and collections of reactions, runs and detection
 * formats. Each scalar setter wraps its assignment in ReportPropertyChanging and
 * ReportPropertyChanged so the change tracker and property-change listeners see the edit.
 * Navigation properties go through the RelationshipManager using the PCRModel relationship names.
 * The four Has* flags walk DimReaction, then each reaction's FactGraph, then that graph's value
 * collections, and stop at the first match, so their answers depend on which related rows are in
 * the collections when read.
 */
using System;
using System.ComponentModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, so the
    /// experiment-to-reaction links and their back-references serialize as references rather than
    /// repeated copies. The EdmEntityType names must match the PCRModel conceptual model for the
    /// mapping to resolve.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="PCRModel", Name="DimExperiment")]
    public class DimExperiment : EntityObject
    {
        #region Constructor
        /// <summary>
        /// Gives each new instance its own random key before it is saved, so it can be added to a
        /// context without setting ID by hand.
        /// </summary>
        public DimExperiment()
        {
            this.ID = Guid.NewGuid();
        }
        #endregion

        #region Public properties

        /// <summary>
        /// True when at least one graph of at least one reaction holds amplification values; an
        /// experiment with no reactions, or reactions with no graphs, gives false.
        /// </summary>
        public bool HasAmplificationData
        {
            get
            {
                bool hasData = false;

                foreach (var dimReaction in this.DimReaction)
                {
                    foreach (var factGraph in dimReaction.FactGraph)
                    {
                        // For example, with three reactions where only the second one's first
                        // graph has values, the search stops there without reading the third
                        // reaction.
                        if (factGraph.FactAmplificationValue.Count > 0)
                        {
                            hasData = true;
                            break;
                        }
                    }

                    // The inner break only leaves the graph loop, so the flag is checked again
                    // here to leave the reaction loop as well.
                    if (hasData)
                        break;
                }

                return hasData;
            }
        }

        /// <summary>
        /// Same walk as HasAmplificationData but tests the melting values of each graph instead.
        /// </summary>
        public bool HasMeltingData
        {
            get
            {
                bool hasData = false;

                foreach (var dimReaction in this.DimReaction)
                {
                    foreach (var factGraph in dimReaction.FactGraph)
                    {
                        if (factGraph.FactMeltingValue.Count > 0)
                        {
                            hasData = true;
                            break;
                        }
                    }

                    if (hasData)
                        break;
                }

                return hasData;
            }
        }

        /// <summary>
        /// Gives the same answer as HasAmplificationData or HasMeltingData, but checks both kinds
        /// of values of a graph in a single pass.
        /// </summary>
        public bool HasRawData
        {
            get
            {
                bool hasData = false;

                foreach (var dimReaction in this.DimReaction)
                {
                    foreach (var factGraph in dimReaction.FactGraph)
                    {
                        // Any() and Count > 0 give the same result here; a graph with 0
                        // amplification values and 5 melting values counts as raw data.
                        if (factGraph.FactAmplificationValue.Any() || factGraph.FactMeltingValue.Any())
                        {
                            hasData = true;
                            break;
                        }
                    }

                    if (hasData)
                        break;
                }

                return hasData;
            }
        }

        /// <summary>
        /// True when any melting value anywhere under this experiment has a step set; melting
        /// values whose StepID is null are skipped.
        /// </summary>
        public bool HasMeltingStepsAssigned
        {
            get
            {
                bool hasAssignedSteps = false;

                foreach (var dimReaction in this.DimReaction)
                {
                    foreach (var factGraph in dimReaction.FactGraph)
                    {
                        foreach (var factMeltingValue in factGraph.FactMeltingValue)
                        {
                            // StepID is nullable, so HasValue separates assigned values from
                            // unassigned ones rather than relying on a sentinel number.
                            if (factMeltingValue.StepID.HasValue)
                            {
                                hasAssignedSteps = true;
                                break;
                            }
                        }

                        // Three nested loops need this check and the one after it, because each
                        // break leaves only its own loop.
                        if (hasAssignedSteps)
                            break;
                    }

                    if (hasAssignedSteps)
                        break;
                }

                return hasAssignedSteps;
            }
        }
        #endregion

        #region Factory Method
        /// <summary>
        /// Create a new DimExperiment object.
        /// </summary>
        /// <param name="id">Initial value of the ID property.</param>
        public static DimExperiment CreateDimExperiment(global::System.Guid id)
        {
            // The constructor has already given the object a random Guid; the next line replaces
            // it with the caller's key.
            DimExperiment dimExperiment = new DimExperiment();
            dimExperiment.ID = id;
            return dimExperiment;
        }
        #endregion
        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Guid ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Assigning the same Guid again raises no change notifications, unlike the other
                // scalar setters, which report on every assignment.
                if (_ID != value)
                {
                    ReportPropertyChanging("ID");
                    // For a Guid this returns the value unchanged; the call keeps the pattern
                    // shared with the nullable setters.
                    _ID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ID");
                }
            }
        }
        private global::System.Guid _ID;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String ExperimentId
        {
            get
            {
                return _ExperimentId;
            }
            set
            {
                // Notifications are raised even when the new value equals the old one, because
                // this setter does not compare them first.
                ReportPropertyChanging("ExperimentId");
                // The true argument marks the column as nullable, so null is stored instead of
                // raising a constraint error.
                _ExperimentId = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ExperimentId");
            }
        }
        private global::System.String _ExperimentId;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> LastEditDate
        {
            get
            {
                return _LastEditDate;
            }
            set
            {
                ReportPropertyChanging("LastEditDate");
                // Null is allowed and stored as is; nothing here sets this date automatically when
                // other properties change.
                _LastEditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastEditDate");
            }
        }
        private global::System.Nullable<global::System.DateTime> _LastEditDate;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> CreationDate
        {
            get
            {
                return _CreationDate;
            }
            set
            {
                ReportPropertyChanging("CreationDate");
                // Like LastEditDate, this is only what the caller assigns; the constructor leaves
                // it null.
                _CreationDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreationDate");
            }
        }
        private global::System.Nullable<global::System.DateTime> _CreationDate;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> SampleVolume
        {
            get
            {
                return _SampleVolume;
            }
            set
            {
                ReportPropertyChanging("SampleVolume");
                // Any double, including negative values or null, is accepted; no range checks are
                // made here.
                _SampleVolume = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SampleVolume");
            }
        }
        private global::System.Nullable<global::System.Double> _SampleVolume;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> MaxCqForPositive
        {
            get
            {
                return _MaxCqForPositive;
            }
            set
            {
                ReportPropertyChanging("MaxCqForPositive");
                // This and MinCqForNegative are stored independently, so nothing here stops the
                // minimum from being set above the maximum.
                _MaxCqForPositive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxCqForPositive");
            }
        }
        private global::System.Nullable<global::System.Double> _MaxCqForPositive;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> MinCqForNegative
        {
            get
            {
                return _MinCqForNegative;
            }
            set
            {
                ReportPropertyChanging("MinCqForNegative");
                _MinCqForNegative = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MinCqForNegative");
            }
        }
        private global::System.Nullable<global::System.Double> _MinCqForNegative;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> MinCqForNRC
        {
            get
            {
                return _MinCqForNRC;
            }
            set
            {
                ReportPropertyChanging("MinCqForNRC");
                _MinCqForNRC = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MinCqForNRC");
            }
        }
        private global::System.Nullable<global::System.Double> _MinCqForNRC;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> MinEfficiencyForStdCurve
        {
            get
            {
                return _MinEfficiencyForStdCurve;
            }
            set
            {
                ReportPropertyChanging("MinEfficiencyForStdCurve");
                // Stored apart from MaxEfficiencyForStdCurve; pairs such as a minimum of 110 and a
                // maximum of 90 are accepted without complaint.
                _MinEfficiencyForStdCurve = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MinEfficiencyForStdCurve");
            }
        }
        private global::System.Nullable<global::System.Double> _MinEfficiencyForStdCurve;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> MaxEfficiencyForStdCurve
        {
            get
            {
                return _MaxEfficiencyForStdCurve;
            }
            set
            {
                ReportPropertyChanging("MaxEfficiencyForStdCurve");
                _MaxEfficiencyForStdCurve = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxEfficiencyForStdCurve");
            }
        }
        private global::System.Nullable<global::System.Double> _MaxEfficiencyForStdCurve;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> MaxErrorForStdCurve
        {
            get
            {
                return _MaxErrorForStdCurve;
            }
            set
            {
                ReportPropertyChanging("MaxErrorForStdCurve");
                _MaxErrorForStdCurve = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxErrorForStdCurve");
            }
        }
        private global::System.Nullable<global::System.Double> _MaxErrorForStdCurve;
        #endregion

        #region Primitive Properties

        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Double> MaxCqErrorForReplicateGroup
        {
            get
            {
                return _MaxCqErrorForReplicateGroup;
            }
            set
            {
                ReportPropertyChanging("MaxCqErrorForReplicateGroup");
                // Like the other thresholds it is optional; null means no value has been stored.
                _MaxCqErrorForReplicateGroup = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MaxCqErrorForReplicateGroup");
            }
        }
        private global::System.Nullable<global::System.Double> _MaxCqErrorForReplicateGroup;
        #endregion
        #region Navigation Properties

        /// <summary>
        /// Reads and writes the plate through the reference object that DimPlateReference exposes;
        /// the relationship name and role must match the model exactly.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_DimExperiment_DimPlate", "DimPlate")]
        public DimPlate DimPlate
        {
            get
            {
                // Returns null when there is no related plate or the reference has not been loaded
                // yet.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPlate>("PCRModel.FK_DimExperiment_DimPlate", "DimPlate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPlate>("PCRModel.FK_DimExperiment_DimPlate", "DimPlate").Value = value;
            }
        }
        /// <summary>
        /// Browsable(false) keeps the raw EntityReference out of property grids; the DimPlate
        /// property is the usual way to work with the plate.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<DimPlate> DimPlateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimPlate>("PCRModel.FK_DimExperiment_DimPlate", "DimPlate");
            }
            set
            {
                // A null value is ignored, so the existing reference is kept rather than cleared.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimPlate>("PCRModel.FK_DimExperiment_DimPlate", "DimPlate", value);
                }
            }
        }

        /// <summary>
        /// Same pattern as DimPlate: XmlIgnore and SoapIgnore keep the related project out of XML
        /// and SOAP output, while DataMember keeps it in data contract serialization.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_DimExperiment_DimProject", "DimProject")]
        public DimProject DimProject
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimExperiment_DimProject", "DimProject").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimExperiment_DimProject", "DimProject").Value = value;
            }
        }
        [DataMember]
        [Browsable(false)]
        public EntityReference<DimProject> DimProjectReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DimProject>("PCRModel.FK_DimExperiment_DimProject", "DimProject");
            }
            set
            {
                // As with DimPlateReference, null is ignored and the current reference stays in
                // place.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DimProject>("PCRModel.FK_DimExperiment_DimProject", "DimProject", value);
                }
            }
        }

        /// <summary>
        /// This collection is the starting point for all four Has* flags above, which see only the
        /// reactions it contains when they are read.
        /// </summary>
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_DimReaction_DimExperiment", "DimReaction")]
        [XmlIgnore]
        public EntityCollection<DimReaction> DimReaction
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimExperiment", "DimReaction");
            }
            set
            {
                // Assigning null does nothing; otherwise the given collection is attached as this
                // experiment's reaction collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimReaction>("PCRModel.FK_DimReaction_DimExperiment", "DimReaction", value);
                }
            }
        }

        /// <summary>
        /// Runs are linked through their own relationship, so reactions and runs of an experiment
        /// are tracked separately.
        /// </summary>
        [SoapIgnore]
        [XmlIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_DimRun_DimExperiment", "DimRun")]
        public EntityCollection<DimRun> DimRun
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DimRun>("PCRModel.FK_DimRun_DimExperiment", "DimRun");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DimRun>("PCRModel.FK_DimRun_DimExperiment", "DimRun", value);
                }
            }
        }

        /// <summary>
        /// The setter follows the same rule as the other collections: null is ignored.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("PCRModel", "FK_FactDetectionFormat_DimExperiment", "FactDetectionFormat")]
        public EntityCollection<FactDetectionFormat> FactDetectionFormat
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<FactDetectionFormat>("PCRModel.FK_FactDetectionFormat_DimExperiment", "FactDetectionFormat");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<FactDetectionFormat>("PCRModel.FK_FactDetectionFormat_DimExperiment", "FactDetectionFormat", value);
                }
            }
        }

        #endregion
    }
}
