using System;
using System.ComponentModel;
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;

namespace Telvimex.LC120.Infrastructure.Common.Controls.HeatMap
{
    /// <summary>
    /// Provides an interface for heat map item.
    /// </summary>
    /// <remarks>
    /// IHeatMapItem is a kind of data storage related to data in plate.
    /// </remarks>
    public interface IHeatMapItem : IPlateItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets dye.
        /// </summary>
        string Dye { get; }

        /// <summary>
        /// Gets gene name.
        /// </summary>
        string GeneName { get; }

        /// <summary>
        /// Gets id of graph.
        /// </summary>
        Guid GraphId { get; }

        /// <summary>
        /// Gets a number of cycles.
        /// </summary>
        int NumberOfCycles { get; }

        /// <summary>
        /// Gets well's position.
        /// </summary>
        string Position { get; }

        /// <summary>
        /// Gets sample name.
        /// </summary>
        string SampleName { get; }

        /// <summary>
        /// Gets condition name.
        /// </summary>
        string ConditionName { get; }
    }
}
