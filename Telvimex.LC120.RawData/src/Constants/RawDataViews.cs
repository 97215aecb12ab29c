/*
 * Pairs each raw data view's display caption with a separate identifier string, held as constants
 * in a class that cannot be instantiated.
 */
namespace Telvimex.LC120.RawData.Constants
{
	#region RawDataViews

	/// <summary>
	/// Raw data view constants
	/// </summary>
	internal sealed class RawDataViews
	{
		#region Constants
		/// <summary>
		/// Each caption is followed by its identifier, so a caption can be reworded without
		/// changing the identifier.
		/// </summary>
		public const string AmplificationFluorescenceCycle = "Amplification Curves";
		public const string AmplificationFluorescenceCycleId = "AmplificationFluorescenceCycle";
		public const string AmplificationFluorescenceTime = "Amplification Curves Against Time";
		public const string AmplificationFluorescenceTimeId = "AmplificationFluorescenceTime";
		public const string FluorescenceTime = "Fluorescence Curves";
		public const string FluorescenceTimeId = "FluorescenceTime";
		public const string IntegrationTime = "Integration Time";
		/// <summary>
		/// This value keeps the Id suffix, as do PlateViewId and SampleTableId, while the other
		/// identifier values drop it, so refer to the constant rather than retyping the string.
		/// </summary>
		public const string IntegrationTimeId = "IntegrationTimeId";
		public const string MeltingFluorescenceTime = "Melting Curves";
		public const string MeltingFluorescenceTimeId = "MeltingFluorescenceTime";
		public const string PlateView = "Plate View";
		public const string PlateViewId = "PlateViewId";
		public const string SampleTable = "Sample Table";
		public const string SampleTableId = "SampleTableId";

        #endregion

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		private RawDataViews()
		{ }
		#endregion
	}
	#endregion
}
