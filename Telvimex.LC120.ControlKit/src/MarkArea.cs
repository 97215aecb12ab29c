using System;

namespace Telvimex.LC120.ControlKit
{
    /// <summary>
    /// A marked area in the XAxis range and the YAxis range.
	/// The axises are X1 and Y1
    /// </summary>
    public class MarkArea
    {
        #region Private Fields



        /// <summary>
        /// Nothing keeps min below max; callers may store the bounds in either order.
        /// </summary>
        private double axisXMax;
        private double axisXMin;
        private double axisYMax;
        private double axisYMin;
        private int index;

        #endregion



        #region Constructors



        /// <summary>
        /// Constructor
        /// </summary>
        public MarkArea(double xMin, double xMax, double yMin, double yMax, int index)
        {
            axisXMin = xMin;
            axisXMax = xMax;
			axisYMin = yMin;
			axisYMax = yMax;
            this.index = index;
        }



        /// <summary>
        /// Constructor
        /// </summary>
        public MarkArea()
        {
			// The parameterless constructor gives a zero-size area at the origin with index zero.
			axisXMin = 0d;
			axisXMax = 0d;
			axisYMin = 0d;
			axisYMax = 0d;
            index = 0;
        }

        #endregion



        #region Public Properties



        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public double XMax
        {
            get { return axisXMax; }
            set { axisXMax = value; }
        }

        public double XMin
        {
            get { return axisXMin; }
            set { axisXMin = value; }
        }

        public double YMax
        {
            get { return axisYMax; }
            set { axisYMax = value; }
        }

        public double YMin
        {
            get { return axisYMin; }
            set { axisYMin = value; }
        }

        #endregion



		#region Public Methods

		/// <summary>
		/// Checks the rectangle equality
		/// </summary>
		/// <param name="xMin"></param>
		/// <param name="xMax"></param>
		/// <param name="yMin"></param>
		/// <param name="yMax"></param>
		/// <returns></returns>
		public bool IsEqual(double xMin, double xMax, double yMin, double yMax)
		{
			// Exact floating-point comparison: bounds from different calculations, such as 0.1 +
			// 0.2 against 0.3, are not equal. Index is not compared.
			bool retVal = false;
			if (axisXMin == xMin && axisXMax == xMax && axisYMin == yMin && axisYMax == yMax)
			{
				retVal = true;
			}
			return retVal;
		}
		#endregion
	}
}
