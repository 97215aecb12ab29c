/*
 * Defines three variants of DefaultKinetic that change only the name, the description and the
 * default user input parameters. Evaluation, the system and output parameters,
 * GlobalUserParameters and the "Filter" mapping all come unchanged from the base constructor. Each
 * override builds a new array of 16 string-typed parameters with the same names in the same order.
 * The variants differ only in a few default values.
 */
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Algorithms.Adapters.Common;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.Adapters.ATF.Flavours
{
    /// <summary>
    /// Flavour - used for crosstalk correction
    /// </summary>
    public class KineticCrossTalk : DefaultKinetic
    {
        /// <summary>
        /// Overridden so the host lists this variant separately from the base "Kinetic".
        /// </summary>
        public override string Name
        {
            get { return "Kinetic-CrossTalk"; }
        }

        public override string Description
        {
            get { return "An alias of the Kinetic Algorithm for color crosstalk correction."; }
        }

        /// <summary>
        /// Replaces the base list completely instead of adding to it. Each call returns a fresh
        /// array, so callers can change it without affecting later calls.
        /// </summary>
        public override IParameter[] UserInputParameters
        {
            get
            {
                List<AlgorithmParameter> returnList = new List<AlgorithmParameter>();

                // The names are numbered in two runs, "1" to "7" and then "1" to "9", so a name's
                // leading digit alone doesn't identify the parameter.
                returnList.Add(new AlgorithmParameter("1 Model", typeof(string), "2"));
                returnList.Add(new AlgorithmParameter("2 Regression", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("3 Outlier", typeof(string), "0.02"));
                returnList.Add(new AlgorithmParameter("4 Validity", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("5 Increase", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("6 CT Method", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("7 CT Ranges", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("1 Step", typeof(string), "0"));
                // Here the crosstalk method is "1", whereas the other two variants use "-1".
                returnList.Add(new AlgorithmParameter("2 Crosstalk Method", typeof(string), "1"));
                // NCE up and NCE down hold three groups separated by "/", each with three values
                // separated by ";". The other variants leave both at "0".
                returnList.Add(new AlgorithmParameter("3 NCE up", typeof(string), "0.005;0;0.002/0.003;0;0.001/0.008;0;0.003"));
                returnList.Add(new AlgorithmParameter("4 NCE down", typeof(string), "0.005;0;0.03/0.003;0;0.025/0.008;0;0.035"));
                returnList.Add(new AlgorithmParameter("5 SPN/Dye", typeof(string), "0"));
                // This output curve default has three fields; the other variants use seven and
                // four.
                returnList.Add(new AlgorithmParameter("6 Output Curve", typeof(string), "0;0;1"));
                returnList.Add(new AlgorithmParameter("7 IC/QS", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("8 Quant Method", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("9 Quant Coefficients", typeof(string), "0"));

                return returnList.ToArray();
            }
        }
    }

    /// <summary>
    /// Flavour - used for outlier correction. 
    /// </summary>
    public class KineticOutlierCorrection : DefaultKinetic
    {
        public override string Name
        {
            get { return "Kinetic-OutlierCorrection"; }
        }

        public override string Description
        {
            get { return "An alias of the Kinetic Algorithm for outlier correction operation."; }
        }

        /// <summary>
        /// The same 16 parameters as the crosstalk variant, with different defaults for outlier,
        /// crosstalk method, NCE values and output curve.
        /// </summary>
        public override IParameter[] UserInputParameters
        {
            get
            {
                List<AlgorithmParameter> returnList = new List<AlgorithmParameter>();

                returnList.Add(new AlgorithmParameter("1 Model", typeof(string), "2"));
                returnList.Add(new AlgorithmParameter("2 Regression", typeof(string), "0"));
                // Adds a second field, "3", after the shared "0.02" outlier default.
                returnList.Add(new AlgorithmParameter("3 Outlier", typeof(string), "0.02;3"));
                returnList.Add(new AlgorithmParameter("4 Validity", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("5 Increase", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("6 CT Method", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("7 CT Ranges", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("1 Step", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("2 Crosstalk Method", typeof(string), "-1"));
                returnList.Add(new AlgorithmParameter("3 NCE up", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("4 NCE down", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("5 SPN/Dye", typeof(string), "0"));
                // Seven fields here, compared with three in the crosstalk variant and four in the
                // step variant.
                returnList.Add(new AlgorithmParameter("6 Output Curve", typeof(string), "0;0;0;0;0;0;1"));
                returnList.Add(new AlgorithmParameter("7 IC/QS", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("8 Quant Method", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("9 Quant Coefficients", typeof(string), "0"));

                return returnList.ToArray();
            }
        }
    }

    /// <summary>
    /// Flavour - used for step correction.
    /// </summary>
    public class KineticStepCorrection : DefaultKinetic
    {
        public override string Name
        {
            get { return "Kinetic-StepCorrection"; }
        }

        public override string Description
        {
            get { return "An alias of the Kinetic Algorithm for step correction operation."; }
        }

        /// <summary>
        /// The same 16 parameters again; this variant differs in the step, crosstalk method, NCE
        /// and output curve defaults.
        /// </summary>
        public override IParameter[] UserInputParameters
        {
            get
            {
                List<AlgorithmParameter> returnList = new List<AlgorithmParameter>();

                returnList.Add(new AlgorithmParameter("1 Model", typeof(string), "2"));
                returnList.Add(new AlgorithmParameter("2 Regression", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("3 Outlier", typeof(string), "0.02"));
                returnList.Add(new AlgorithmParameter("4 Validity", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("5 Increase", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("6 CT Method", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("7 CT Ranges", typeof(string), "0"));
                // This is the only variant whose "1 Step" default is not "0".
                returnList.Add(new AlgorithmParameter("1 Step", typeof(string), "5;0;0;20"));
                returnList.Add(new AlgorithmParameter("2 Crosstalk Method", typeof(string), "-1"));
                returnList.Add(new AlgorithmParameter("3 NCE up", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("4 NCE down", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("5 SPN/Dye", typeof(string), "0"));
                // Four fields, with the last set to 1 like the other variants' output curve
                // defaults.
                returnList.Add(new AlgorithmParameter("6 Output Curve", typeof(string), "0;0;0;1"));
                returnList.Add(new AlgorithmParameter("7 IC/QS", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("8 Quant Method", typeof(string), "0"));
                returnList.Add(new AlgorithmParameter("9 Quant Coefficients", typeof(string), "0"));

                return returnList.ToArray();
            }
        }
    }
}
