/*
 * Holds a fixed pair of result-type name and module id for the batch exporter. Both values are set
 * once in the constructor and only read afterwards.
 */
using System;
using Telvimex.LC120.Analysis.BatchExporter.Interface;

namespace Telvimex.LC120.Analysis.Hrm.BatchExport
{
    public class HrmBatchResultType : IBatchResultType
    {
        public string ModuleId
        {
            get 
            {
                return this.moduleId; 
            }
        }

        public string Name
        {
            get 
            {
                return this.name; 
            }
        }

        /// <summary>
        /// Only null is rejected; empty strings are accepted for either argument.
        /// </summary>
        public HrmBatchResultType(string name, string moduleId)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (moduleId == null)
            {
                throw new ArgumentNullException("moduleId");
            }

            this.name = name;
            this.moduleId = moduleId;  
        }

        private string moduleId;
        private string name;
    }
}
