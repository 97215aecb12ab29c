/*
 * Declares a fixed set of output parameters as public static readonly fields. Each is an
 * AlgorithmParameter built from a name string with a numeric prefix, a Type, and a default that
 * matches that Type: String.Empty, Double.NaN or 0. Two static methods find these fields by
 * reflection rather than from a hand-kept list, so a new public static field of type
 * AlgorithmParameter shows up in both results with no other change. AllParameters returns the
 * parameter objects and AllParameterNames returns their Name values, using the same field scan and
 * the same type filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;
using Telvimex.DP.CalcPack.Algorithms.Adapters.Common;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF.Parameters.Output
{
    /// <summary>
    /// Every member is static and the class holds no instance state, so it is used through the type
    /// name and never needs to be constructed.
    /// </summary>
    public class CurveMeta
    {
        /// <summary>
        /// String-typed parameters default to String.Empty, so an unset text output is an empty
        /// string rather than null.
        /// </summary>
        public static readonly AlgorithmParameter IntermediateCall = new AlgorithmParameter("11 Intermediate Call", typeof(string), String.Empty);
        public static readonly AlgorithmParameter QualitativeResult = new AlgorithmParameter("12 Qualitative Result", typeof(string), String.Empty);
        public static readonly AlgorithmParameter Message = new AlgorithmParameter("13 Message", typeof(string), String.Empty);

        /// <summary>
        /// Double-typed parameters default to Double.NaN. NaN compares unequal to every value,
        /// itself included, so a check for "no value" must use double.IsNaN; a test such as x ==
        /// Double.NaN is always false.
        /// </summary>
        public static readonly AlgorithmParameter Rfi = new AlgorithmParameter("21 RFI", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter FValue = new AlgorithmParameter("22 F Value", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter MrsValue = new AlgorithmParameter("23 MRS", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter Eri = new AlgorithmParameter("24 ERI", typeof(double), Double.NaN);

        public static readonly AlgorithmParameter Ct1 = new AlgorithmParameter("26 CT1", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter Ct2 = new AlgorithmParameter("27 CT2", typeof(double), Double.NaN);

        public static readonly AlgorithmParameter P1 = new AlgorithmParameter("31 p1", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P2 = new AlgorithmParameter("31 p2", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P3 = new AlgorithmParameter("31 p3", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P4 = new AlgorithmParameter("31 p4", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P5 = new AlgorithmParameter("31 p5", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P6 = new AlgorithmParameter("31 p6", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P7 = new AlgorithmParameter("31 p7", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P8 = new AlgorithmParameter("31 p8", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P9 = new AlgorithmParameter("31 p9", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P10 = new AlgorithmParameter("32 p10", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter P11 = new AlgorithmParameter("32 p11", typeof(double), Double.NaN);

        /// <summary>
        /// Int-typed parameters default to 0, so an unset count cannot be told apart from a real
        /// zero by its value alone.
        /// </summary>
        public static readonly AlgorithmParameter OptimalModel = new AlgorithmParameter("41 Optimal Model", typeof(int), 0);
        public static readonly AlgorithmParameter ValidityValue = new AlgorithmParameter("42 Validity Value", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter RelativeValidityValue = new AlgorithmParameter("43 Relative Validity Value", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter MeritValue = new AlgorithmParameter("44 Merit Value", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter Sey = new AlgorithmParameter("45 SEy", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter Sect1 = new AlgorithmParameter("46 SECT1", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter Sect2 = new AlgorithmParameter("47 SECT2", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter SignalToNoise = new AlgorithmParameter("48 Signal To Noise", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter AmplificationEfficiency = new AlgorithmParameter("49 Amplification Efficiency", typeof(double), Double.NaN);

        public static readonly AlgorithmParameter NceLeft = new AlgorithmParameter("51 NCE Left", typeof(string), string.Empty);
        public static readonly AlgorithmParameter NceRight = new AlgorithmParameter("52 NCE Right", typeof(string), string.Empty);
        public static readonly AlgorithmParameter Spn = new AlgorithmParameter("53 SPN", typeof(double), Double.NaN);

        public static readonly AlgorithmParameter Afs = new AlgorithmParameter("54 AFS", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter Dbl = new AlgorithmParameter("55 DBL", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter DeltaCt = new AlgorithmParameter("56 Delta Ct", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter Titer = new AlgorithmParameter("57 Titer", typeof(double), Double.NaN);

        public static readonly AlgorithmParameter NumberOfOutliers = new AlgorithmParameter("61 Number Of Outliers", typeof(int), 0);
        public static readonly AlgorithmParameter NumberOfIterations = new AlgorithmParameter("62 Number Of Iterations", typeof(int), 0);
        public static readonly AlgorithmParameter JumpHeight = new AlgorithmParameter("63 Jump Size", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter JumpCycle = new AlgorithmParameter("64 Jump Cycle", typeof(double), Double.NaN);

        public static readonly AlgorithmParameter C4800Ct1 = new AlgorithmParameter("71 4800 CT1", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter C4800Ct2 = new AlgorithmParameter("72 4800 CT2", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter C4800CurveCall = new AlgorithmParameter("73 4800 CurveCall", typeof(string), string.Empty);
        public static readonly AlgorithmParameter C4800Flag = new AlgorithmParameter("74 4800 Flag", typeof(string), string.Empty);

        public static readonly AlgorithmParameter NewGenCt1 = new AlgorithmParameter("75 NewGen CT1", typeof(double), Double.NaN);
        public static readonly AlgorithmParameter NewGenAfi = new AlgorithmParameter("76 NewGen AFI", typeof(double), Double.NaN);

        public static readonly AlgorithmParameter AmpliLinkCt = new AlgorithmParameter("77 Amplilink CT", typeof(double), Double.NaN);

        public static readonly AlgorithmParameter Lc120NormalizedEri = new AlgorithmParameter("78 LC96 Normalized ERI", typeof(double), Double.NaN);

        /// <summary>
        /// Builds a new list on every call and repeats the reflection scan each time, so a caller
        /// that needs the list often can keep the result. Adding to or removing from the returned
        /// list does not change the static fields.
        /// </summary>
        static public List<AlgorithmParameter> AllParameters()
        {
            List<AlgorithmParameter> all = new List<AlgorithmParameter>();
            // Only public static fields are returned. Instance fields and non-public fields are
            // left out even if their type is AlgorithmParameter, so a parameter must be declared
            // public static to be listed.
            FieldInfo[] fi = typeof(CurveMeta).GetFields(BindingFlags.Public | BindingFlags.Static);
            for (int i = 0; i < fi.Length; i++)
            {
                // The check is exact Type equality on the declared field type. Fields of any other
                // type are skipped, and so are fields declared as object or as a type derived from
                // AlgorithmParameter.
                if (fi[i].FieldType == typeof(AlgorithmParameter))
                {
                    // GetValue is passed null because static fields belong to the type and need no
                    // instance.
                    AlgorithmParameter apar = (AlgorithmParameter)fi[i].GetValue(null);
                    all.Add(apar);
                }
            }
            return all;
        }

        /// <summary>
        /// Returns the parameter names given to the constructor, such as "21 RFI", not the C# field
        /// names, such as "Rfi". The order can also differ from declaration order, as it
        /// does for AllParameters.
        /// </summary>
        static public string[] AllParameterNames()
        {
            List<string> all = new List<string>();
            // Uses the same flags and filter as AllParameters, so both methods find the same set
            // of fields.
            FieldInfo[] fi = typeof(CurveMeta).GetFields(BindingFlags.Public | BindingFlags.Static);
            for (int i = 0; i < fi.Length; i++)
            {
                if (fi[i].FieldType == typeof(AlgorithmParameter))
                {
                    // The name is read from each parameter's Name value, the string passed to the
                    // constructor, not from FieldInfo.Name.
                    all.Add(((AlgorithmParameter)fi[i].GetValue(null)).Name);
                }
            }
            // ToArray copies the collected names into a new array that the caller owns, so
            // changing the array does not affect later calls.
            return all.ToArray();
        }
    }
}
