/*
 * Builds a filled ProcessedCurve from one curve's analysis results in a single static call that
 * keeps no state between calls. It copies the curve's X and Y positions and the caller's ids. It
 * then sets named parameters in a fixed sequence: per-curve fit results, many of them rounded by
 * formatting and parsing back, then values looked up by project name and field name in a two-level
 * collection, and last the well-wide values taken from a separate output set. The caller decides
 * which output set supplies those well-wide values.
 */
using System;

using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;
using Telvimex.DP.CalcPack.Algorithms.Adapters.Common;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF.Parameters.Output;
using OutputSet = Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface.OutputSet;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF
{
    /// <summary>
    /// Maps one analysis Output into a ProcessedCurve whose named parameters use the names declared
    /// in Parameters.Output.CurveMeta.
    /// </summary>
    public class OutputMapper
    {

        /// <summary>
        /// Per-curve values come from output; well-wide values come from outputSetForGlobalResults,
        /// shared by every curve of that well. parentIds is stored as given.
        /// </summary>
        internal static ProcessedCurve CreateAndFillProcessedCurve(Output output, OutputCurve actualCurve, OutputSet outputSetForGlobalResults, int id, long[] parentIds)
        {
            // The curve is created here and returned filled, and no parameter is set
            // conditionally, so every curve that completes carries the same set of parameter
            // names.
            ProcessedCurve processedCurve = new ProcessedCurve();

            // Positions
            processedCurve.YValues = actualCurve.Y.ToArray();
            // X and Y come from the same OutputCurve but are converted separately, and nothing
            // here checks that they have equal length.
            processedCurve.XValues = actualCurve.X.ToArray();
            processedCurve.ID = id;
            processedCurve.ParentID = parentIds;

            // Parameters of every curve
            processedCurve.SetParameter(CurveMeta.Message.Name, output.MessageList.ToString());
            // The intermediate and qualitative results are stored as they come, with no rounding.
            processedCurve.SetParameter(CurveMeta.IntermediateCall.Name, output.IntermediateResult);
            processedCurve.SetParameter(CurveMeta.QualitativeResult.Name, output.QualitativeResult);
            // Round-trips through a formatted string to round, e.g. 0.123456 becomes 0.1235. Both
            // ToString and double.Parse use the current culture, so they agree on the decimal
            // separator.
            processedCurve.SetParameter(CurveMeta.ValidityValue.Name, double.Parse(output.ValidityValue.ToString("#0.0000")));
            processedCurve.SetParameter(CurveMeta.RelativeValidityValue.Name, double.Parse(output.RelativeValidityValue.ToString("#0.0000")));
            // Rfi keeps three decimals, one fewer than the validity values, e.g. 1.23456 becomes
            // 1.235.
            processedCurve.SetParameter(CurveMeta.Rfi.Name, double.Parse(output.RelativeFluorescenceIncrease.ToString("#0.000")));
            // "#0." rounds to a whole number, e.g. 12.6 gives 13.
            processedCurve.SetParameter(CurveMeta.FValue.Name, double.Parse(output.FValue.ToString("#0.")));
            processedCurve.SetParameter(CurveMeta.MrsValue.Name, double.Parse(output.MaximalRelativeSlope.ToString("#0.0000")));
            // ERI and amplification efficiency are stored unrounded, unlike the neighbouring
            // values.
            processedCurve.SetParameter(CurveMeta.Eri.Name, output.EndpointRelativeIncrease);
            processedCurve.SetParameter(CurveMeta.AmplificationEfficiency.Name, output.AmplificationEfficiency);

            // Ct values keep two decimals, e.g. 27.456 becomes 27.46.
            processedCurve.SetParameter(CurveMeta.Ct1.Name, double.Parse(output.Ct1.ToString("#0.00")));
            processedCurve.SetParameter(CurveMeta.Ct2.Name, double.Parse(output.Ct2.ToString("#0.00")));
            // Reads Parameters[1] to [11] and never index 0, so Parameters needs at least 12
            // entries or an IndexOutOfRangeException follows.
            processedCurve.SetParameter(CurveMeta.P1.Name, double.Parse(output.Parameters[1].ToString()));
            // No format string is passed here, so no fixed number of decimals is applied; an
            // element whose default text is not a number in the current culture would make
            // double.Parse throw a FormatException.
            processedCurve.SetParameter(CurveMeta.P2.Name, double.Parse(output.Parameters[2].ToString()));
            processedCurve.SetParameter(CurveMeta.P3.Name, double.Parse(output.Parameters[3].ToString()));
            processedCurve.SetParameter(CurveMeta.P4.Name, double.Parse(output.Parameters[4].ToString()));
            processedCurve.SetParameter(CurveMeta.P5.Name, double.Parse(output.Parameters[5].ToString()));
            processedCurve.SetParameter(CurveMeta.P6.Name, double.Parse(output.Parameters[6].ToString()));
            processedCurve.SetParameter(CurveMeta.P7.Name, double.Parse(output.Parameters[7].ToString()));
            processedCurve.SetParameter(CurveMeta.P8.Name, double.Parse(output.Parameters[8].ToString()));
            processedCurve.SetParameter(CurveMeta.P9.Name, double.Parse(output.Parameters[9].ToString()));
            processedCurve.SetParameter(CurveMeta.P10.Name, double.Parse(output.Parameters[10].ToString()));
            processedCurve.SetParameter(CurveMeta.P11.Name, double.Parse(output.Parameters[11].ToString()));

            // The optimal model index is stored as it comes; only the merit and error values below
            // are rounded.
            processedCurve.SetParameter(CurveMeta.OptimalModel.Name, output.OptimalModelIndex);
            processedCurve.SetParameter(CurveMeta.MeritValue.Name, double.Parse(output.MeritValue.ToString("#0.0000")));
            processedCurve.SetParameter(CurveMeta.Sey.Name, double.Parse(output.StandardErrorModelFit.ToString("#0.0000")));
            // The standard errors of Ct1 and Ct2 keep two decimals, the same as Ct1 and Ct2
            // themselves.
            processedCurve.SetParameter(CurveMeta.Sect1.Name, double.Parse(output.StandardErrorCt1.ToString("#0.00")));
            processedCurve.SetParameter(CurveMeta.Sect2.Name, double.Parse(output.StandardErrorCt2.ToString("#0.00")));
            // The iteration, outlier and jump values are stored as they come.
            processedCurve.SetParameter(CurveMeta.NumberOfIterations.Name, output.NumberOfIterations);
            processedCurve.SetParameter(CurveMeta.NumberOfOutliers.Name, output.NumberOfOutliers);
            processedCurve.SetParameter(CurveMeta.JumpCycle.Name, output.JumpCycle);
            processedCurve.SetParameter(CurveMeta.JumpHeight.Name, output.JumpHeight);

            processedCurve.SetParameter(CurveMeta.C4800Ct1.Name, double.Parse(Convert.ToDouble(output.ProjectSpecificOutputsCalculator["C4800"]["CT1"]).ToString("#0.0")));
            processedCurve.SetParameter(CurveMeta.C4800Ct2.Name, double.Parse(Convert.ToDouble(output.ProjectSpecificOutputsCalculator["C4800"]["CT2"]).ToString("#0.0")));
            // CurveCall and Flag from the same C4800 entry are stored without conversion, unlike
            // its CT values.
            processedCurve.SetParameter(CurveMeta.C4800CurveCall.Name, output.ProjectSpecificOutputsCalculator["C4800"]["CurveCall"]);
            processedCurve.SetParameter(CurveMeta.C4800Flag.Name, output.ProjectSpecificOutputsCalculator["C4800"]["Flag"]);
            // These project-specific values are stored as they come, without conversion or
            // rounding.
            processedCurve.SetParameter(CurveMeta.NewGenCt1.Name, output.ProjectSpecificOutputsCalculator["NewGen"]["CT1"]);
            processedCurve.SetParameter(CurveMeta.NewGenAfi.Name, output.ProjectSpecificOutputsCalculator["NewGen"]["AFI"]);
            // SignalToNoise is read from the output itself, not from the project-specific lookups
            // around it.
            processedCurve.SetParameter(CurveMeta.SignalToNoise.Name, output.SignalToNoise);
            processedCurve.SetParameter(CurveMeta.AmpliLinkCt.Name, output.ProjectSpecificOutputsCalculator["Amplilink"]["CT"]);
            // The Lc120 parameter takes its value from the LC96 entry.
            processedCurve.SetParameter(CurveMeta.Lc120NormalizedEri.Name, output.ProjectSpecificOutputsCalculator["LC96"]["ERInorm"]);

            // Global results for a well
            processedCurve.SetParameter(CurveMeta.Spn.Name, outputSetForGlobalResults.SignalProjectionNumber);
            // Spn, Afs and Dbl come from outputSetForGlobalResults, so curves given the same set
            // carry equal values for them.
            processedCurve.SetParameter(CurveMeta.Afs.Name, outputSetForGlobalResults.AutoFluorescenceValue);
            processedCurve.SetParameter(CurveMeta.Dbl.Name, outputSetForGlobalResults.DyeBaselineSignalComponent);
            // DeltaCt sits with the well-wide values but is read from the per-curve output.
            processedCurve.SetParameter(CurveMeta.DeltaCt.Name, output.DeltaCt);
            // Rounds to four significant digits in scientific form, e.g. 123456 becomes 1.235E+005
            // and parses back to 123500.
            processedCurve.SetParameter(CurveMeta.Titer.Name, double.Parse(output.Titer.ToString("0.###E-000")));

            // The curve is not kept anywhere here; the caller receives the only reference this
            // method made.
            return processedCurve;
        }
    }
}
