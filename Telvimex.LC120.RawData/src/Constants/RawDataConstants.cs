namespace Telvimex.LC120.RawData.Constants
{
    #region RawDataConstants
    /// <summary>
    /// Raw data constants
    /// </summary>
    public sealed class RawDataConstants
    {
		#region Constants
		/// <summary>
		/// Raw Data Xml dominMl module xml section id.
		/// </summary>
		public const string ModuleDataXmlSectionId = "RawData"; 

		/// <summary>
		/// Raw Data Model identity.
		/// </summary>
		public const string RawDataModelId = "RawDataModelId";

		/// <summary>
		/// Raw data title text.
		/// </summary>
		public const string RawDataTitle = "Raw Data";

		/// <summary>
		/// Raw data menu caption.
		/// </summary>
		public const string WorkspaceMenuCaption = "Raw Data";
		#endregion


        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        private RawDataConstants()
        { }
        #endregion
    }
    #endregion
}
