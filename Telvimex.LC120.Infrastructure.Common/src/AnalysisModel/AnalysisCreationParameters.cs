/*
 * Holds the two inputs for creating an analysis context, a name and a module data instance, as
 * plain settable properties with no validation or change notification.
 */
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;

namespace Telvimex.LC120.Infrastructure.Common.AnalysisModel
{
    /// <summary>
    /// class implements parameter's for AnalysisContext creation
    /// </summary>
    public class AnalysisCreationParameters
    {
        #region Public properties
        public string AnalysisName
        {
            get;
            set;
        }
        public ModuleData InstanceData
        {
            get;
            set;
        }
        #endregion
    }
}
