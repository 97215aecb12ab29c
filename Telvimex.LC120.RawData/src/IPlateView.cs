/*
 * Contract for a plate view that exposes a plate of raw data rows and its size, and reports
 * selection changes as arrays of GUIDs.
 */
using Telvimex.LC120.Infrastructure.Common.Controls.Plate;
using Telvimex.LC120.Infrastructure.Interface;
using System;
namespace Telvimex.LC120.RawData
{
    public interface IPlateView
    {
        Plate<RawDataSource> Plate { get; }

        bool HandlePlateSelectionChange { get; set; }

        void SetPlateSize(System.Drawing.Size size);

        event EventHandler<EventArgs<Guid[]>> PlateSelectionChanged;
    }
}
