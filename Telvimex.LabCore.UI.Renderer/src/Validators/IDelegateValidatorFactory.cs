/*
 * Creates view-model validators for an object whose checks run through a function from property
 * name to errors; the properties to validate come from a function or a fixed list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Renderer.Validators
{
	/// <summary>
	///		Creates view-model validators that validate through delegates.
	/// </summary>
	public interface IDelegateValidatorFactory
	{
		IViewModelValidator Create(object validatedData, Func<string, IEnumerable> validatorFunc, Func<IEnumerable<string>> validationPropertiesFunc);

		IViewModelValidator Create(object validatedData, Func<string, IEnumerable> validatorFunc, params string[] validationProperties);
	}
}
