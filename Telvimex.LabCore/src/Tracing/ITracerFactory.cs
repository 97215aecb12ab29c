namespace Telvimex.LabCore.Tracing
{
	using System;

	/// <summary>
	/// Defines an instance that can be used to create instances that support tracing
	/// </summary>
	public interface ITracerFactory
	{
		#region Methods

		/// <summary>
		/// Creates a tracer object configured with the specified type name as the source
		/// </summary>
		/// <param name="name">The name to use as the source name</param>
		/// <returns>The newly created tracer</returns>
		/// <exception cref="ArgumentNullException"><paramref name="name"/> is <see langword="null" /></exception>
		ITracer Create(string name);

		/// <summary>
		/// Creates a tracer object configured with the specified type as the source
		/// </summary>
		/// <param name="type">The type to use as the source name</param>
		/// <returns>The newly created tracer</returns>
		/// <exception cref="ArgumentNullException"><paramref name="type"/> is <see langword="null" /></exception>
		ITracer Create(Type type);

		/// <summary>
		/// Creates a tracer object configured with the specified type as the source
		/// </summary>
		/// <typeparam name="T">The type to use as the source name</typeparam>
		/// <returns>The newly created tracer</returns>
		/// <exception cref="ArgumentNullException"><paramref name="T"/> is <see langword="null" /></exception>
		ITracer Create<T>();

		#endregion
	}
}
