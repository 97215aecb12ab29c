/*
 * Turns a nullable set of failure flags into display text by testing each known flag in a fixed
 * order, picking the abbreviated or full resource string for each flag that is set, and joining
 * the picks. Null input gives an empty string. A zero value gives the enum's own text for zero.
 * Abbreviated messages are joined with a comma and space, full messages with a line break.
 */
using System.Collections.Generic;

namespace Telvimex.LC120.Analysis.QualDetection.DataModel
{
    /// <summary>
    /// Translates failure flags into readable messages.
    /// </summary>
    public static class FailureHelper
    {
        private const string FailureSeparator = "\r\n";
        private const string FailureAbreviatedSeparator = ", ";

        /// <summary>
        /// Builds the abbreviated or full message text for the set failure flags.
        /// </summary>
        public static string TranslateFailures(FailureTypes? failures, bool isAbreviated)
        {
            if (!failures.HasValue)
                return string.Empty;

            // Zero is handled before the flag checks, so a no-failure value shows the enum's text
            // for zero (for a flags enum with no zero member this is "0") rather than the empty
            // result of joining nothing.
            if ((int)failures.Value == 0)
                return failures.ToString();

            var messages = new List<string>();
            var value = failures.Value;

            // Each flag is tested on its own, so several messages can appear, and the order of
            // these checks sets their order. For example, PosIsNegative plus StandardIsNegative in
            // abbreviated form gives "PosIsNegativeAbr, StandardIsNegativeAbr". Set bits that none
            // of these checks tests add no text.
            if (value.HasFlag(FailureTypes.PosIsNegative))
                messages.Add(isAbreviated ? FailureMessages.PosIsNegativeAbr : FailureMessages.PosIsNegativeFull);
            if (value.HasFlag(FailureTypes.NegIsPositive))
                messages.Add(isAbreviated ? FailureMessages.NegIsPositiveAbr : FailureMessages.NegIsPositiveFull);
            if (value.HasFlag(FailureTypes.NRCIsPositive))
                messages.Add(isAbreviated ? FailureMessages.NRCIsPositiveAbr : FailureMessages.NRCIsPositiveFull);
            if (value.HasFlag(FailureTypes.MaxCqForPositive))
                messages.Add(isAbreviated ? FailureMessages.MaxCqForPositiveViolatedAbr : FailureMessages.MaxCqForPositiveViolatedFull);
            if (value.HasFlag(FailureTypes.MinCqForNegative))
                messages.Add(isAbreviated ? FailureMessages.MinCqForNegativeViolatedAbr : FailureMessages.MinCqForNegativeViolatedFull);
            if (value.HasFlag(FailureTypes.MinCqForNRC))
                messages.Add(isAbreviated ? FailureMessages.MinCqForNRCViolationAbr : FailureMessages.MinCqForNRCViolationFull);
            if (value.HasFlag(FailureTypes.InconsistentCombinedCall))
                messages.Add(isAbreviated ? FailureMessages.InconsistentCombinedCallAbr : FailureMessages.InconsistentCombinedCallFull);
            if (value.HasFlag(FailureTypes.StandardIsNegative))
                messages.Add(isAbreviated ? FailureMessages.StandardIsNegativeAbr : FailureMessages.StandardIsNegativeFull);
            if (value.HasFlag(FailureTypes.InconsistentReplicateGroupCallViolation))
                messages.Add(isAbreviated ? FailureMessages.InconsistentCallFailureAbr : FailureMessages.InconsistentCallFailureFull);

            // If only untested bits are set, the list stays empty and the join returns an empty
            // string.
            return string.Join(isAbreviated ? FailureAbreviatedSeparator : FailureSeparator, messages);
        }
    }
}
