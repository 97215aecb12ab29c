/*
 * Turns a nullable set of failure flags into display text. Null gives an empty string, and None
 * gives its enum name. Otherwise, each of three known flags that is set adds one message, either
 * full or abbreviated, always in the same order. The messages are joined with ", " when
 * abbreviated and with CRLF when full.
 */
using System.Collections.Generic;
using Telvimex.LC120.Analysis.Hrm.DataModel.Schemas.HrmCalculated;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    public static class FailureHelper
    {
        private const string FailureSeparator = "\r\n";
        private const string FailureAbreviatedSeparator = ", ";

        public static string TranslateFailures(FailureTypes? failures, bool isAbbreviated)
        {
            if (!failures.HasValue)
            {
                return string.Empty;
            }

            if (failures == FailureTypes.None)
            {
                return failures.ToString();
            }

            var failMessages = new List<string>();

            // Each flag is tested on its own, so several can add a message. Example:
            // CalibratorNotInRange plus EmptyReference, abbreviated, gives
            // CalibratorNotInRangeAbr, then ", ", then EmptyReferenceAbr. If none of the set bits
            // matches these three flags, the result is an empty string.
            if (((FailureTypes)failures).HasFlag(FailureTypes.CalibratorNotInRange))
            {
                if (isAbbreviated)
                {
                    failMessages.Add(FailureMessages.CalibratorNotInRangeAbr);
                }
                else
                {
                    failMessages.Add(FailureMessages.CalibratorNotInRangeFull);
                }
            }
            if (((FailureTypes)failures).HasFlag(FailureTypes.NegativeReference))
            {
                if (isAbbreviated)
                {
                    failMessages.Add(FailureMessages.NegativeReferenceAbr);
                }
                else
                {
                    failMessages.Add(FailureMessages.NegativeReferenceFull);
                }
            }
            if (((FailureTypes)failures).HasFlag(FailureTypes.EmptyReference))
            {
                if (isAbbreviated)
                {
                    failMessages.Add(FailureMessages.EmptyReferenceAbr);
                }
                else
                {
                    failMessages.Add(FailureMessages.EmptyReferenceFull);
                }
            }

            if (isAbbreviated)
            {
                return string.Join(FailureAbreviatedSeparator, failMessages);
            }

            return string.Join(FailureSeparator, failMessages);
        }
    }
}
