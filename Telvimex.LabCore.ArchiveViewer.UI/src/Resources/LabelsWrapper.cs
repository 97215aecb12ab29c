using Telvimex.LabCore.UI;

namespace Telvimex.LabCore.ArchiveViewer.UI.Resources
{
	/// <summary>
	/// Class enabling WPF Binding on the corresponding resources.
	/// </summary>
	public class LabelsWrapper : ResourceWrapper<Labels>
	{
		/// <summary>
        /// Initializes a new instance of the <see cref="LabelsWrapper"/> class.
		/// </summary>
        public LabelsWrapper() : base(new Labels())
		{
		}

		/// <summary>
        /// Initializes a new instance of the <see cref="LabelsWrapper"/> class.
		/// </summary>
        public LabelsWrapper(Labels resource) : base(resource)
		{
		}
	}
}
