using System;
using System.Collections.Generic;

namespace Telvimex.LC120.Infrastructure.Common.Controls.Charts
{
    /// <summary>
    /// represents a bar value with its dimensions
    /// </summary>
    public class BarValue
    {
        /// <summary>
        /// the dimensions of the bar
        /// </summary>
        private DimItem[] dims;

        /// <summary>
        /// Gets or sets the first dimension.
        /// </summary>
        public DimItem DimensionA
        {
            // Each accessor indexes the fixed three-slot array. A slot is null until it is set, so
            // the shorter constructors leave all dimensions null.
            get { return dims[0]; }
            set { dims[0] = value; }
        }

        /// <summary>
        /// Gets or sets the second dimension.
        /// </summary>
        public DimItem DimensionB
        {
            get { return dims[1]; }
            set { dims[1] = value; }
        }

        /// <summary>
        /// Gets or sets the third dimension.
        /// </summary>
        public DimItem DimensionC
        {
            get { return dims[2]; }
            set { dims[2] = value; }
        }

        /// <summary>
        /// Gets or sets the error of the value.
        /// </summary>
        public double Error { get; set; }

        /// <summary>
        /// the ids the bar value belongs to
        /// </summary>
        private IEnumerable<Guid> iDs;

        /// <summary>
        /// Gets the ids the bar value belongs to.
        /// </summary>
        public IEnumerable<Guid> IDs
        {
            get { return iDs; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarValue"/> class.
        /// </summary>
        /// <param name="ids">The ids.</param>
        public BarValue(IEnumerable<Guid> ids)
        {
            // The array always has length 3. GetDimensionAt accepts 0 to 2, which map to
            // DimensionA to DimensionC.
            this.dims = new DimItem[3];
            // The sequence is stored as given, without a copy. A lazy sequence is evaluated again
            // on every enumeration of IDs, and null is accepted.
            this.iDs = ids;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarValue"/> class.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <param name="value">The value.</param>
        /// <param name="error">The error.</param>
        public BarValue(IEnumerable<Guid> ids, double value, double error) : this(ids)
        {
            this.Value = value;
            this.Error = error;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarValue"/> class.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <param name="value">The value.</param>
        /// <param name="error">The error.</param>
        /// <param name="dimA">The first dimension.</param>
        /// <param name="dimB">The second dimension.</param>
        /// <param name="dimC">The third dimension.</param>
        public BarValue(IEnumerable<Guid> ids, double value, double error, DimItem dimA, DimItem dimB, DimItem dimC)
            : this(ids, value, error)
        {
            // This runs after the chained constructors, so the array already exists and Value and
            // Error are already set.
            this.DimensionA = dimA;
            this.DimensionB = dimB;
            this.DimensionC = dimC;
        }

        /// <summary>
        /// Gets the dimension at the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>the dimension</returns>
        public DimItem GetDimensionAt(int index)
        {
            // Any index outside 0 to 2 throws IndexOutOfRangeException.
            return this.dims[index];
        }
    }
}
