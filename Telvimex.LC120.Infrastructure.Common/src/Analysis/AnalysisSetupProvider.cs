/*
 * Picks the melting step number an analysis should use from an experiment's melting steps. The
 * protected GetMeltingStepNumber takes a lone step directly and asks the user with a modal picker
 * when there are several. Its return value says whether the caller may go on, and the out value
 * carries the chosen number.
 */
namespace Telvimex.LC120.Infrastructure.Common.Analysis
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using log4net;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.UIElements;

    using Telvimex.LC120.ControlKit;
    using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
    using Telvimex.LC120.Infrastructure.Common.Controls;
    using Telvimex.LC120.Infrastructure.Common.Dialogs;
    using Telvimex.LC120.Infrastructure.Common.Properties;
    using Telvimex.LC120.Infrastructure.Interface;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;
    using DimAnalysis = Telvimex.LC120.Infrastructure.Interface.DomainModel.DimAnalysis;
    using DimExperiment = Telvimex.LC120.Infrastructure.Interface.DomainModel.DimExperiment;

    /// <summary>
    /// Analysis Setup Provider
    /// </summary>
    public class AnalysisSetupProvider
    {
        /// <summary>
        /// Gets the melting step number to use for analysis.
        /// </summary>
        /// <param name="experiment">The experiment.</param>
        /// <param name="meltingSelectionText">The melting selection text.</param>
        /// <param name="meltingStepNumber">The melting step number.</param>
        /// <returns>True if a melting step is available/chosen otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">experiment</exception>
        protected bool GetMeltingStepNumber(DimExperiment experiment, string meltingSelectionText, out int? meltingStepNumber)
        {
            if (experiment == null)
            {
                throw new ArgumentNullException("experiment");
            }

            bool meltingStepAvailable = true;
            // The out parameter must be set on every path, so it starts as null; with no melting
            // steps it stays null while the method still returns true.
            meltingStepNumber = null;

            var meltingSteps = experiment.GetMeltingSteps();

            if (meltingSteps != null && meltingSteps.Any())
            {
                // With exactly one step it is used without showing the picker.
                if (meltingSteps.Count() == 1)
                {
                    meltingStepNumber = meltingSteps.Single().Number;
                }
                else
                {
                    // The using block disposes the picker form once the modal dialog has closed,
                    // whatever the result.
                    using (var picker = new MeltingPickerForm(meltingSteps))
                    {
                        picker.MeltingSelectionText = meltingSelectionText;

                        if (picker.ShowDialog() == DialogResult.OK)
                        {
                            meltingStepNumber = picker.SelectedMeltingStep.Number;
                        }
                        else
                        {
                            // Any dialog result other than OK counts as a cancel, so the method
                            // returns false and meltingStepNumber stays null.
                            meltingStepAvailable = false;
                        }
                    }
                }
            }

            // Example: zero steps gives true and null, one step gives true and its number, and two
            // steps confirmed with OK give true and the picked step's number.
            return meltingStepAvailable;
        }
    }
}
