using Telvimex.LabCore.UI;

namespace Telvimex.LabCore.ArchiveViewer.UI.Resources
{
	/// <summary>
	/// Class enabling WPF Binding on the corresponding resources.
	/// </summary>
	public class InformationCalloutsWrapper : ResourceWrapper<InformationCallouts>
	{
		/// <summary>
        /// Initializes a new instance of the <see cref="InformationCalloutsWrapper"/> class.
		/// </summary>
        public InformationCalloutsWrapper() : base(new InformationCallouts())
		{
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="InformationCalloutsWrapper"/> class.
		/// </summary>
        public InformationCalloutsWrapper(InformationCallouts resource) : base(resource)
		{
		}
	}
}
