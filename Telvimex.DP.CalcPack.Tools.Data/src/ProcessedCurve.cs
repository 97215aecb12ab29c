namespace Telvimex.DP.CalcPack.Tools.Data
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
    /// Curve with XValues and YValues and generated algorithm information as well as the input curve.
	/// </summary>
	[Serializable]
	public class ProcessedCurve : Curve
    {
        #region Fields

        /// <summary>
        /// The generating algorithm is excluded from serialization, so a deserialized curve has it
        /// null and Id will throw.
        /// </summary>
        [NonSerialized]
        private AlgorithmInstance generatingAlgorithm;
		
        #endregion 

        #region Properties

        protected OriginalCurve OriginalCurve { get; set; }

        /// <summary>
        /// Gets or sets the algorithm that generated this curve.
        /// </summary>
        public AlgorithmInstance GeneratingAlgorithm
        {
            get
            {
                return this.generatingAlgorithm;
            }

            set
            {
                if ( value == null )
                {
                    throw new ArgumentException( "GeneratingAlgorithm is null." );
                }

                if ( this.generatingAlgorithm != null )
                {
                    throw new InvalidOperationException( "Cannot change Processed Curve generating algorithm after it's been set" );
                }

                this.generatingAlgorithm = value;
            }
        }
        
        /// <summary>
        /// Gets the input parameters used to run the algorithm.
        /// </summary>
        public ParameterSet InputParameter { get; protected set; }

        /// <summary>
        /// Gets the identifier of the processed curve
        /// </summary>
        public string Id
        { 
            get
            {
                return this.generatingAlgorithm.FullName;
            }
        }

        /// <summary>
        /// Gets the input curve that was used when the algorithm was run.
        /// </summary>
        public Curve InputCurve { get; protected set; }

        public override OriginalCurve Original
        {
            get 
            {
                return this.OriginalCurve;
            }
        }
        
        #endregion

        #region Constructors
        
        /// <summary>
        /// Constructor for the processed curve.
        /// </summary>
        /// <param name="xValues">array of x values for the curve.  This can be null in which case you will automatically get an array of increasing integers.</param>
        /// <param name="yValues">array of y values for the curve.</param>
        /// <param name="input">the curve that the processed curve was generated from</param>
        /// <param name="generatingAlgorithm">the algorithm that was used to generate the curve.</param>
        public ProcessedCurve(IEnumerable<double> xValues, IEnumerable<double> yValues, Curve input, AlgorithmInstance generatingAlgorithm)
            : base(xValues, yValues)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (generatingAlgorithm == null)
            {
                throw new ArgumentNullException("generatingAlgorithm");
            }

            // The field is set directly here, so the setter's set-once rule does not apply in this
            // constructor.
            this.generatingAlgorithm = generatingAlgorithm; 
            
            this.InputCurve = input;
            this.OriginalCurve = input.Original;

            // Registers this curve under the algorithm name. An earlier curve from the same
            // algorithm on this original is replaced.
            this.OriginalCurve.ProcessedCurves[generatingAlgorithm.FullName] = this;

            this.InputParameter = new ParameterSet();
        }

        public ProcessedCurve(IEnumerable<double> yValues, Curve input, AlgorithmInstance generatingAlgorithm)
            : this(null, yValues, input, generatingAlgorithm)
        {   
        }

        /// <summary>
        /// Used by subclasses that must not register in ProcessedCurves. They must set the
        /// algorithm and input themselves.
        /// </summary>
        protected ProcessedCurve(IEnumerable<double> xValues, IEnumerable<double> yValues)
            : base(xValues, yValues)
        {
        }

        #endregion

        /// <summary>
        /// Adds the input curve's matches after this curve's own, following the chain back to the
        /// original. Shared groups can yield the same parameter more than once.
        /// </summary>
        public override IEnumerable<Parameter> GetParametersFromName(string parameterName)
        {
            List<Parameter> parameters = new List<Parameter>();

            parameters.AddRange(base.GetParametersFromName(parameterName));
            parameters.AddRange(this.InputCurve.GetParametersFromName(parameterName));

            return parameters;
        }
    }
}
