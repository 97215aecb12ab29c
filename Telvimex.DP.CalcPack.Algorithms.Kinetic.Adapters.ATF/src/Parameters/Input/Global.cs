/*
 * Declares nine global parameters, all typed as string, whose defaults are zeros in differing
 * counts of semicolon-separated fields, and reports them by reflecting over the class's public
 * static fields. AllParameters yields the field values and AllParameterNames their Name values,
 * and with no caching each call repeats the scan.
 */
using System.Collections.Generic;

using Telvimex.DP.CalcPack.Algorithms.Adapters.Common;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF.Parameters.Input
{
    public static class Global
    {
        /// <summary>
        /// Names are prefixed 1 through 9 in declaration order; a tenth named "10 X" would sort as
        /// text between "1 Step" and "2 Crosstalk Method".
        /// </summary>
        public static readonly AlgorithmParameter Step = new AlgorithmParameter("1 Step", typeof(string), "0");
        public static readonly AlgorithmParameter Crosstalk = new AlgorithmParameter("2 Crosstalk Method", typeof(string), "0");
        public static readonly AlgorithmParameter NceUp = new AlgorithmParameter("3 NCE up", typeof(string), "0;0");
        public static readonly AlgorithmParameter NceDown = new AlgorithmParameter("4 NCE down", typeof(string), "0;0");
        public static readonly AlgorithmParameter SPNDye = new AlgorithmParameter("5 SPN/Dye", typeof(string), "0;0;0");
        /// <summary>
        /// This default has five fields, as does QuantCoefficients, while SPNDye has three and both
        /// NCE entries have two.
        /// </summary>
        public static readonly AlgorithmParameter OutputConfiguration = new AlgorithmParameter("6 Output Curve", typeof(string), "0;0;0;0;0");
        public static readonly AlgorithmParameter IcQs = new AlgorithmParameter("7 IC/QS", typeof(string), "0");
        public static readonly AlgorithmParameter QuantMethods = new AlgorithmParameter("8 Quant Method", typeof(string), "0");
        public static readonly AlgorithmParameter QuantCoefficients = new AlgorithmParameter("9 Quant Coefficients", typeof(string), "0;0;0;0;0");

        public static List<AlgorithmParameter> AllParameters()
        {
            List<AlgorithmParameter> allParams = new List<AlgorithmParameter>();
            foreach (System.Reflection.FieldInfo field in typeof(Global).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                // The exact type match leaves out fields declared as any other type, so only
                // fields typed AlgorithmParameter itself are listed.
                if (field.FieldType == typeof(AlgorithmParameter))
                {
                    // GetValue gets a null target because the fields are static.
                    AlgorithmParameter param = (AlgorithmParameter)field.GetValue(null);
                    allParams.Add(param);
                }
            }
            return allParams;
        }

        public static string[] AllParameterNames()
        {
            List<string> allParams = new List<string>();
            // Returns an empty array rather than null when no field matches.
            foreach (System.Reflection.FieldInfo field in typeof(Global).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                if (field.FieldType == typeof(AlgorithmParameter))
                {
                    AlgorithmParameter param = (AlgorithmParameter)field.GetValue(null);
                    allParams.Add(param.Name);
                }
            }
            return allParams.ToArray();
        }
    }
}
