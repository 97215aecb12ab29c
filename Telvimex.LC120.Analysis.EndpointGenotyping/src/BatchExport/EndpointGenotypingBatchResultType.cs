/*
 * Immutable pair of a display name and a module identifier that implements the batch exporter's
 * result-type interface. Both values are fixed at construction and exposed read-only.
 */
namespace Telvimex.LC120.Analysis.EndpointGenotyping.BatchExport {
    using System;
    using Telvimex.LC120.Analysis.BatchExporter.Interface;


    public class EndpointGenotypingBatchResultType : IBatchResultType {
        private readonly string moduleId;
        private readonly string name;


        public string ModuleId {
            get { return moduleId; }
        }


        public string Name {
            get { return name; }
        }


        /// <summary>
        /// Rejects null for either argument; empty strings are accepted.
        /// </summary>
        public EndpointGenotypingBatchResultType(string name, string moduleId) {
            if (name == null) {
                throw new ArgumentNullException("name");
            }

            if (moduleId == null) {
                throw new ArgumentNullException("moduleId");
            }

            this.name = name;
            this.moduleId = moduleId;
        }
    }
}
