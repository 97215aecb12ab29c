/*
 * Exposes a curve object whose type is not known at compile time as an IProcessedCurve, reading
 * its identifiers, X and Y value arrays and named parameters through reflection. The constructor
 * stores PropertyInfo handles and the GetParameter MethodInfo. Unlike ParameterProxy, each
 * property read fetches the getter from its PropertyInfo at call time.
 */
namespace Telvimex.DP.CalcPack.Tools.Algorithm.Proxy.Algorithm21
{
    using System;
    using System.Reflection;

    using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;


    public class ProcessedCurveProxy : IProcessedCurve, ICurve
    {
        private readonly object instance;

        private readonly Type instanceType;

        private readonly MethodInfo getParameterMethodInfo;

        private readonly PropertyInfo idPropertyInfo;

        private readonly PropertyInfo parentIDpropertyInfo;

        private readonly PropertyInfo xValuesPropertyInfo;

        private readonly PropertyInfo yValuesPropertyInfo;

        #region Constructors and Destructors

        public ProcessedCurveProxy(object instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            this.instance = instance;
            this.instanceType = this.instance.GetType();

            // None of these lookups throws for a missing member; it leaves a null handle, and the
            // NullReferenceException appears only when that member is used. A curve lacking
            // ParentID, for example, can still be wrapped and have its other values read.
            this.parentIDpropertyInfo = instanceType.GetProperty("ParentID");
            this.idPropertyInfo = instanceType.GetProperty("ID");
            this.xValuesPropertyInfo = instanceType.GetProperty("XValues");
            this.yValuesPropertyInfo = instanceType.GetProperty("YValues");
            this.getParameterMethodInfo = instanceType.GetMethod("GetParameter");
        }

        #endregion

        #region Public Properties

        public long[] ParentID
        {
            get
            {
                return (long[])this.parentIDpropertyInfo.GetGetMethod().Invoke(this.instance, null);
            }
        }

        public long ID
        {
            get
            {
                // The unboxing cast needs the getter to return a long exactly: a boxed int such as
                // 7 throws InvalidCastException even though 7 fits in a long.
                return (long)this.idPropertyInfo.GetGetMethod().Invoke(this.instance, null);
            }
        }

        public double[] XValues
        {
            get
            {
                // The caller receives whatever array object the getter returns, not a copy made
                // here.
                return (double[])this.xValuesPropertyInfo.GetGetMethod().Invoke(this.instance, null);
            }
        }

        public double[] YValues
        {
            get
            {
                return (double[])this.yValuesPropertyInfo.GetGetMethod().Invoke(this.instance, null);
            }
        }

        #endregion

        #region Public Methods and Operators

        public object GetParameter(string name)
        {
            // The name is passed as the only argument, and the result is returned uncast.
            return this.getParameterMethodInfo.Invoke(this.instance, new object[] { name });
        }

        #endregion
    }
}
