/*
 * Bundles sample count, plate size and the run- and sample-editor constraint configurations into
 * one object filled at construction. The constructor stores its four arguments, and the properties
 * only read them back. No member changes them afterwards, although only the two configuration
 * fields are readonly. No checks are made: a null configuration or a zero or negative sample count
 * is stored as given.
 */
using System.Drawing;
using Telvimex.LC120.Infrastructure.Interface.Configuration;

namespace Telvimex.LC120.Infrastructure.Interface.Services
{
    public class GlobalConfigurationContainer
    {
        private readonly RunEditorConstraintConfiguration runEditorConstraintsConfiguration;

        private readonly SampleEditorConstraintConfiguration sampleEditorConstraintConfiguration;

        public GlobalConfigurationContainer(int numberOfSamples, Size plateSize, RunEditorConstraintConfiguration runEditorConstraints, SampleEditorConstraintConfiguration sampleEditorConstraints)
        {
            this.numberOfSamples = numberOfSamples;
            this.plateSize = plateSize;
            this.runEditorConstraintsConfiguration = runEditorConstraints;
            this.sampleEditorConstraintConfiguration = sampleEditorConstraints;

        }

        private int numberOfSamples;

        public int NumberOfSamples
        {
            get { return this.numberOfSamples; } 
        }

        Size plateSize;

        public Size PlateSize
        {
            get { return this.plateSize; }
        }

        public RunEditorConstraintConfiguration RunEditorConstraintConfiguration
        {
            get { return this.runEditorConstraintsConfiguration; }
        }

        public SampleEditorConstraintConfiguration SampleEditorConstraintConfiguration
        {
            get { return this.sampleEditorConstraintConfiguration; }
        }
    }
}
