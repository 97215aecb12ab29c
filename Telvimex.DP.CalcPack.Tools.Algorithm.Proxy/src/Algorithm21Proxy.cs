/*
 * Wraps an algorithm object whose type is not known at compile time and exposes it through the
 * Interface21 IAlgorithm and IAlgorithmInfo contracts by calling its members through reflection.
 * The constructor looks up each getter, method and the event by name once and keeps the MethodInfo
 * and EventInfo handles. Each later member call invokes the matching handle on the wrapped object,
 * so nothing is cached and each read reaches the live object. Parameter arrays and the evaluation
 * result are wrapped in turn in ParameterProxy and OutputSetProxy, which apply the same reflection
 * pattern to the nested objects.
 */
using System.Collections.Generic;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Proxy.Algorithm21
{
    using System;
    using System.Linq;
    using System.Reflection;


    /// <summary>
    /// The wrapped object need not implement these interfaces; it only has to expose public members
    /// with the names looked up in the constructor.
    /// </summary>
    public class Algorithm21Proxy : IAlgorithm, IAlgorithmInfo
    {
        /// <summary>
        /// The algorithm object every call is forwarded to; it is never null after construction.
        /// </summary>
        private readonly object instance;

        private readonly Type instanceType;

        private readonly MethodInfo cancelAsyncMethodInfo;

        private readonly MethodInfo categoryPropertyGetMethodInfo;

        private readonly MethodInfo descriptionPropertyGetMethodInfo;

        private readonly MethodInfo evaluateMethodInfo;

        private readonly MethodInfo globalOutputParametersGetMethodInfo;

        private readonly MethodInfo globalUserParametersGetMethodInfo;

        private readonly MethodInfo initializeMethodInfo;

        private readonly MethodInfo namePropertyGetMethodInfo;

        private readonly MethodInfo outputParametersGetMethodInfo;

        private readonly EventInfo progressChangedEventInfo;

        private readonly MethodInfo referencedAssembliesGetMethodInfo;

        private readonly MethodInfo systemInputParametersGetMethodInfo;

        private readonly MethodInfo systemToUserParametersGetMethodInfo;

        private readonly MethodInfo terminateMethodInfo;

        private readonly MethodInfo userInputParametersGetMethodInfo;

        private readonly MethodInfo versionPropertyGetMethodInfo;

        public Algorithm21Proxy(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            this.instance = instance;
            this.instanceType = this.instance.GetType();

            // A missing public property fails here: GetProperty returns null and the chained
            // GetGetMethod call throws NullReferenceException. A property that exists but has no
            // public getter leaves a null handle that only fails when it is read.
            this.namePropertyGetMethodInfo = instanceType.GetProperty("Name").GetGetMethod();
            this.versionPropertyGetMethodInfo = instanceType.GetProperty("Version").GetGetMethod();
            this.descriptionPropertyGetMethodInfo = instanceType.GetProperty("Description").GetGetMethod();
            this.referencedAssembliesGetMethodInfo = instanceType.GetProperty("ReferencedAssemblies").GetGetMethod();
            this.categoryPropertyGetMethodInfo = instanceType.GetProperty("Category").GetGetMethod();
            this.systemInputParametersGetMethodInfo = instanceType.GetProperty("SystemInputParameters").GetGetMethod();
            this.userInputParametersGetMethodInfo = instanceType.GetProperty("UserInputParameters").GetGetMethod();
            this.systemToUserParametersGetMethodInfo = instanceType.GetProperty("SystemToUserParameters").GetGetMethod();
            this.globalUserParametersGetMethodInfo = instanceType.GetProperty("GlobalUserParameters").GetGetMethod();
            this.outputParametersGetMethodInfo = instanceType.GetProperty("OutputParameters").GetGetMethod();
            this.globalOutputParametersGetMethodInfo = instanceType.GetProperty("GlobalOutputParameters").GetGetMethod();
            // GetMethod returns null for an absent method, so that failure is deferred to the
            // first call. If the type has more than one public overload of the name, GetMethod
            // throws AmbiguousMatchException here instead.
            this.initializeMethodInfo = instanceType.GetMethod("Initialize");
            this.evaluateMethodInfo = instanceType.GetMethod("Evaluate");
            this.cancelAsyncMethodInfo = instanceType.GetMethod("CancelAsync");
            this.terminateMethodInfo = instanceType.GetMethod("Terminate");
            this.progressChangedEventInfo = instanceType.GetEvent("ProgressChanged");
        }

        public string Name
        {
            get
            {
                // Invoke wraps any exception thrown by the target getter in a
                // TargetInvocationException. The cast throws InvalidCastException if the getter
                // returns something other than a string, while null passes the cast and is
                // returned as is.
                return (string)this.namePropertyGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public string Version
        {
            get
            {
                return (string)this.versionPropertyGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public string Description
        {
            get
            {
                return (string)this.descriptionPropertyGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public List<string[]> ReferencedAssemblies
        {
            get
            {
                // The reference cast requires the target to return a List<string[]> or a subtype
                // of it; the caller receives the object the getter returned, not a copy made here.
                return (List<string[]>)this.referencedAssembliesGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public string Category
        {
            get
            {
                return (string)this.categoryPropertyGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public IParameter[] SystemInputParameters
        {
            get
            {
                // The result is read as a plain object array, so a plug-in built against a
                // different copy of the interface type still has its parameters wrapped.
                var systemParameters = this.systemInputParametersGetMethodInfo.Invoke(this.instance, null) as object[];
                // A null result, or one that is not an array of reference-type elements, yields
                // null rather than an empty array, while an empty array yields an empty array.
                // Each read builds new ParameterProxy objects, so two reads return different
                // wrapper instances over the same parameters.
                if (systemParameters != null)
                {
                    // A null element makes ParameterProxy throw ArgumentNullException, and an
                    // element lacking Name, Type, Value or Description fails in that constructor.
                    return systemParameters.Select(p => new ParameterProxy(p)).ToArray();
                }
                return null;
            }
        }

        public IParameter[] UserInputParameters
        {
            get
            {
                var userParameters = this.userInputParametersGetMethodInfo.Invoke(this.instance, null) as object[];
                if (userParameters != null)
                {
                    return userParameters.Select(p => new ParameterProxy(p)).ToArray();
                }
                return null;
            }
        }

        public IDictionary<string, string[]> SystemToUserParameters
        {
            get
            {
                // The target must return an object implementing this exact generic dictionary
                // interface; any other dictionary type throws InvalidCastException.
                return (IDictionary<string, string[]>)this.systemToUserParametersGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public string[] GlobalUserParameters
        {
            get
            {
                return (string[])this.globalUserParametersGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public IParameter[] OutputParameters
        {
            get
            {
                var outputParameters = this.outputParametersGetMethodInfo.Invoke(this.instance, null) as object[];
                if (outputParameters != null)
                {
                    return outputParameters.Select(p => new ParameterProxy(p)).ToArray();
                }
                return null;
            }
        }

        public string[] GlobalOutputParameters
        {
            get
            {
                return (string[])this.globalOutputParametersGetMethodInfo.Invoke(this.instance, null);
            }
        }

        public void Initialize()
        {
            this.initializeMethodInfo.Invoke(this.instance, null);
        }

        public IOutputSet Evaluate(IInputSet[] inputSet)
        {
            // The input array is packed as the single element of the argument array. Passed bare,
            // array covariance would let Invoke treat each input set as a separate argument. The
            // target's Evaluate parameter must accept the array the caller supplies.
            var outputObject = this.evaluateMethodInfo.Invoke(this.instance, new object[]{inputSet});
            // A null result from the target makes OutputSetProxy throw ArgumentNullException.
            return new OutputSetProxy(outputObject);
        }

        public void CancelAsync()
        {
            // If the target has no CancelAsync method, the handle is null and this call throws
            // NullReferenceException.
            this.cancelAsyncMethodInfo.Invoke(this.instance, null);
        }

        public void Terminate()
        {
            this.terminateMethodInfo.Invoke(this.instance, null);
        }

        public event ProgressUpdateEventHandler ProgressChanged
        {
            add
            {
                // The handler is passed unchanged, so the target's event must be declared with a
                // delegate type that accepts a ProgressUpdateEventHandler instance; otherwise
                // Invoke throws ArgumentException.
                this.progressChangedEventInfo.GetAddMethod().Invoke(this.instance, new object[] { value });
            }

            remove
            {
                // Removal relies on delegate equality on the target's side, so the handler must be
                // the same one added earlier for it to detach.
                this.progressChangedEventInfo.GetRemoveMethod().Invoke(this.instance, new object[] { value });
            }
        }
    }
}
