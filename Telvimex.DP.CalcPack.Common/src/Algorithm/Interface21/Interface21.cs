namespace Telvimex.DP.CalcPack.Common.Algorithm.Interface21
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Reports the progress of an algorithm run in percent.
    /// </summary>
    public delegate void ProgressUpdateEventHandler(int percentage);

    /// <summary>
    /// Anything that hands out named parameter values.
    /// </summary>
    public interface IParameterProvider
    {
        /// <summary>
        /// Returns the value stored under the name, or null.
        /// </summary>
        object GetParameter(string name);
    }

    /// <summary>
    /// A parameter an algorithm declares: name, type, default value and description.
    /// </summary>
    public interface IParameter
    {
        string Name { get; }

        Type Type { get; }

        object Value { get; }

        string Description { get; }
    }

    /// <summary>
    /// A curve with an id, its X and Y values and its parameters.
    /// </summary>
    public interface ICurve : IParameterProvider
    {
        long ID { get; }

        double[] XValues { get; }

        double[] YValues { get; }
    }

    /// <summary>
    /// A curve an algorithm produced; ParentID names the input curves it was made from.
    /// </summary>
    public interface IProcessedCurve : ICurve
    {
        long[] ParentID { get; }
    }

    /// <summary>
    /// A set of curves with set-wide parameters.
    /// </summary>
    public interface ICurveSet<T> : IParameterProvider where T : ICurve
    {
        T[] Curves { get; }

        /// <summary>
        /// Returns the curve with the id, or null.
        /// </summary>
        T GetCurve(long id);
    }

    /// <summary>
    /// The curves and parameters handed to an algorithm.
    /// </summary>
    public interface IInputSet : ICurveSet<ICurve>
    {
    }

    /// <summary>
    /// The curves and parameters an algorithm returns.
    /// </summary>
    public interface IOutputSet : ICurveSet<IProcessedCurve>
    {
    }

    /// <summary>
    /// What an algorithm tells about itself and the parameters it takes and gives.
    /// </summary>
    public interface IAlgorithmInfo
    {
        string Name { get; }

        string Version { get; }

        string Description { get; }

        /// <summary>
        /// Name and version pairs of the assemblies the algorithm needs.
        /// </summary>
        List<string[]> ReferencedAssemblies { get; }

        string Category { get; }

        /// <summary>
        /// Parameters taken from each input curve (e.g. position and filter).
        /// </summary>
        IParameter[] SystemInputParameters { get; }

        IParameter[] UserInputParameters { get; }

        /// <summary>
        /// For a system parameter, the user parameters whose values depend on it.
        /// </summary>
        IDictionary<string, string[]> SystemToUserParameters { get; }

        /// <summary>
        /// User parameters that apply to the whole input set instead of one curve.
        /// </summary>
        string[] GlobalUserParameters { get; }

        IParameter[] OutputParameters { get; }

        /// <summary>
        /// Output parameters that belong to the output set instead of one curve.
        /// </summary>
        string[] GlobalOutputParameters { get; }
    }

    /// <summary>
    /// An algorithm of interface version 2.1.
    /// </summary>
    public interface IAlgorithm : IAlgorithmInfo
    {
        event ProgressUpdateEventHandler ProgressChanged;

        void Initialize();

        IOutputSet Evaluate(IInputSet[] inputSet);

        void CancelAsync();

        void Terminate();
    }
}
