namespace Telvimex.LabCore.Unity {
    using System;
    using System.ComponentModel.Composition.Primitives;

    /// <summary>
    /// Interface for a wrapper to .Net's internal ReflectionModelServices to expose internal local as public methods.
    /// </summary>
    public interface IReflectionModelServicesWrapper {
        /// <summary>
        /// Gets the parameter type of an import definition.
        /// </summary>
        /// <param name="importDefinition">The import definition.</param>
        /// <returns>Returns the type of parameter.</returns>
        /// <exception cref="ArgumentNullException">Thrown when importDefinition is null.</exception>
        Type GetParameterType(ImportDefinition importDefinition);
    }
}
