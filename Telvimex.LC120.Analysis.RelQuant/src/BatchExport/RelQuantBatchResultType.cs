using System;
using Telvimex.LC120.Analysis.BatchExporter.Interface;
using Telvimex.LC120.Analysis.RelQuant;

namespace Telvimex.LC120.Analysis.RelQuant.BatchExport
{
    /// <summary>
    /// Represents the supported flavours for batch results export.
    /// </summary>
    public class RelQuantBatchResultType : IBatchResultType
    {
        #region fields

        private bool isStatistic;
        private string moduleId;
        private string name;

        #endregion

        #region ctors

        /// <summary>
        /// Initializes an instance of <see cref="RelQuantBatchResultType"/>.
        /// </summary>
        /// <param name="name">Name of column.</param>
        /// <param name="isStatistic"><b>True</b> when it is a statistical column, else <b>False</b>.</param>
        /// <param name="moduleId">ID of the related module for easier filtering when configuring the ctx file.</param>
        /// <exception cref="ArgumentNullException">Thrown when either name or moduleId is null.</exception>
        public RelQuantBatchResultType(string name, bool isStatistic, string moduleId)
        {
            // Both checks run before any field is assigned, so a failed call leaves no partly
            // built instance; isStatistic is a bool and needs no check.
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (moduleId == null)
            {
                throw new ArgumentNullException("moduleId");
            }

            // The fields are set only here and never changed afterwards, so Name, IsStatistic and
            // ModuleId stay fixed for the life of the instance.
            this.name = name;
            this.isStatistic = isStatistic;
            this.moduleId = moduleId;
        }

        #endregion

        #region IBatchResultType members

        /// <summary>
        /// Gets a value indicating whether the type is a summary or detail.
        /// </summary>
        /// <value><c>true</c> if it is a summary; else, <c>false</c> for detail.</value>
        public bool IsStatistic
        {
            get
            {
                return this.isStatistic;
            }
        }

        /// <summary>
        /// Gets a string value of the module for which the batch export type is defined.
        /// </summary>
        public string ModuleId
        {
            get
            {
                // Never null, for the same reason as Name; callers can filter on it without a null
                // check.
                return this.moduleId;
            }
        }

        /// <summary>
        /// Gets a <see cref="T:System.String"/> specifying the result type.
        /// </summary>
        public string Name
        {
            // Never null, because the constructor rejects a null name; an empty string is still
            // accepted.
            get { return name; }
        }
        #endregion
    }
}
