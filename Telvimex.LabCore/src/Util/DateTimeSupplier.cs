/*
 * Passes DateTime.UtcNow and DateTime.Now through IDateTimeSupplier, so callers read the clock
 * through an interface.
 */
namespace Telvimex.LabCore.Util
{
	using System;

	/// <summary>
	/// The system clock.
	/// </summary>
	public class DateTimeSupplier : IDateTimeSupplier
	{
		public DateTime UtcNow
		{
			get { return DateTime.UtcNow; }
		}

		public DateTime Now
		{
			get { return DateTime.Now; }
		}
	}
}
