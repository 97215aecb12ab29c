namespace Telvimex.DP.CalcPack.Tools.Data
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Telvimex.DP.CalcPack.Common.Extension;
	using Telvimex.DP.CalcPack.Tools.Data.Interfaces;

	/// <summary>
	/// Curve with XValues and YValues data.
	/// </summary>
	public abstract class Curve
        : IComparable<Curve>, IEquatable<Curve>
	{
        #region Constants

        private const double DefaultInitialXValue = 1d;
        
        #endregion

        #region Static Fields and Constructors

        /// <summary>
        /// Ids are taken from a shared counter that starts at long.MinValue and counts up by one
        /// per curve constructed.
        /// </summary>
        private static long lastId = long.MinValue;
        private static object locObj; 
        /// <summary>
        ///  Gets an object that is used for synchronization when accessing the collection's static members variables.
        /// </summary>
        private static object LocObj
        {
            get
            {
                if (locObj == null)
                {
                    locObj = new object();
                }

                return locObj;
            }
        }

        #endregion

        #region Properties
       
        /// <summary>
        /// Setting Id by hand changes equality and ordering. Clones copy it on purpose so they
        /// match their source.
        /// </summary>
        public long Id 
		{ 
			get; 
			set; 
		} 

        public ICollection<double> XValues
		{
			get; 
			private set;
		}

        public ICollection<double> YValues
		{
			get; 
			private set;
		}

        public ParameterSet Parameters
        { 
            get; 
            private set;
        }

        public ICollection<ICurveCollection> CurveGroups
        {
            get;
            private set;
        }

        public abstract OriginalCurve Original { get; }
        
        #endregion
        
        #region Constructors

		/// <summary>
		/// Constructor for the curve.
		/// </summary>
		/// <param name="xValues">array of x values for the curve.  This can be null in which case you will automatically get an array of increasing integers.</param>
		/// <param name="yValues">array of y values for the curve.</param>
		protected Curve(IEnumerable<double> xValues, IEnumerable<double> yValues)
		{
			if (yValues == null)
			{
				throw new ArgumentNullException("yValues");
			}

			// With no x values, x counts from 1. For example, y = {5, 7, 9} gives x = {1, 2, 3}.
			if (xValues == null)
			{
				this.YValues = yValues.ToList();
				this.XValues = new List<double>();
                int index = 0;
				this.YValues.ForEach(p => this.XValues.Add(index++ + DefaultInitialXValue));
			}
			else
			{
				// Both sequences are enumerated here and again by ToList, so lazy sources run
				// twice.
				if (xValues.Count() != yValues.Count())
				{
					throw new ArgumentException("The length of the X and Y tables differ.");
				}

				this.XValues = xValues.ToList();
				this.YValues = yValues.ToList();
			}

            // Takes the lock so that concurrent constructors never receive the same Id.
            lock(Curve.LocObj)
            {
                this.Id = lastId++;
            }

			this.Parameters = new ParameterSet();
            this.CurveGroups = new List<ICurveCollection>();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lookup order is this curve's own parameters first, then each group in the order it was
		/// joined. The first match wins, and null means the template is found nowhere.
		/// </summary>
		public virtual Parameter GetParameter(ParameterTemplate parameterTemplate)
		{
            if (parameterTemplate == null)
			{
				throw new ArgumentNullException("parameterTemplate");
			}

			var param = this.Parameters.Get(parameterTemplate);
			
			if (param == null)
			{
				foreach (var set in this.CurveGroups)
				{
					param = set.Parameters.Get(parameterTemplate);

					if (param != null)
					{
						return param;
					}
				}
			}

			return param;
		}
        
        /// <summary>
        /// Gets parameters that have been retrieved using the specified name, regardless of ParameterTemplate.
        /// </summary>
        /// <param name="parameterName">The name of the parameter to retrieve.</param>
        /// <returns>A collection of parameters with the specified name.</returns>
        public virtual IEnumerable<Parameter> GetParametersFromName(string parameterName)
        {
            List<Parameter> parameters = new List<Parameter>();

            // Retrieve parameters associated with this curve.
            parameters.AddRange(this.Parameters.GetAllFromName(parameterName));

            // Retrieve parameters assicated with this curve's parents.
            foreach (var set in this.CurveGroups)
            {
                parameters.AddRange(set.Parameters.GetAllFromName(parameterName));
            }

            return parameters;
        }

        /// <summary>
        /// Returns the order of the current instance to the other instance.
        /// </summary>
        /// <param name="other">the other instance to compare to.</param>
        /// <returns>
        /// 1 if the other instance in not equal and less then the current instance
        /// -1 if the other instance is greater then the current instance
        /// 0 if the instances are equal
        /// </returns>
        public int CompareTo(Curve other)
        {
            if (other == null)
            {
                return -1;
            }

            return this.Id.CompareTo(other.Id);
        }

        /// <summary>
        /// Whether the curve is the same.
        /// </summary>
        /// <param name="other">the other curve to compare to.</param>
        /// <returns>true equal false not</returns>
        public bool Equals(Curve other)
        {
            if (other == null)
            {
                return false;
            }

            return this.Id == other.Id;
        }
        
        /// <summary>
        /// The Contains check keeps a group from being listed twice when a curve is added again.
        /// </summary>
        internal void AddedToCollection(ICurveCollection curveGroup)
        {
            if (!this.CurveGroups.Contains(curveGroup))
            {
                this.CurveGroups.Add(curveGroup);
            }
        }

        internal bool RemovedFromCollection(ICurveCollection curveGroup)
        {
            return this.CurveGroups.Remove(curveGroup);
        }

        #endregion
	}
}
