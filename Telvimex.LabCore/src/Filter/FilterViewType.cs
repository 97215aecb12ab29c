namespace Telvimex.LabCore.Filter
{
	/// <summary>
	/// FilterViewType enum to represent the types(kind) of filter view.
	/// </summary>
	public enum FilterViewType
	{
		/// <summary>
		/// The predefined filter view.
		/// </summary>
		Predefined,
		/// <summary>
		/// The global filter view.
		/// </summary>
		Global,
		/// <summary>
		/// The personal filter view.
		/// </summary>
		Personal,
		/// <summary>
		/// The user's own filter view: the personal filter view.
		/// </summary>
		User = Personal
	}
}
