/*
 * Turns quantitative-analysis failure flags into display text and sets the failure state of a
 * statistical row. TranslateFailures maps each set FailureType flag to an abbreviated or a full
 * message from FailureMessages and joins them. UpdateFailure only checks whether any data source
 * in the row carries a failure, and if so it attaches one general message rather than per-flag
 * text.
 */
using System.Collections.Generic;
using System;
using System.Linq;

using Telvimex.LC120.Infrastructure.Common.AnalysisModel;
using Telvimex.LC120.Infrastructure.Common.AnalysisModel.Quant;

namespace Telvimex.LC120.Infrastructure.Common.Analysis.Quant
{
    /// <summary>
    /// Stateless; both methods work only on their arguments.
    /// </summary>
    public static class FailureHelper
    {
        /// <summary>
        /// Treats failures as a combination of flags: each known flag set in the value adds one
        /// message, in the fixed order of the checks below rather than in bit order. With
        /// isAbreviated the messages are joined by a comma and a space on one line; otherwise each
        /// goes on its own line, separated by CR LF.
        /// </summary>
        public static string TranslateFailures(FailureType? failures, bool isAbreviated)
        {
            // Null yields an empty string, which is distinct from None: None returns the enum
            // member's name through ToString.
            if (failures == null) return string.Empty;
            if (failures == FailureType.None) return failures.ToString();

            // If only bits without a matching check are set, the list stays empty and the method
            // returns an empty string.
            List<string> failureNames = new List<string>();

            // HasFlag is true when every bit of the tested flag is set, so PosIsNegative |
            // NRCIsPositive adds exactly these two messages, with PosIsNegative first.
            if (failures.Value.HasFlag(FailureType.PosIsNegative))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.PosIsNegativeAbr);
                else
                    failureNames.Add(FailureMessages.PosIsNegativeFull);
            }
            if (failures.Value.HasFlag(FailureType.NegIsPositive))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.NegIsPositiveAbr);
                else
                    failureNames.Add(FailureMessages.NegIsPositiveFull);
            }
            if (failures.Value.HasFlag(FailureType.NRCIsPositive))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.NRCIsPositiveAbr);
                else
                    failureNames.Add(FailureMessages.NRCIsPositiveFull);
            }
            if (failures.Value.HasFlag(FailureType.StandardIsNegative))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.StandardIsNegativeAbr);
                else
                    failureNames.Add(FailureMessages.StandardIsNegativeFull);
            }
            // Message constant names do not always match the flag names (MaxCqForPositive uses
            // MaxCqForPositiveViolated), so a new flag needs its own check and its own Abr and
            // Full pair.
            if (failures.Value.HasFlag(FailureType.MaxCqForPositive))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.MaxCqForPositiveViolatedAbr);
                else
                    failureNames.Add(FailureMessages.MaxCqForPositiveViolatedFull);
            }
            if (failures.Value.HasFlag(FailureType.MinCqForNegative))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.MinCqForNegativeViolatedAbr);
                else
                    failureNames.Add(FailureMessages.MinCqForNegativeViolatedFull);
            }
            if (failures.Value.HasFlag(FailureType.MinCqForNRC))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.MinCqForNRCViolationAbr);
                else
                    failureNames.Add(FailureMessages.MinCqForNRCViolationFull);
            }
            if (failures.Value.HasFlag(FailureType.MinEfficiencyForStdCurve))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.MinEfficiencyForStdCurveAbr);
                else
                    failureNames.Add(FailureMessages.MinEfficiencyForStdCurveFull);
            }
            if (failures.Value.HasFlag(FailureType.MaxEfficiencyForStdCurve))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.MaxEfficiencyForStdCurveAbr);
                else
                    failureNames.Add(FailureMessages.MaxEfficiencyForStdCurveFull);
            }
            if (failures.Value.HasFlag(FailureType.MaxErrorForStdCurve))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.MaxErrorForStdCurveAbr);
                else
                    failureNames.Add(FailureMessages.MaxErrorForStdCurveFull);
            }
            if (failures.Value.HasFlag(FailureType.MaxCqErrorForReplicateGroup))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.MaxCqErrorForReplicateGroupAbr);
                else
                    failureNames.Add(FailureMessages.MaxCqErrorForReplicateGroupFull);
            }
            if (failures.Value.HasFlag(FailureType.InconsistentReplicateGroupCallViolation))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.InconsistentCallFailureAbr);
                else
                    failureNames.Add(FailureMessages.InconsistentCallFailureFull);
            }
            if (failures.Value.HasFlag(FailureType.NegativeReferenceGene))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.NegativeReferenceGeneAbr);
                else
                    failureNames.Add(FailureMessages.NegativeReferenceGeneFull);
            }
            if (failures.Value.HasFlag(FailureType.NegativeRunCalibrator))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.NegativeRunCalibratorAbr);
                else
                    failureNames.Add(FailureMessages.NegativeRunCalibratorFull);
            }
            if (failures.Value.HasFlag(FailureType.NegativeStudyCalibrator))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.NegativeStudyCalibratorAbr);
                else
                    failureNames.Add(FailureMessages.NegativeStudyCalibratorFull);
            }
            if (failures.Value.HasFlag(FailureType.PositiveNegativeControlReferenceGene))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.PositiveNegativeControlReferenceGeneAbr);
                else
                    failureNames.Add(FailureMessages.PositiveNegativeControlReferenceGeneFull);
            }
            // This is the last check, so when this flag is set its message ends the list.
            if (failures.Value.HasFlag(FailureType.ReferenceGeneNotDefined))
            {
                if (isAbreviated)
                    failureNames.Add(FailureMessages.ReferenceGeneNotDefinedAbr);
                else
                    failureNames.Add(FailureMessages.ReferenceGeneNotDefinedFull);
            }

            if (isAbreviated)
                return String.Join(", ", failureNames);
            else
                return String.Join("\r\n", failureNames);
        }

        /// <summary>
        /// Dereferences statisticalRow and its DataSources, so neither may be null. The result
        /// depends only on whether some data source has a FailureType other than None or null;
        /// which flags are set does not matter.
        /// </summary>
        public static void UpdateFailure<TDataSource, TGeneSettings, TSampleSettings>(QuantStatisticalRow<TDataSource, TGeneSettings, TSampleSettings> statisticalRow) where TDataSource : QuantDataSource<TGeneSettings, TSampleSettings> where TGeneSettings : QuantGeneSettings where TSampleSettings : SampleSettings
        {
            // Cleared first so that a row that no longer fails does not keep the message from an
            // earlier update.
            statisticalRow.FailureMessage = null;
            // All returns true on an empty DataSources, so a row with no sources is reported as
            // not failed. A source whose FailureType is null counts as passing, just like None.
            if (statisticalRow.DataSources.All(g => g.FailureType == FailureType.None || g.FailureType == null))
            {
                statisticalRow.Failure = false;
            }
            else
            {
                // Only the general message is stored here; per-flag text comes from
                // TranslateFailures when it is needed.
                statisticalRow.Failure = true;
                statisticalRow.FailureMessage = FailureMessages.StatisticalRowGeneralFailure;
            }
        }
    }
}
