/*
 * Defines seven string-typed filter parameters whose defaults are held as text, several of them
 * packing more than one value separated by semicolons, and lists them by reflecting over the
 * class's own public static fields. Neither method caches, so each call reports whatever fields of
 * this type the class declares.
 */
using System.Collections.Generic;

using Telvimex.DP.CalcPack.Algorithms.Adapters.Common;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF.Parameters.Input
{
    public static class FilterSpecific
    {
        /// <summary>
        /// Names carry a leading 1 to 7 in declaration order; as text this prefix orders correctly
        /// only up to 9, since "10 X" would sort before "2 Regression".
        /// </summary>
        public static readonly AlgorithmParameter ModelSet = new AlgorithmParameter("1 Model", typeof(string), "2");
        public static readonly AlgorithmParameter RegressionSettings = new AlgorithmParameter("2 Regression", typeof(string), "0");
        public static readonly AlgorithmParameter OutlierSettings = new AlgorithmParameter("3 Outlier", typeof(string), "0.03;1");
        public static readonly AlgorithmParameter ValiditySettings = new AlgorithmParameter("4 Validity", typeof(string), "0.1");
        /// <summary>
        /// This default packs four semicolon-separated values, while ValiditySettings has one and
        /// OutlierSettings and both CT entries have two.
        /// </summary>
        public static readonly AlgorithmParameter IncreaseLimits = new AlgorithmParameter("5 Increase", typeof(string), "1.2;200;0.02;0.2");
        public static readonly AlgorithmParameter CtMethodNThreshold = new AlgorithmParameter("6 CT Method", typeof(string), "2;0.05");
        public static readonly AlgorithmParameter CtValidityLimits = new AlgorithmParameter("7 CT Ranges", typeof(string), "50;5");

        public static List<AlgorithmParameter> AllParameters()
        {
            List<AlgorithmParameter> allParams = new List<AlgorithmParameter>();
            // Each call runs the reflection again and returns a new list.
            foreach (System.Reflection.FieldInfo field in typeof(FilterSpecific).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                if (field.FieldType == typeof(AlgorithmParameter))
                {
                    AlgorithmParameter param = (AlgorithmParameter)field.GetValue(null);
                    allParams.Add(param);
                }
            }
            return allParams;
        }

        public static string[] AllParameterNames()
        {
            List<string> allParams = new List<string>();
            foreach (System.Reflection.FieldInfo field in typeof(FilterSpecific).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                // A field declared as any other type, including a type derived from
                // AlgorithmParameter, is skipped by this exact comparison.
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
