namespace Telvimex.LabCore.Util
{
	using Telvimex.LabCore.Collections;
	using System;

	/// <summary>
	/// Interface for classes that are generic publishers.
	/// </summary>
	/// <typeparam name="T">The collection payload type</typeparam>
	public interface IBufferedPublisher<T>
	{
		/// <summary>
		/// Aggregates the item to be published to PubSubSers. 
		/// </summary>
		/// <param name="item">The item to aggregate.</param>
		void Aggregate(T item);

		/// <summary>
		/// This event is fired when the buffer is published.
		/// </summary>
		event EventHandler<CollectionEventArgs<T>> Publish;
	}
}
