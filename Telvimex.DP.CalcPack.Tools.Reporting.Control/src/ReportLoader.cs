/*
 * Turns a reflected type into a reporter: a type that declares the reporter interface, found by
 * its full name, is instantiated with its parameterless constructor and wrapped in a ReportProxy.
 * Any other type, a null type or a failed instantiation yields null, and failures are logged as
 * errors.
 */
using System;
using log4net;
using Telvimex.DP.CalcPack.Tools.Reporting.Interfaces;
using Telvimex.DP.CalcPack.Common.IO;

namespace Telvimex.DP.CalcPack.Tools.Reporting.Control
{
    public class ReportLoader : LibraryLoader<IReporter>
    {
        private const string InterfaceReporter = "Telvimex.DP.CalcPack.Tools.Reporting.Interfaces.IReporter";
        private static readonly ILog Log = LogManager.GetLogger(typeof(ReportLoader));

        protected override IReporter LoadFromType(Type assemblyType)
        {
            IReporter reporter = null;
            if (assemblyType == null)
            {
                return null;
            }

            try
            {

                //implements IReporter interface
                Type interfaceType = assemblyType.GetInterface(InterfaceReporter, false);

                if (interfaceType != null)
                {

                    // System.Activator.CreateInstance Object doesnt have to be of type IReporter
                    var report = Activator.CreateInstance(assemblyType);

                    reporter = new ReportProxy(report);
                    
                }

            }
            catch (Exception e)
            {
                Log.Error(e.ToString());

                reporter = null;
                
            }
            return reporter;
        }
    }
}
