using Telvimex.LC120.Analysis.BatchExporter.Interface;

namespace Telvimex.LC120.Analysis.TmCalling.BatchExport
{
    /// <summary>
    /// This class represent a list of available <see cref="IBatchResultType"/>.
    /// </summary>
    public class TmCallingBatchResultType : IBatchResultType
    {
        #region Private Fields
        /// <summary>
        /// Set only in the constructor and exposed read-only, so ModuleId and Name never change and
        /// are never null after construction.
        /// </summary>
        private string moduleId;
        private string name;
        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// A result/curve type associated module id.
        /// </summary>
        public string ModuleId
        {
            // Returned as given, with no check against the module id constant.
            get { return moduleId; }
        }

        /// <summary>
        /// User-readable name of a result/curve type.
        /// </summary>
        public string Name
        {
            get { return name; }
        }
        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// Creates new instance of TmCallingBatchResultType
        /// </summary>
        /// <param name="name">Type name.</param>
        /// <param name="moduleId">Module id type belongs.</param>
        public TmCallingBatchResultType(string name, string moduleId)
        {
            // Both arguments are checked before either field is set, so a failed construction
            // never leaves a partly filled instance; an empty string is still accepted.
            if (name == null)
            {
                throw new System.ArgumentNullException("name");
            }
            if (moduleId == null)
            {
                throw new System.ArgumentNullException("moduleId");
            }
            this.name = name;
            this.moduleId = moduleId;
        }

        #endregion Constructors
    }
}
