using System;

namespace Telvimex.LabCore.UI.Renderer.ViewModels
{
	/// <summary>
	/// Used to mark apps that app can be added as favorite.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class AllowCreatingFavoriteAttribute : Attribute
	{
	}
}
