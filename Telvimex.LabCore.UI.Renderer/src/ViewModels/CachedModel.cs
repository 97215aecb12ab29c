using System;

namespace Telvimex.LabCore.UI.Renderer.ViewModels {
	/// <summary>
	/// Utility class that provides static methods for creating <see cref="CachedModel{T}"/> instances.
	/// </summary>
	public static class CachedModel {
		/// <summary>
		/// Creates a new instance of <see cref="CachedModel{T}"/> wrapping an instance of type <typeparamref name="T"/>.
		/// </summary>
		/// <typeparam name="T">Type of the model that shall be wrapped.</typeparam>
		/// <returns>A new instance of <see cref="CachedModel{T}"/> wrapping an instance of type <typeparamref name="T"/>.</returns>
		public static CachedModel<T> Create<T>() where T : class {
			// Passes a null model, so the edit model builder decides what the wrapper starts with.
			return EditModelBuilder.CreateEditModel<T>(default(T));
		}

		/// <summary>
		/// Creates a new instance of <see cref="CachedModel{T}"/> wrapping an instance of type <typeparamref name="T"/>.
		/// </summary>
		/// <typeparam name="T">Type of the model that shall be wrapped.</typeparam>
		/// <returns>A new instance of <see cref="CachedModel{T}"/> wrapping an instance of type <typeparamref name="T"/>.</returns>
		public static CachedModel<T> Create<T>(T model) where T : class {
			// The supplied model is handed on unchanged; a null argument behaves like the
			// parameterless overload.
			return EditModelBuilder.CreateEditModel(model);
		}
	}
}
