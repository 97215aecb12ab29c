using System;

namespace Telvimex.LabCore.UI.Controls.Gesture
{
	/// <summary>
	/// Marker for classes, inherited by subclasses, applied at most once.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
	public sealed class NonTouchScrollableAttribute : Attribute
	{
	}
}
