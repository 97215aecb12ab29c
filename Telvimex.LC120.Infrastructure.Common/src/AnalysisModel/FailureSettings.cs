using System.Xml.Serialization;
using Telvimex.LC120.Core;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// Settings for quantities that are used to initiate analysis aborting on certain kind of events.
    /// </summary>
    public class FailureSettings
    {
        #region properties

        /// <summary>
        /// Maximum allowed Cq error for generation of any replication group flagged as a failure.
        /// </summary>
        public double? MaxCqErrorForReplicateGroup
        {
            // All limits are nullable; a null value means that limit has not been given.
            get;
            set;
        }


        /// <summary>
        /// Maximum allowed Cq value for assigning the call of positive.
        /// </summary>
        public double? MaxCqForPositive
        {
            get;
            set;
        }


        /// <summary>
        /// Maximum efficiency value allowed in generating a standard curve.
        /// </summary>
        public double? MaxEfficiencyForStdCurve
        {
            get;
            set;
        }


        /// <summary>
        /// Maximum error value allowed in generating a standard curve.
        /// </summary>
        public double? MaxErrorForStdCurve
        {
            get;
            set;
        }


        /// <summary>
        /// Minimum Cq value for assigning the call of negative.
        /// </summary>
        public double? MinCqForNRC
        {
            // The summary text repeats the one on MinCqForNegative; the property name is the only
            // difference between the two.
            get;
            set;
        }


        /// <summary>
        /// Minimum Cq value for assigning the call of negative.
        /// </summary>
        public double? MinCqForNegative
        {
            get;
            set;
        }


        /// <summary>
        /// Minimum efficiency value allowed in generating a standard curve.
        /// </summary>
        public double? MinEfficiencyForStdCurve
        {
            get;
            set;
        }

        #endregion properties
    }
}
