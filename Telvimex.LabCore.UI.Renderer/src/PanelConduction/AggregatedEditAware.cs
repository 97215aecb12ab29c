using System.Collections.Generic;
using Telvimex.LabCore.Activities;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	/// Provides access to multiple <see cref="IEditAware"/> implementations by aggregating them.
	/// </summary>
	internal class AggregatedEditAware : IEditAware
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AggregatedEditAware"/> class.
		/// </summary>
		/// <param name="editAwares">The <see cref="IEditAware"/> implementations to aggregate.</param>
		public AggregatedEditAware(params IEditAware[] editAwares)
		{
			// The parts are copied, so later changes to the caller's array do not affect the
			// aggregate. With no arguments, the list is empty and all members do nothing.
			EditAwares = new List<IEditAware>(editAwares);
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets the aggregated <see cref="IEditAware"/> implementations.
		/// </summary>
		protected List<IEditAware> EditAwares { get; private set; }

		#endregion
		#region Methods

		public void OnEditingChanged(int index, IEnumerable<EditingState> editingStates)
		{
			// This forwards to every part, in the order they were passed to the constructor.
			EditAwares.ForEach(item => item.OnEditingChanged(index, editingStates));
		}

		#endregion
	}
}
