namespace Telvimex.LabCore.Unity
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Primitives;

    /// <summary>
    /// An export whose value a factory makes each time it is asked for (used for closed forms of
    /// open generic types).
    /// </summary>
    public class OpenGenericFactoryExportDefinition : ExportDefinition
    {
        public OpenGenericFactoryExportDefinition(string contractName, IDictionary<string, object> metadata, Func<object> factory)
            : base(contractName, metadata)
        {
            Guard.ArgumentIsNotNull(factory, "factory");

            Factory = factory;
        }

        public Func<object> Factory { get; private set; }
    }
}
