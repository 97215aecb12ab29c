namespace Telvimex.LabCore.Unity
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Primitives;

    /// <summary>
    /// Composition part definition.
    /// </summary>
    public class OpenGenericComposablePartDefinition : ComposablePartDefinition
    {
        /// <summary>
        /// Creates the <see cref="T:System.ComponentModel.Composition.Primitives.ComposablePart"></see>.
        /// </summary>
        /// <returns>
        /// A newly created <see cref="T:System.ComponentModel.Composition.Primitives.ComposablePart"></see>.
        /// </returns>
        public override ComposablePart CreatePart()
        {
            // A new part is created on every call, and the part itself holds no state.
            return new OpenGenericComposablePart();
        }

        /// <summary>
        /// Gets the <see cref="T:System.ComponentModel.Composition.Primitives.ExportDefinition">ExportDefinitions</see> exposed by the part.
        /// </summary>
        public override IEnumerable<ExportDefinition> ExportDefinitions
        {
            // With no exports listed, a catalog will not match this definition by contract on its
            // own.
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
