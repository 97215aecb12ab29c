namespace Telvimex.LabCore.Util
{
	using System;

	/// <summary>
	/// This interface provides DateTime functionality. It was created to de-couple from the use of DateTime.Now and DateTime.UtcNow and allow
	/// us to use a fake DateTime.Now in test environments.
	/// </summary>
	public interface IDateTimeSupplier
	{
		/// <summary>
		/// Gets the current UTC DateTime from a machine
		/// </summary>
		/// <returns> .UtcNow - A DateTime</returns>
		DateTime UtcNow { get; }

		/// <summary>
		/// Gets the current Local DateTime from a machine
		/// </summary>
		/// <returns> .Now - A DateTime</returns>
		DateTime Now { get; }
	}
}
