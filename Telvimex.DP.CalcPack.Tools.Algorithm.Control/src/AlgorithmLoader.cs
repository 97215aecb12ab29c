/*
 * Turns each type handed over by the base library loader into an IAlgorithm. A type implementing
 * the Interface12 contract is rejected. A type implementing the Interface21 contract is created
 * through its parameterless constructor and wrapped in Algorithm21Proxy. Any other type yields
 * null. Interfaces are matched by full-name string, not by Type identity.
 */
using System;
using System.Reflection;
using log4net;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Common.IO;
using Telvimex.DP.CalcPack.Common.OS;
using Telvimex.DP.CalcPack.Tools.Algorithm.Proxy.Algorithm21;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control
{   
    public class AlgorithmLoader : LibraryLoader<IAlgorithm>
    {
        private const string Interface21AlgorithmTypeFullName = "Telvimex.DP.CalcPack.Common.Algorithm.Interface21.IAlgorithm";
        private const string Interface12AlgorithmTypeFullName = "Telvimex.DP.CalcPack.Common.Algorithm.Interface12.IAlgorithm";

        protected override IAlgorithm LoadFromType(Type assemblyType)
        {
            IAlgorithm result = null;
            if (assemblyType == null)
            {
                return null;
            }
            // Every exception, including the NotSupportedException for the old interface and any
            // error from the constructor, is logged and turned into a null result.
            try
            {
                string exception;

                if (assemblyType.GetInterface(Interface12AlgorithmTypeFullName, false) != null)
                {
                    exception = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Interface '{0}' is not longer supported! ", Interface12AlgorithmTypeFullName);
                    Log.Error(exception);
                    throw new NotSupportedException(exception);
                }

                Type interface21 = assemblyType.GetInterface(Interface21AlgorithmTypeFullName, false);
                if (interface21 != null)
                {
                    object algorithm = Activator.CreateInstance(assemblyType);
                    result = new Algorithm21Proxy(algorithm);
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Error("Error during load assembly :" + assemblyType, ex);
                return null;
            }
        }



        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    }
}
