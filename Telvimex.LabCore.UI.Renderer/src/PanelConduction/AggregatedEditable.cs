using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.LabCore.Activities;
using Telvimex.LabCore.Collections;

namespace Telvimex.LabCore.UI.Renderer.PanelConduction
{
	/// <summary>
	/// Provides access to multiple <see cref="IEditable"/> implementations by aggregating them.
	/// </summary>
	internal class AggregatedEditable : AggregatedEditAware, IEditable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AggregatedEditable"/> class.
		/// </summary>
		/// <param name="editAwares">The <see cref="IEditAware"/> implementations to aggregate.</param>
		public AggregatedEditable(params IEditAware[] editAwares)
			: base(editAwares)
		{
		}

		#endregion
		#region Methods

		/// <summary>
		/// Gets a collection of <see cref="IActivity"/> that are used to undo the changes.
		/// </summary>
		/// <remarks>The list may be empty when there are no changes.</remarks>
		/// <returns>A list of <see cref="IActivity"/>.</returns>
		public IEnumerable<IActivity> OnDiscardActivities()
		{
			// Evaluated lazily when enumerated; only parts currently editing contribute, in
			// aggregation order.
			return (from item in Editables
			        where item.IsEditing
			        select item.OnDiscardActivities()).SelectMany(i => i);
		}

		/// <summary>
		/// Gets a collection of <see cref="IActivity"/> that are used to commit the changes.
		/// </summary>
		/// <remarks>The list may be empty when there are no changes.</remarks>
		/// <returns>A list of <see cref="IActivity"/>.</returns>
		public IEnumerable<IActivity> OnSaveActivities()
		{
			// Evaluated lazily; only parts currently editing contribute save activities.
			return (from item in Editables
			        where item.IsEditing
			        select item.OnSaveActivities()).SelectMany(i => i);
		}

		#endregion
		#region Properties

		/// <summary>
		/// Gets a value indicating whether any of the aggregated objects has changes.
		/// </summary>
		public bool HasChanges
		{
			get
			{
				// This is false for an empty aggregate.
				return Editables.Any(item => item.HasChanges);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is in edit mode.
		/// </summary>
		public bool IsEditing
		{
			get
			{
				// This is false for an empty aggregate.
				return Editables.Any(item => item.IsEditing);
			}
		}

		/// <summary>
		/// Occurs when the <see cref="IsEditing"/> property changes.
		/// </summary>
		public event EventHandler<EventArgs> EditingChanged
		{
			add
			{
				// The handler is attached to each part separately, so it can fire once per part,
				// with that part as the sender.
				Editables.ForEach(item => item.EditingChanged += value);
			}

			remove
			{
				Editables.ForEach(item => item.EditingChanged -= value);
			}
		}

		/// <summary>
		/// Returns the descriptions of the changes.
		/// This is a localized and human-readable description of the changes. It could
		/// directly be used for messages, headlines or similar.
		/// </summary>
		/// <remarks>A collection of descriptions</remarks>
		public IEnumerable<string> ChangeDescriptions
		{
			get
			{
				// A part contributes descriptions only when it is both editing and has changes.
				return from c in Editables
				       where c.IsEditing && c.HasChanges
				       from d in c.ChangeDescriptions
				       select d;
			}
		}

		#endregion
		#region Private Properties

		private IEnumerable<IEditable> Editables
		{
			get
			{
				// Re-evaluated on every access, so parts are viewed through IEditable each time.
				return from item in EditAwares
				       where item is IEditable
				       select item as IEditable;
			}
		}

		#endregion
	}
}
