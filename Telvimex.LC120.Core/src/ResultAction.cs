namespace Telvimex.LC120.Core
{
	/// <summary>
	/// Represents action that returns a value.
	/// </summary>
	/// <typeparam name="T">Type of the output parameter.</typeparam>
	/// <param name="parameter">Output parameter.</param>
	public delegate void ResultAction<T>(out T parameter);
}
