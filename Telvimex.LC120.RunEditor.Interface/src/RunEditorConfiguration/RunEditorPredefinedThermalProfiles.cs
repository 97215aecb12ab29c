/*
 * Groups the channel definition, the predefined programs and the predefined steps under one XML
 * root object. Each property only reads or writes its backing field, with no copying and no null
 * checks, so callers share the very instances they pass in.
 */
namespace Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    /// <summary>
    /// <c>RunEditorPredefinedThermalProfiles</c> holds all predefined thermal profiles.
    /// </summary>
    [Serializable]
    [XmlRoot(IsNullable = false)]
    public class RunEditorPredefinedThermalProfiles
    {
        /// <summary>
        /// All three fields stay null until their setters run; nothing in this class creates
        /// default values.
        /// </summary>
        private ChannelDefinition channelDefinition;
        private PredefinedProgramDefinition predefinedProgramDefinition;
        /// <summary>
        /// Backs the PredefinedStepDefinition property; XML serialization uses that property name,
        /// not this field name.
        /// </summary>
        private PredefinedStepDefinition predefinedSegmentDefinition;

        /// <summary>
        /// Gets or sets the channelDefinition.
        /// </summary>
        public ChannelDefinition ChannelDefinition
        {
            get
            {
                return this.channelDefinition;
            }
            set
            {
                // Stores the given reference as is, so later edits to that object show up here
                // too.
                this.channelDefinition = value;
            }
        }

        /// <summary>
        /// Gets or sets the predefinedProgramDefinition.
        /// </summary>
        public PredefinedProgramDefinition PredefinedProgramDefinition
        {
            get
            {
                return this.predefinedProgramDefinition;
            }
            set
            {
                this.predefinedProgramDefinition = value;
            }
        }

        /// <summary>
        /// Gets or sets the predefinedStepDefinition.
        /// </summary>
        public PredefinedStepDefinition PredefinedStepDefinition
        {
            get
            {
                return this.predefinedSegmentDefinition;
            }
            set
            {
                this.predefinedSegmentDefinition = value;
            }
        }
    }
}
