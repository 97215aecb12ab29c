/*
 * Handles the setup choices for an HRM analysis of an experiment. The melting step number comes
 * from the base setup provider, which is given an HRM-specific selection text. The gene comes from
 * a modal picker that lists the distinct target ids of genes whose category is an HRM dye.
 */
namespace Telvimex.LC120.Analysis.Hrm.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Infrastructure.Common.Analysis;
    using Infrastructure.Interface.DomainModel;
    using Constants;
    using Dialogs;
    using Properties;

    public class HrmSetupService : AnalysisSetupProvider, IHrmSetupService
    {
        public bool GetMeltingStepNumber(DimExperiment experiment, out int? meltingStepNumber)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            return base.GetMeltingStepNumber(experiment, Resources.MeltingSelectionText, out meltingStepNumber);
        }

        public string GetGeneToAnalyze(DimExperiment experiment)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            string gene = null;
            // Reactions with no category key are kept, and only those whose key equals 5 are
            // skipped. Distinct makes each target id appear once in the picker even when many
            // graphs share a gene.
            List<string> dyes =
                                experiment.DimReaction
                                        .Where(r => !r.DimCategory.BusinessKey.HasValue || r.DimCategory.BusinessKey != 5).SelectMany(r => r.FactGraph)
                                        .Where(f => HrmConstants.HrmDyes.Contains(f.DimGene.DimCategory.Name)).Select(f => f.DimGene.TargetId)
                                        .Distinct().ToList();

            using (GenePickerForm form = new GenePickerForm(dyes))
            {
                DialogResult result = form.ShowDialog();
                // Any result other than OK, such as closing the dialog, leaves gene null, and the
                // caller gets null. The using block disposes the form on both paths.
                if (result == DialogResult.OK)
                {
                    gene = form.Gene;
                }
            }

            return gene;
        }
    }
}
