using System;
using Telvimex.LC120.Analysis.BatchExporter.Interface;

namespace Telvimex.LC120.Analysis.QualDetection.BatchExport
{
    /// <summary>
    /// Describes the type of a batch result.
    /// </summary>
    public class QualDetectionBatchResultType : IBatchResultType
    {
        #region private fields

        private string moduleId;
        private string name;

        #endregion


        #region public properties

        /// <summary>
        /// Module-ID that provides this batch result type
        /// </summary>
        public string ModuleId
        {
            get { return moduleId; }
        }

        /// <summary>
        /// Analysis result type, as specified by module.
        /// </summary>
        public string Name
        {
            get { return name; }
        }
        #endregion


        #region constructor

        /// <summary>
        /// Creates the type from the name and the module-ID.
        /// </summary>
        /// <param name="name">the name of the analysis result type as specified by the module</param>
        /// <param name="moduleId">the id of the module that provides this analysis result type</param>
        public QualDetectionBatchResultType(string name, string moduleId)
        {
            // Both arguments are checked before either field is set, so a failed construction
            // never leaves a half-built instance, and ModuleId and Name never return null.
            if (name == null)
                throw new ArgumentNullException("name");
            if (moduleId == null)
                throw new ArgumentNullException("moduleId");

            // The fields are assigned only here and have no setters, so the type is immutable once
            // built and can be shared between exports.
            this.name = name;
            this.moduleId = moduleId;
        }

        #endregion
    }

}
