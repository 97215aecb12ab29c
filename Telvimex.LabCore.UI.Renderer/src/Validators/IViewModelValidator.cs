/*
 * Reports view-model validation errors through INotifyDataErrorInfo, adds an overall state with a
 * change event, and can suppress or require validation for all properties.
 */
using System;
using System.ComponentModel;
using Telvimex.LabCore.UI.Controls;

namespace Telvimex.LabCore.UI.Renderer.Validators
{
	/// <summary>
	///		Validates the properties of a view-model.
	/// </summary>
	public interface IViewModelValidator : INotifyDataErrorInfo
	{
		event EventHandler<RevalidatingEventArgs> ValidationStateChanged;

		ValidationStates ValidationStates { get; }

		void SuppressValidationAll();

		void RequireValidationAll();

		void FocusFirstInvalid();
	}
}
