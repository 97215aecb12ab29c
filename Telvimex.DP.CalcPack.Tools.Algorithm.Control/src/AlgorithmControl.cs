/*
 * Groups related values into two mutable structs: one holds an algorithm call's output set,
 * algorithm instance and input curve set, and the other holds a condition with its curve library
 * configuration and step level.
 */
using System;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control
{
    public struct AlgoCallResult
    {
        public IOutputSet OutputSet { get; set; }
        public AlgorithmInstance AlgorithmInstance { get; set; }
        public Data.InputCurveSet InputSet { get; set; }
    }
    
    public struct ConditionNode
    {
        public ICondition Condition { get; set; }
        public ILibraryConfiguration ConfigLibraryForCurves { get; set; }
        public Int32 StepLevel { get; set; }
    }
}
