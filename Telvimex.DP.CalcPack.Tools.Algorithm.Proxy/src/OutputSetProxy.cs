/*
 * Presents an evaluation result object, reached only through reflection, as an IOutputSet of
 * processed curves. The constructor resolves the Curves property and the GetParameter and GetCurve
 * methods once. Curves and GetCurve wrap each returned curve object in a ProcessedCurveProxy,
 * while GetParameter passes its result straight through.
 */
namespace Telvimex.DP.CalcPack.Tools.Algorithm.Proxy.Algorithm21
{
    using System;
    using System.Linq;
    using System.Reflection;

    using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;


    public class OutputSetProxy : IOutputSet,  ICurveSet<IProcessedCurve>
    {
        private readonly object instance;

        private readonly Type instanceType;

        private readonly PropertyInfo curvesPropertyInfo;
        private readonly MethodInfo getCurveMethodInfo;
        private readonly MethodInfo getParameterMethodInfo;

        #region Constructors and Destructors

        public OutputSetProxy(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            this.instance = instance;
            this.instanceType = this.instance.GetType();

            // These lookups return null for a missing member instead of throwing, so the failure
            // surfaces as NullReferenceException on first use.
            this.curvesPropertyInfo = instanceType.GetProperty("Curves");
            this.getParameterMethodInfo = instanceType.GetMethod("GetParameter");
            this.getCurveMethodInfo = instanceType.GetMethod("GetCurve");
        }

        #endregion

        #region Public Properties

        public IProcessedCurve[] Curves
        {
            get
            {
                var processedCurves = new System.Collections.Generic.List<IProcessedCurve>();
                // Any IEnumerable is accepted, not only arrays, and a null result throws at the
                // foreach. Each read builds a new array of new proxies.
                var curvesEnumerable = (System.Collections.IEnumerable)this.curvesPropertyInfo.GetGetMethod().Invoke(this.instance, null);
                foreach (var curveObject in curvesEnumerable)
                {
                    processedCurves.Add(new ProcessedCurveProxy(curveObject));
                }

                return processedCurves.ToArray();
            }
        }

        #endregion

        #region Public Methods and Operators

        public object GetParameter(string name)
        {
            return this.getParameterMethodInfo.Invoke(this.instance, new object[] { name });
        }

        public IProcessedCurve GetCurve(long id)
        {
            // The id is boxed as a long, and a null result makes ProcessedCurveProxy throw
            // ArgumentNullException.
            var curveObject = this.getCurveMethodInfo.Invoke(this.instance, new object[] { id });
            return new ProcessedCurveProxy(curveObject);
        }

        #endregion
    }
}
