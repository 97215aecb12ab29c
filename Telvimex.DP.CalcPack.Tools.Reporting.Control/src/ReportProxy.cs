/*
 * Exposes any object that has the reporter's member names as an IReporter by calling those members
 * through reflection. The constructor looks up the three property getters and the three methods
 * once, by name and parameter types, and keeps the MethodInfo objects. Each interface member then
 * invokes the stored one on the wrapped instance and casts the result. Exceptions thrown inside
 * the wrapped object reach callers wrapped in TargetInvocationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Telvimex.DP.CalcPack.Tools.Data;
using Telvimex.DP.CalcPack.Tools.Reporting.Interfaces;

namespace Telvimex.DP.CalcPack.Tools.Reporting.Control
{
    /// <summary>
    /// Class creates object and methodinfo cash in 
    /// order to get better performance.
    /// </summary>
    public class ReportProxy : IReporter
    {
        #region fields

        private readonly MethodInfo acceptSessionMethodInfo;
        private readonly MethodInfo createReportMethodInfo;
        private readonly MethodInfo createReportMethodInfoExtended;
        private readonly MethodInfo descriptionPropertyGetMethodInfo;
        private readonly MethodInfo extensionPropertyGetMethodInfo;
        private readonly object instance;
        private readonly Type instanceType;
        private readonly MethodInfo namePropertyGetMethodInfo;

        #endregion

        #region constructeurs

        public ReportProxy(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            
            this.instance = instance;
            instanceType = this.instance.GetType();
            // A missing Name, Description or Extensions property makes the constructor throw here,
            // so a proxy exists only for objects that have all three.
            namePropertyGetMethodInfo = instanceType.GetProperty("Name").GetGetMethod();
            descriptionPropertyGetMethodInfo = instanceType.GetProperty("Description").GetGetMethod();
            extensionPropertyGetMethodInfo = instanceType.GetProperty("Extensions").GetGetMethod();

            // The two CreateReport overloads are told apart by exact parameter types; if one is
            // absent, its field is null and the failure appears only when that overload is called.
            createReportMethodInfo = instanceType.GetMethod("CreateReport", new[] { typeof(ISession),typeof(IEnumerable<RdfInputSet>) });
            createReportMethodInfoExtended = instanceType.GetMethod("CreateReport", new[] { typeof(FileInfo), typeof(ISession), typeof(string) });
            
            // This lookup is by name alone, so an overloaded AcceptsSession makes GetMethod throw
            // AmbiguousMatchException.
            acceptSessionMethodInfo = instanceType.GetMethod("AcceptsSession");
        }

        #endregion

        #region IReporter Members

        public string Name
        {
            get { return (string)namePropertyGetMethodInfo.Invoke(instance, null); }
        }

        public string Description
        {
            get { return (string)descriptionPropertyGetMethodInfo.Invoke(instance, null); }
        }

        public string[] Extensions
        {
            get { return (string[])extensionPropertyGetMethodInfo.Invoke(instance, null); }
        }

        public void CreateReport(FileInfo reportFileInfo, ISession session, string applicationUsage)
        {
            createReportMethodInfoExtended.Invoke(instance, new object[] { reportFileInfo, session, applicationUsage });
        }

        public object CreateReport(ISession session, IEnumerable<RdfInputSet> input)
        {
            return createReportMethodInfo.Invoke(instance, new object[] {session, input});
        }

        public bool AcceptsSession(ISession session)
        {
            // The unboxing cast requires the wrapped method to return a bool.
            return (bool) acceptSessionMethodInfo.Invoke(instance, new object[] {session});
        }

        #endregion
    }
}
