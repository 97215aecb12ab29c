using DevExpress.XtraEditors.Repository;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;

namespace Telvimex.LC120.RawData
{
    /// <summary>
    /// Class for an item of the Dye/Program/Integration time table
    /// </summary>
    public class ProgramDyeIntegrationTime
    {
        public string ProgramName { get; set; }

        /// <summary>
        /// Lowest numbered step of the program, used only as the secondary sort key and not shown
        /// as a column.
        /// </summary>
        public int FirstStepNumber { get; set; }

        public string DyeName { get; set; }

        /// <summary>
        /// Exposure time rounded to a whole number.
        /// </summary>
        public double IntegrationTime { get; set; }

    }
}
