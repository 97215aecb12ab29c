namespace Telvimex.LC120.InstrumentManager.Utilities
{
    using System;
    using System.Collections.Generic;

    using Telvimex.LC120.InstrumentManager.Model.Interfaces;

    /// <summary>
    /// Compares experiment files by everything the instrument reports of them, so a file list
    /// counts as changed when any file was added, removed, renamed, or changed state, storage,
    /// date or size.
    /// </summary>
    public class ExperimentFileComparer : IEqualityComparer<IExperimentFile>
    {
        /// <summary>
        /// Determines whether the two files are reported the same.
        /// </summary>
        public bool Equals(IExperimentFile x, IExperimentFile y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return x.Id == y.Id
                && x.Name == y.Name
                && x.Status == y.Status
                && x.Storage == y.Storage
                && x.SynchronizationState == y.SynchronizationState
                && x.ModifiedDate == y.ModifiedDate
                && x.Size == y.Size;
        }

        /// <summary>
        /// Returns a hash code for the file.
        /// </summary>
        public int GetHashCode(IExperimentFile obj)
        {
            return obj == null || obj.Id == null ? 0 : obj.Id.GetHashCode();
        }
    }
}
