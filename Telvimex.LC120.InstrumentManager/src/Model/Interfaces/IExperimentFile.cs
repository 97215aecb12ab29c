namespace Telvimex.LC120.InstrumentManager.Model.Interfaces
{
    using System;

    /// <summary>
    /// Interface for job files.
    /// </summary>
    public interface IExperimentFile
    {
        /// <summary>
        /// Gets ID of job file.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets or sets time of modification of job file.
        /// </summary>
        DateTime? ModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets name of job file.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets size of experiment file in kb.
        /// </summary>
        int? Size { get; set; }

        /// <summary>
        /// Gets or sets status of experiment file.
        /// </summary>
        ExperimentStatus? Status { get; set; }

        /// <summary>
        /// Gets or sets value indicating where experiment is stored eg USB, HDD.
        /// </summary>
        StorageType Storage { get; set; }

        /// <summary>
        /// Gets or sets value indicating state of experiment file.
        /// </summary>
        SyncState SynchronizationState { get; set; }
    }
}
