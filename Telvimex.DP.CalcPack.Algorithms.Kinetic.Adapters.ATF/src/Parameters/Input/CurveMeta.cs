/*
 * Declares two int-typed parameters as public static fields and reports them by reflection, so any
 * field of this type added here shows up in both methods with no further registration.
 * AllParameters returns the field values and AllParameterNames their Name values, each by its own
 * scan.
 */
using System.Collections.Generic;

using Telvimex.DP.CalcPack.Algorithms.Adapters.Common;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF.Parameters.Input
{
    public class CurveMeta
    {
        public static readonly AlgorithmParameter Pos = new AlgorithmParameter("Pos", typeof(int), 0);
        public static readonly AlgorithmParameter Filter = new AlgorithmParameter("Filter", typeof(int), 0);

        public static List<AlgorithmParameter> AllParameters()
        {
            List<AlgorithmParameter> allParams = new List<AlgorithmParameter>();
            // Only public static fields whose declared type is exactly AlgorithmParameter qualify,
            // and the list follows GetFields order, which the runtime does not promise to match
            // declaration order.
            foreach (System.Reflection.FieldInfo field in typeof(CurveMeta).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
            {
                if (field.FieldType == typeof(AlgorithmParameter))
                {
                    // The target is null because the fields are static.
                    AlgorithmParameter param = (AlgorithmParameter)field.GetValue(null);
                    allParams.Add(param);
                }
            }
            return allParams;
        }

        public static string[] AllParameterNames()
        {
            List<string> allParams = new List<string>();
            foreach (System.Reflection.FieldInfo field in typeof(CurveMeta).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public))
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
