/*
 * Flag values that combine, so one result can carry several failure kinds.
 */
using System;

namespace Telvimex.LC120.Analysis.Hrm.DataModel
{
    [Flags]
    public enum FailureTypes
    {
        None = 0,
        CalibratorNotInRange = 1,
        NegativeReference = 2,
        EmptyReference = 4
    }
}
