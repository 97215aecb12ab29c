namespace Telvimex.LabCore.State
{
    using System;

	/// <summary>
	/// Interface for a local state service.
	/// </summary>
	public interface IStateService
	{
		/// <summary>
		/// Gets the state of type T from the <see cref="IStateService"/>.
		/// </summary>
		/// <typeparam name="T">Type of state.</typeparam>
		T TryGet<T>();

		/// <summary>
		/// Publishes (caches) a state of type T to the <see cref="IStateService"/>.
		/// </summary>
		/// <typeparam name="T">Type of state.</typeparam>
		/// <param name="value">Instance of type T.</param>
		void Publish<T>(T value);

		/// <summary>
		/// Subscribes a callback to a specific state type.  Note that the callback is executed from another thread and uses a weak
		/// reference to reference the subscriber.  The state service will attempt to retrieve a current state before subscribing (to
		/// prevent a station from using a cached state that may not be valid).
		/// </summary>
		/// <typeparam name="T">Type of state.</typeparam>
		/// <param name="callback">The callback to enter.</param>
        /// <exception cref="ArgumentNullException">Thrown if callback argument is null.</exception>
		void Subscribe<T>(Action<T> callback);

		/// <summary>
		/// Un-subscribes a callback to the state service.
		/// </summary>
		/// <typeparam name="T">Type of state.</typeparam>
		/// <param name="callback">The callback to unsubscribe.</param>
        /// <exception cref="ArgumentNullException">Thrown if callback argument is null.</exception>
		void Unsubscribe<T>(Action<T> callback);
	}
}
