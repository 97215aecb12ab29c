namespace Telvimex.LabCore.Unity
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Primitives;
    using System.Globalization;

    /// <summary>
    /// Composition part for the container to process exports and imports.
    /// </summary>
    public class OpenGenericComposablePart : ComposablePart
    {
        /// <summary>
        /// Gets the exported value associated with the specified <see cref="T:System.ComponentModel.Composition.Primitives.ExportDefinition"/>.
        /// </summary>
        /// <param name="definition">The <see cref="T:System.ComponentModel.Composition.Primitives.ExportDefinition"/> of the exported value to get.</param>
        /// <returns>
        /// The exported value described by <paramref name="definition"/>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="definition"/> is not set to an instance of an object.;definitions</exception>
        public override object GetExportedValue(ExportDefinition definition)
        {
            Guard.ArgumentIsNotNull(definition, "definition");

            OpenGenericFactoryExportDefinition exportDefinition = definition as OpenGenericFactoryExportDefinition;
            // Only the open-generic factory definitions can be produced here, and each call runs
            // the factory again.
            if (exportDefinition != null)
            {
                return exportDefinition.Factory();
            }

            // Any other definition throws a ComposablePartException that names the contract.
            throw new ComposablePartException(string.Format(CultureInfo.InvariantCulture, "Could not create generic type for definition: {0}", definition.ContractName));
        }

        /// <summary>
        /// Sets the specified <see cref="T:System.ComponentModel.Composition.Primitives.ImportDefinition"/> to the provided instance.
        /// </summary>
        /// <param name="definition">The <see cref="T:System.ComponentModel.Composition.Primitives.ImportDefinition"/> of the import to set.</param>
        /// <param name="exports">The exports to set on the import.</param>
        /// <remarks>Does not provide any functionality, either going or coming, but is overriden to nullify the implementors setter.</remarks>
        public override void SetImport(ImportDefinition definition, IEnumerable<Export> exports)
        {
        }

        /// <summary>
        /// Gets the <see cref="T:System.ComponentModel.Composition.Primitives.ExportDefinition">ExportDefinitions</see> exposed by the part.
        /// </summary>
        public override IEnumerable<ExportDefinition> ExportDefinitions
        {
            // The part exposes no exports of its own; its values are reached only through
            // definitions passed to GetExportedValue.
            get { return new List<ExportDefinition>(); }
        }

        /// <summary>
        /// Gets the <see cref="T:System.ComponentModel.Composition.Primitives.ImportDefinition">ImportDefinitions</see> exposed by the part.
        /// </summary>
        public override IEnumerable<ImportDefinition> ImportDefinitions
        {
            get { return new List<ImportDefinition>(); }
        }
    }
}
