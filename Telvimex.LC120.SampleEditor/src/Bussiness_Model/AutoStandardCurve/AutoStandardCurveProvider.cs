/*
 * Turns a rectangular block of selected wells into a dilution series of standards. The static
 * validity check decides whether a selection qualifies. The constructor repeats that check, maps
 * the samples into a zero-based grid and classifies the shape, and the shape fixes the replicate
 * counts offered. SetStandardSerie gets its settings from the parameter provider or from its
 * argument. It derives a concentration, name, condition and reaction set for each position along
 * the chosen axis and writes them into every well of the grid. EditingSample is raised before any
 * sample changes, and ConcentrationsChanged is raised after all of them have been written.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telvimex.LC120.SampleEditor.Constants;
using Telvimex.LC120.SampleEditor.Model;

namespace Telvimex.LC120.SampleEditor.Bussiness_Model.AutoStandardCurve
{
    public class AutoStandardCurveProvider
    {
        /// <summary>
        /// Source of the series settings; the constructor requires it to be non-null, and the
        /// parameterless SetStandardSerie queries it.
        /// </summary>
        private IAutoStandardParameterProvider parameterProvider;

        /// <summary>
        /// Shape of the selection, set once in the constructor and passed to the parameter
        /// provider.
        /// </summary>
        private AutoStandardSelectionType plateType;

        /// <summary>
        /// Selected samples indexed as [column - minColumn, row - minRow], so dimension 0 runs
        /// across columns and dimension 1 runs down rows; validation requires the sample count to
        /// equal the area of this rectangle.
        /// </summary>
        private ISample[,] autoStandardPlate;

        /// <summary>
        /// Replicate counts per dilution that the parameter provider may offer; this stays {1}
        /// unless the selection is a single row or a single column.
        /// </summary>
        private IEnumerable<int> replicatesPerDilutionOptions;

        /// <summary>
        /// The dyes argument, read into a list once in the constructor and handed to the parameter
        /// provider.
        /// </summary>
        private List<IDye> dyes;

        private IEnumerable<ISample> samples;

        /// <summary>
        /// Throws ArgumentNullException for a null provider or null dyes, and ArgumentException
        /// carrying the CanCreateAutoStandard message for any other invalid input, so every
        /// constructed instance holds a selection that passed that check.
        /// </summary>
        public AutoStandardCurveProvider(IEnumerable<ISample> samples, IEnumerable<IDye> dyes, 
                                         IAutoStandardParameterProvider parameterProvider)
        {
            #region Check if parameters are valid
            if (parameterProvider == null)
            {
                throw new ArgumentNullException("parameterProvider", "Argument can not be null.");
            }
            this.parameterProvider = parameterProvider;
            
            if (dyes == null)
            {
                throw new ArgumentNullException("dyes", "Argument can not be null.");
            }

            string errorMsg;
            if (!AutoStandardCurveProvider.CanCreateAutoStandard(samples, dyes, out errorMsg))
            {
                throw new ArgumentException(errorMsg, "samples");
            }
            #endregion

            this.samples = samples;

            // Bounding rectangle of the selection; for example, wells in rows 2..7 of column 4
            // give a grid of 1 column by 6 rows.
            int minRow = samples.Min((ISample s) => { return s.RowIndex; });
            int maxRow = samples.Max((ISample s) => { return s.RowIndex; });
            int minColumn = samples.Min((ISample s) => { return s.ColumnIndex; });
            int maxColumn = samples.Max((ISample s) => { return s.ColumnIndex; });
            autoStandardPlate = new ISample[maxColumn - minColumn + 1, maxRow - minRow + 1];
            foreach (ISample sample in samples)
            {
                autoStandardPlate[sample.ColumnIndex - minColumn, sample.RowIndex - minRow] = sample;
            }

            #region Init replicates counter for vertical and horizontal selection
            // Default of a single replicate, kept for square and rectangular selections.
            replicatesPerDilutionOptions = new List<int>(new int[] { 1 });
            // A single column is a vertical line, and its row count sets the replicate options; a
            // single row does the same with its column count.
            if (maxColumn - minColumn + 1 == 1)
            {
                #region Define replicates counter for vertical selection
                plateType = AutoStandardSelectionType.VLine;
                replicatesPerDilutionOptions = GetReplicatesPerDilutionOption(maxRow - minRow + 1);
                #endregion
            }
            else if (maxRow - minRow + 1 == 1)
            {
                #region Define replicates counter for horizontal selection
                plateType = AutoStandardSelectionType.HLine;
                replicatesPerDilutionOptions = GetReplicatesPerDilutionOption(maxColumn - minColumn + 1);
                #endregion
            }
            else if (maxColumn - minColumn + 1 == maxRow - minRow + 1)
            {
                plateType = AutoStandardSelectionType.Square;
            }
            else if (maxColumn - minColumn + 1 > maxRow - minRow + 1)
            {
                plateType = AutoStandardSelectionType.HRectangle;
            }
            else
            {
                plateType = AutoStandardSelectionType.VRectangle;
            }
            #endregion

            #region Init list of dyes with IEnumerable<IDye>
            this.dyes = new List<IDye>();
            foreach (IDye d in dyes)
            {
                this.dyes.Add(d);
            }            
            #endregion
        }

        /// <summary>
        /// Calls the SetStandardSerie() function with parameter representing the result of GetParameter(..) from the 
        /// parameter provider.
        /// </summary>
        public void SetStandardSerie()
        {
            if (parameterProvider != null)
            {
                SetStandardSerie(parameterProvider.GetParameter(plateType, dyes, replicatesPerDilutionOptions));
            }
        }

        /// <summary>
        /// Does nothing for a null parameter, and throws if DilutionFactor is below 1, so
        /// concentrations never increase along the series.
        /// </summary>
        public void SetStandardSerie(IAutoStandardParameter autoStandardParameter)
        {            
            if (autoStandardParameter != null)
            {
                if (autoStandardParameter.DilutionFactor < 1.0)
                {
                    throw new ArgumentException("Dilution factor must be higher than zero.", "autoStandardParameter");
                }

                #region Initialize fields
                // Values for each position along the series axis: index i is a column for
                // LeftRight and a row for TopBottom.
                List<double> concentrations = new List<double>();
                List<string> names = new List<string>();
                List<string> conditions = new List<string>();
                List<IEnumerable<IReaction>> reactionsList = new List<IEnumerable<IReaction>>();

                // Each dilution group takes its name, condition and reactions from its first well
                // in the grid's first row or column, starting at cell [0,0].
                double currentConcentration = autoStandardParameter.HighestConcetration;
                string currentName = autoStandardPlate[0, 0].Name;
                string currentCondition = autoStandardPlate[0, 0].Condition;
                IEnumerable<IReaction> currentReactionsList = autoStandardPlate[0, 0].GetAllReactions();
                
                int currentReplication = 0;
                #endregion

                #region Populate name, stdConc and condition fields
                // Walks the series axis. For example, 6 columns with LeftRight, highest
                // concentration 100, factor 10 and 2 replicates give concentrations 100, 100, 10,
                // 10, 1, 1, with names taken from columns 0, 0, 2, 2, 4, 4.
                for (int i = 0; i < autoStandardPlate.GetLength(
                    (AutoStandardSerieOrientation.LeftRight == autoStandardParameter.Orientation ? 0 : 1)); 
                    i++)
                {              
                    #region Save current data
                    // Inserting at the front reverses only the concentration order (1, 1, 10, 10,
                    // 100, 100 in the example); names, conditions and reactions keep grid order.
                    if (autoStandardParameter.StartsWithLowestConcentration)
                    {
                        //Start with lowest concentration
                        concentrations.Insert(0, currentConcentration);
                    }
                    else
                    {
                        //Don't start with lowest concentration
                        concentrations.Add(currentConcentration);
                    }
                    names.Add(currentName);
                    conditions.Add(currentCondition);
                    reactionsList.Add(currentReactionsList);
                    #endregion

                    currentReplication++;
                    #region Set current standardconcentration, name and condition
                    // This is an exact equality test, so if ReplicatesPerDilution is never reached
                    // (for example, when it exceeds the axis length), every position keeps the
                    // highest concentration.
                    if (currentReplication == autoStandardParameter.ReplicatesPerDilution)
                    {
                        //decrease concentration
                        currentConcentration = currentConcentration / autoStandardParameter.DilutionFactor;
                            
                        // The bound check skips the lookup after the last group, when i + 1 lies
                        // past the end of the axis.
                        if (AutoStandardSerieOrientation.LeftRight == autoStandardParameter.Orientation
                            && i + 1 < autoStandardPlate.GetLength(0))
                        {
                            //set currentName and currentCondition from sameRowSample 
                            currentName = autoStandardPlate[i + 1, 0].Name;
                            currentCondition = autoStandardPlate[i + 1, 0].Condition;
                            currentReactionsList = autoStandardPlate[i + 1, 0].GetAllReactions();
                        }
                        else if (AutoStandardSerieOrientation.TopBottom == autoStandardParameter.Orientation
                            && i + 1 < autoStandardPlate.GetLength(1))
                        {
                            //set currentName and currentCondition from sameColumnSample 
                            currentName = autoStandardPlate[0, i + 1].Name;
                            currentCondition = autoStandardPlate[0, i + 1].Condition;
                            currentReactionsList = autoStandardPlate[0, i + 1].GetAllReactions();
                        }
                        
                        currentReplication = 0;
                    }
                    #endregion
                }
                #endregion                

                RaiseEditingSampleEvent();

                #region Set Concentration, Name and Condition fields in the autoStandardPlate
                // Each series value is applied to every well that shares that position: a whole
                // column for LeftRight, or a whole row in the branch below.
                if (AutoStandardSerieOrientation.LeftRight == autoStandardParameter.Orientation)
                {
                    for (int i = 0; i < autoStandardPlate.GetLength(0); i++)
                    {
                        for (int j = 0; j < autoStandardPlate.GetLength(1); j++)
                        {
                            // The leading well's reactions are copied first, and the selected
                            // dye's concentration is then overwritten with the series value, so
                            // these steps must stay in this order.
                            foreach (IReaction r in reactionsList[i])
                            {
                                autoStandardPlate[i, j].SetReaction(r.Dye, r.GeneName);
                                autoStandardPlate[i, j].SetReactionConcentration(r.Dye, r.Concentration);
                                autoStandardPlate[i, j].SetReactionColor(r.Dye, r.Color);
                            }
                            autoStandardPlate[i, j].Type = (int)SampleType.Standard;
                            autoStandardPlate[i, j].SetReactionConcentration(autoStandardParameter.SelectedDye, concentrations[i]);
                            autoStandardPlate[i, j].Name = names[i];
                            autoStandardPlate[i, j].Condition = conditions[i];
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < autoStandardPlate.GetLength(1); j++)
                    {
                        for (int i = 0; i < autoStandardPlate.GetLength(0); i++)
                        {
                            foreach (IReaction r in reactionsList[j])
                            {
                                autoStandardPlate[i, j].SetReaction(r.Dye, r.GeneName);
                                autoStandardPlate[i, j].SetReactionConcentration(r.Dye, r.Concentration);
                                autoStandardPlate[i, j].SetReactionColor(r.Dye, r.Color);
                            }
                            autoStandardPlate[i, j].Type = (int)SampleType.Standard;
                            autoStandardPlate[i, j].SetReactionConcentration(autoStandardParameter.SelectedDye, concentrations[j]);
                            autoStandardPlate[i, j].Name = names[j];
                            autoStandardPlate[i, j].Condition = conditions[j];
                        }
                    }
                }                
                #endregion

                // Raised once, after all wells have been written.
                RaiseConcentrationsChangedEvent();
            }
        }

        /// <summary>
        /// Checks run in a fixed order; the first failure sets result and returns false, and on
        /// success result stays empty. samples is enumerated several times.
        /// </summary>
        public static bool CanCreateAutoStandard(IEnumerable<ISample> samples, IEnumerable<IDye> dyes, out string result)
        {
            bool success = true;
            result = string.Empty;

            #region Check if dyes selection is valid
            if (dyes == null || dyes.Count() == 0)
            {
                success = false;
                result = AutoStandardResources.NotEnoughDyesProvidedErrorMsg;
                return success;
            }
            #endregion

            #region Check if samples selection is valid
            if (samples == null)
            {
                success = false;
                result = AutoStandardResources.NotEnoughtWellsSelectedErrorMsg + "\n" +
                         AutoStandardResources.AutoStandardSelectionRequirement;       
                return success;
            }

            if (samples.Any((ISample s) => { return s.IsEmpty(); }))
            {
                success = false;
                result = AutoStandardResources.ClearedWellInSelectionErrorMeg + "\n" +
                         AutoStandardResources.AutoStandardSelectionRequirement;     
                return success;
            }

            if (samples.Count() < 3)
            {
                success = false;
                result = AutoStandardResources.NotEnoughtWellsSelectedErrorMsg + "\n" +
                         AutoStandardResources.AutoStandardSelectionRequirement;             
                return success;
            }
            
            int minRow = samples.Min((ISample s) => { return s.RowIndex; });
            int maxRow = samples.Max((ISample s) => { return s.RowIndex; });
            int minColumn = samples.Min((ISample s) => { return s.ColumnIndex; });
            int maxColumn = samples.Max((ISample s) => { return s.ColumnIndex; });
            int areaOfSelection = (maxRow - minRow + 1) * (maxColumn - minColumn + 1);

            // At least one side must span three wells; for example, a 2 x 2 block of four wells
            // fails here.
            if (maxRow - minRow + 1 < 3 && maxColumn - minColumn + 1 < 3)
            {
                success = false;
                result = AutoStandardResources.InvalidSelectionErrorMsg;              
                return success;
            }

            // Rejects gaps: rows 0..2 by columns 0..1 give an area of 6, so a selection of only 5
            // of those wells fails.
            if (areaOfSelection != samples.Count())
            {
                success = false;
                result = AutoStandardResources.InvalidSelectionErrorMsg;     

                return success;
            }
            #endregion

            #region Check if dye selection is valid
            // For each dye, the reactions found under its BusinessKey across all samples must
            // reduce to exactly one distinct entry under ReactionComparerBasedOnGene.
            foreach (IDye dye in dyes)
            {
                IEnumerable<IReaction> r = samples.Select((ISample s) => { return s[dye.BusinessKey]; })
                                                  .Distinct(new Utilities.ReactionComparerBasedOnGene());
                if (r.Count() != 1)
                {
                    success = false;
                    result = AutoStandardResources.DifferentGenesAtOneDyeErrorMsg;

                    return success;
                }
            }
            #endregion

            return success;
        }

        /// <summary>
        /// Returns the divisors of the line length that are no greater than length / 3, so every
        /// offered replicate count leaves at least three dilution groups. For example, 12 gives 1,
        /// 2, 3, 4; 6 gives 1, 2; and 3 gives 1.
        /// </summary>
        private IEnumerable<int> GetReplicatesPerDilutionOption(int autostandardlineLength)
        {
            List<int> options = new List<int>();

            int maxReplicatesPerDilutionOptions = autostandardlineLength / 3;
            for (int i = 1; i <= maxReplicatesPerDilutionOptions; i++)
            {
                int reminder = 0;
                // Only the remainder is used; the quotient returned by DivRem is discarded.
                Math.DivRem(autostandardlineLength, i, out reminder);
                if (reminder == 0)
                {
                    options.Add(i);
                }
            }

            return options;
        }

        #region Events
        public event EventHandler<SamplePropertyValuesListChangedEventArgs<double>> ConcentrationsChanged;

        private void RaiseConcentrationsChangedEvent()
        {
            if (ConcentrationsChanged != null)
            {
                ConcentrationsChanged(this, new SamplePropertyValuesListChangedEventArgs<double>(0));
            }
        }

        /// <summary>
        /// Raised in the SetStandardSerie function before the samples get their properties changed, to notify the
        /// underlying objects of the state change.
        /// </summary>
        public event EventHandler<SamplesEditEventArgs> EditingSample;

        private void RaiseEditingSampleEvent()
        {
            if (EditingSample != null)
            {
                // Passes the samples as given to the constructor, not the grid.
                EditingSample(this, new SamplesEditEventArgs(samples));
            }
        }
        #endregion
    }
}
