/*
 * Describes one batch export result type, exposed through IBatchResultType: a name, a module id
 * and whether it is a statistic. The constructor sets all three and the get-only properties only
 * read them, so the values never change afterwards.
 */
namespace Telvimex.LC120.Analysis.AbsQuant.BatchExport
{
    using System;
    using Telvimex.LC120.Analysis.BatchExporter.Interface;
    public class AbsQuantBatchResultType : IBatchResultType
    {
        private bool isStatistic;
        private string moduleId;
        private string name;

        public bool IsStatistic
        {
            get { return isStatistic; }
        }

        public string ModuleId
        {
            get { return moduleId; }
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// A null name or moduleId throws ArgumentNullException before any field is set; empty
        /// strings are accepted.
        /// </summary>
        public AbsQuantBatchResultType(string name, bool isStatistic, string moduleId)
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
            this.isStatistic = isStatistic;
            this.moduleId = moduleId;
        }
    }
}
