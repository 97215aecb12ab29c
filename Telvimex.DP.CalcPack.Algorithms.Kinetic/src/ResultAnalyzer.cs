/*
 * Turns the results of a kinetic calculation into an intermediate verdict string. The constructor
 * copies both Ct results and the Ct boundaries from the ModelController. It also builds a table
 * that pairs the F Value, RFI, MRS and ERI outputs with Pos/Neg thresholds, scaling the last three
 * by a factor taken from the first Ct. GetIntermediateResultVerdict checks every table entry,
 * appends text to FailureMessage, classifies the Ct values and returns the string for the worse of
 * the two verdicts. FailureMessage is only reset in the constructor, so repeated calls keep
 * appending to it.
 */
using System;
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Calculation.Models;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling;
using Telvimex.DP.CalcPack.Algorithms.Kinetic.Interface;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic
{
    public class ResultAnalyzer
    {
        private double ct1;
        private double ct2;
        private KeyValueRange ctRange;
        
        private Verdict ctsVerdict;
        private Dictionary<KeyValueRange, double> keyValuesAndRanges;

        private string failureMessage;

        public string FailureMessage
        {
            get { return failureMessage; }
            set { failureMessage = value; }
        }

        public ResultAnalyzer(ModelController m)
        {
            // Ct boundaries are kept apart from the key value table because they are checked by
            // ClassifySingleCt, which also uses the Low bound.
            ctRange = new KeyValueRange { Pos = m.Input.CtPos, Neg = m.Input.CtNeg, Low = m.Input.CtLow };
            
            ct1 = m.Output.Ct1;
            ct2 = m.Output.Ct2;
            ctsVerdict = Verdict.Indetermined;
            // Only the first Ct drives the scaling, and the same factor applies to every scaled
            // threshold below.
            double eifFactor = DetermineEifScaleFactor(ct1, m.Input.EndpointIncreaseFactor, m.Input.CtLow, m.Input.CtPos);
            
                keyValuesAndRanges = new Dictionary<KeyValueRange, double>();
                keyValuesAndRanges.Add(new KeyValueRange { Name = "F Value", Pos = m.Input.FvaluePos, Neg = m.Input.FvalueNeg }, m.Output.FValue);
                // RFI thresholds are scaled around 1 rather than 0, so a factor of 1 leaves them
                // unchanged and a factor between 1 and eif moves them proportionally toward 1.
                keyValuesAndRanges.Add(new KeyValueRange { Name = "RFI", Pos = 1 + eifFactor * (m.Input.RelativeFluorescenceIncreasePos - 1), Neg = 1 + eifFactor * (m.Input.RelativeFuorescenceIncreaseNeg - 1), }, m.Output.RelativeFluorescenceIncrease);
                keyValuesAndRanges.Add(new KeyValueRange { Name = "MRS", Pos = eifFactor * m.Input.MaximumRelativeSlopePos, Neg = eifFactor * m.Input.MaximumRelativeSlopeNeg, }, m.Output.MaximalRelativeSlope);
                keyValuesAndRanges.Add(new KeyValueRange { Name = "ERI", Pos = eifFactor * m.Input.EndpointRelativeIncreasePos, Neg = eifFactor * m.Input.EndpointRelativeIncreaseNeg, }, m.Output.EndpointRelativeIncrease);
            
            FailureMessage = string.Empty;
        }

        /// <summary>
        /// Example with ctlow 10 and ctpos 30: the breakpoints are 20 and 25, and eif is 3. A ct
        /// below 20 returns 3, a ct of 22.5 returns 1 + 2/(-5)*(-2.5) = 2, and a ct of 25 or more
        /// returns 1. The local ct1 and ct2 shadow the fields.
        /// </summary>
        private double DetermineEifScaleFactor(double ct, double eif, double ctlow, double ctpos)
        {
            double ct1 = (ctlow + ctpos)/2;
            double ct2 = (ctlow + 3*ctpos)/4;


            //if the curve is already fully slope based case, don't adapt EIF
            if (ct < ct1 || ct1 == ct2)
            {
                return eif;
            }
            //linear reducing of EIF to 1.0
            else if (ct < ct2)
            {
                return 1 + (eif - 1)/(ct1 - ct2)*(ct - ct2);
            }
            //if curve crossing threshold to late scale the threshold criteria to 1 
            else
                return 1;
        }

        public bool CtVerdictIsNegative
        {
            get
            {
                return ctsVerdict == Verdict.Negative;
            }
        }

        /// <summary>
        /// Gets the intermediate result verdict. (Re)Calculation of failure message part for the key values
        /// if not all criteria are valid.
        /// </summary>
        /// <returns>Intermediate verdict string</returns>
        public string GetIntermediateResultVerdict()
        {
            // The verdict starts at Positive and can only get worse, so each entry adds at most
            // one message.
            Verdict worstVerdictFromNormalChecks = Verdict.Positive;
            foreach (var item in keyValuesAndRanges)
            {
                if (item.Value < item.Key.Neg)
                {
                    failureMessage = failureMessage + item.Key.Name + " exceeds Neg boundary.";
                    worstVerdictFromNormalChecks = Verdict.Negative;
                }
                // Once an entry has set Negative, this test fails, so a later Pos violation cannot
                // lift the verdict back to Indetermined.
                if (item.Value < item.Key.Pos && worstVerdictFromNormalChecks == Verdict.Positive)
                {
                    failureMessage = failureMessage + item.Key.Name + " exceeds Pos boundary.";
                    worstVerdictFromNormalChecks = Verdict.Indetermined;
                }
            }
            ctsVerdict = DetermineCtVerdict();
            // Math.Min picks the worse verdict because the enum values rise from Invalid through
            // Negative and Indetermined to Positive.
            worstVerdictFromNormalChecks = (Verdict)Math.Min((int)worstVerdictFromNormalChecks, (int)ctsVerdict);

            return LookUpIntermediateResultStringFromVerdict(worstVerdictFromNormalChecks);
        }


        /// <summary>
        /// The numeric order of these values is relied on by the Math.Min calls, so renumbering
        /// them changes the results.
        /// </summary>
        private enum Verdict
        {
            Positive = 1,
            Indetermined = 0,
            Negative = -1,
            Invalid = -99
        }

        private class KeyValueRange
        {
            public string Name { get; set; }
            public double Pos { get; set; }
            public double Neg { get; set; }
            public double Low { get; set; }
        }

        /// <summary>
        /// A positive Ct wins over a negative one, and an Invalid Ct (below Low) counts as
        /// Negative. When ct2 is NaN, only ct1 decides.
        /// </summary>
        private Verdict DetermineCtVerdict()
        {
            Verdict verdictCt1 = ClassifySingleCt(ct1);
            Verdict verdictCt2 = ClassifySingleCt(ct2);

            if (Double.IsNaN(ct2))
            {
                return (verdictCt1 == Verdict.Invalid) ? Verdict.Negative : verdictCt1;
            }

            if (verdictCt1 == Verdict.Positive || verdictCt2 == Verdict.Positive)
            {
                return Verdict.Positive;
            }
            if (verdictCt1 == Verdict.Negative || verdictCt2 == Verdict.Negative)
            {
                return  Verdict.Negative;
            }
            if (Math.Min((int)verdictCt1, (int)verdictCt2) == (int)Verdict.Invalid)
            {
                return Verdict.Negative;
            }
            else
            {
                return Verdict.Indetermined;
            }
        }

        /// <summary>
        /// Checks run in ascending order and assume Low &lt; Pos &lt; Neg. A NaN ct fails every
        /// comparison and is returned as Negative.
        /// </summary>
        private Verdict ClassifySingleCt(double ct)
        {
            if (ct < ctRange.Low)
            {
                return Verdict.Invalid;
            }
            if (ct < ctRange.Pos)
            {
                return Verdict.Positive;
            }
            if (ct < ctRange.Neg)
            {
                return Verdict.Indetermined;
            }
            return Verdict.Negative;
        }

        private string LookUpIntermediateResultStringFromVerdict(Verdict worstVerdictFromNormalChecks)
        {
            switch (worstVerdictFromNormalChecks)
            {
                case Verdict.Positive: { return IntermediateResultStrings.Positive; }
                case Verdict.Negative: { return IntermediateResultStrings.Negative; }
                case Verdict.Indetermined: { return IntermediateResultStrings.Indetermined; }
                case Verdict.Invalid: { return IntermediateResultStrings.Invalid; }
                // Reached only for a value cast into Verdict that is not one of its named members.
                default: { throw new Exception("Unknown verdict state determined. This should not happen."); }

            }
        }

    }
}
