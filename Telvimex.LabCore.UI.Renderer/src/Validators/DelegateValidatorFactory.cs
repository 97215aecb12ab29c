/*
 * Builds DelegateValidator instances as IViewModelValidator, either from a function that yields
 * the validated property names or from a fixed list of names.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Renderer.Validators
{
    public class DelegateValidatorFactory : IDelegateValidatorFactory
    {
        public IViewModelValidator Create(object validatedData, Func<string, IEnumerable> validatorFunc, Func<IEnumerable<string>> validationPropertiesFunc)
        {
            return new DelegateValidator(validatedData, validatorFunc, validationPropertiesFunc);
        }

        public IViewModelValidator Create(object validatedData, Func<string, IEnumerable> validatorFunc, params string[] validationProperties)
        {
            // The array is captured and returned on every call, and DelegateValidator turns a null
            // array into an empty list.
            return new DelegateValidator(validatedData, validatorFunc, () => validationProperties);
        }
    }
}
