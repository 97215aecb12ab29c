/*
 * Qualitative-detection analysis settings holding lists of gene settings and sample settings.
 * Clone builds a new instance and fills it with a clone of every item, so edits to the copy leave
 * the original alone. Fill empties both lists and then adds the passed instance's items as they
 * are, so after Fill both settings objects share the same item objects.
 */
using Telvimex.LC120.Infrastructure.Common.AnalysisModel;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// The QualDetection threshold and sample settings.
    /// </summary>
    public class QualDetectionSettings : AnalysisSettings<QualDetectionGeneSettings, QualDetectionSampleSettings>
    {
        /// <summary>
        /// See <see cref="System.ICloneable.Clone()"/>.
        /// </summary>
        public override object Clone()
        {
            // cloning symmetrically with Fill()
            var clonedObject = new QualDetectionSettings();
            
            // handle gene settings:
            foreach (var geneSettings in this.GeneSettings)
            {
                // Each gene setting's Clone copies InternalControl after the base clone. The cast
                // depends on the clone being created through CreateNewInstance as a
                // QualDetectionGeneSettings.
                clonedObject.GeneSettings.Add((QualDetectionGeneSettings)geneSettings.Clone());
            }
            
            // handle sample settings:
            foreach (var sampleSettings in this.SampleSettings)
            {
                clonedObject.SampleSettings.Add((QualDetectionSampleSettings)sampleSettings.Clone());
            }
            return clonedObject;
        }

        /// <summary>
        /// Fills the current settings from the passed ones.
        /// </summary>
        public override void Fill(AnalysisSettings<QualDetectionGeneSettings, QualDetectionSampleSettings> settings)
        {
            // A null source throws. A source with empty lists leaves both lists empty.
            if (settings == null)
                throw new System.ArgumentNullException("settings");
            
            // Clearing before adding keeps earlier items from surviving the fill. The added items
            // are the source's own objects, so a change to one is seen through both settings
            // instances.
            this.GeneSettings.Clear();
            foreach (var geneSettings in settings.GeneSettings)
            {
                this.GeneSettings.Add(geneSettings);
            }
            
            this.SampleSettings.Clear();
            foreach (var sampleSettings in settings.SampleSettings)
            {
                this.SampleSettings.Add(sampleSettings);
            }
        }
    }
}
