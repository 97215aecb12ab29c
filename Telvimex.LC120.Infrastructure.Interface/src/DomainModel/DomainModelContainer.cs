using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using System.IO;
using Telvimex.LC120.Infrastructure.Interface.Constants;

namespace Telvimex.LC120.Infrastructure.Interface.DomainModel
{
    /// <summary>
    /// The domain model container is the 'envelope' for the whole domain model of the undergoing session.
    /// </summary>
    /// <remarks>It includes the experiment (which is the overall domain model) as well as other elements such as the modules data the original raw data</remarks>
    public class DomainModelContainer : IDisposable
    {
        /// <summary>
        /// Keyed first by experiment id, then by module id. A module entry may hold null after
        /// WriteModuleData is given null.
        /// </summary>
        private Dictionary<string, Dictionary<string, ModuleData>> modulesData = new Dictionary<string, Dictionary<string, ModuleData>>();
        private bool isThirdParty;
        private IEnumerable<DimCategory> availableCategories;
        private DimStudy dimStudy;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="DomainModelContainer"/> class.
        /// </summary>
        /// <param name="availableCategories">The available categories.</param>
        public DomainModelContainer(IEnumerable<DimCategory> availableCategories)
        {
            this.availableCategories = availableCategories;
            this.CalculationPerformed = false;
        }

        /// <summary>
        /// Gets the modules data experiment ids.
        /// </summary>
        public IEnumerable<string> ModulesDataExperimentIds
        {
            get
            {
                // Copies the keys into a new array, so callers get a snapshot that later writes or
                // UpdateExperimentId do not change.
                string[] result = new string[modulesData.Keys.Count];
                modulesData.Keys.CopyTo(result, 0);
                return result;
            }
        }

        /// <summary>
        /// Gets the available categories.
        /// </summary>
        /// <value>The available categories.</value>
        public IEnumerable<DimCategory> AvailableCategories
        {
            get { return this.availableCategories; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [calculation performed].
        /// </summary>
        /// <value><c>true</c> if [calculation performed]; otherwise, <c>false</c>.</value>
        public bool CalculationPerformed { get; set; }

        /// <summary>
        /// Gets a value indicating whether [calculated data available].
        /// </summary>
        /// <value><c>true</c> if [calculated data available]; otherwise, <c>false</c>.</value>
        public bool CalculatedDataAvailable
        {
            get
            {
                bool result = false;
                DimExperiment experiment = this.Experiment;
                if (experiment != null)
                {
                    // True once a calculation ran in this session, or when any graph of any
                    // reaction already carries a quantification cycle, quantification fluorescence
                    // or end point fluorescence value.
                    if (this.CalculationPerformed || experiment.DimReaction.SelectMany(r => r.FactGraph).Any(f => f.QantificationCycle != null || f.QuantificationFluorescence != null || f.EndPointFluorescence != null))
                        result = true;
                }

                // Without an experiment this is always false, even when CalculationPerformed is
                // set.
                return result;
            }
        }

        public bool HasRawData
        {
            get
            {
                bool result = false;
                DimExperiment experiment = this.Experiment;
                if(experiment != null)
                {
                    // With no study or no experiment this reports false instead of throwing.
                    result = experiment.HasRawData;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [created from existing].
        /// </summary>
        /// <value><c>true</c> if [created from existing]; otherwise, <c>false</c>.</value>
        public bool CreatedFromExisting { get; set; }

        /// <summary>
        /// Gets or sets the domain model.
        /// </summary>
        /// <value>The domain model.</value>
        public DimStudy DimStudy
        {
            get { return dimStudy; }
            set { this.dimStudy = value; }
        }

        /// <summary>
        /// Gets the experiment.
        /// </summary>
        /// <value>The experiment.</value>
        public DimExperiment Experiment
        {
            get
            {
                DimExperiment result = null;
                if (this.dimStudy != null)
                {
                    // Only the first experiment across all projects of the study counts; further
                    // experiments are never reached through this property.
                    result = this.dimStudy.DimProject.SelectMany(p => p.DimExperiment).FirstOrDefault();
                }
                return result;
            }
        }

        public bool HasNewCalculatedValues
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is third party.
        /// </summary>
        /// <value><c>true</c> if this instance is third party; otherwise, <c>false</c>.</value>
        public bool IsThirdParty
        {
            get { return isThirdParty; }
            set { this.isThirdParty = value; }
        }

        public Stream SourceStream { get; set; }

        public ExperimentOriginOption ExperimentOrigin { get; set; }

        /// <summary>
        /// Gets the dye order definition.
        /// </summary>
        public IEnumerable<string> GetDyeOrderDefinition()
        {
            List<string> result = new List<string>();
            // Only categories with QualifierKey 2 take part. Groups are ordered by Qualifier, and
            // categories with a null Qualifier form one group.
            var categoryGroups = this.AvailableCategories.Where(c => c.QualifierKey == 2).GroupBy(c => c.Qualifier).OrderBy(g => g.Key);
            foreach (var categoryGroup in categoryGroups)
            {
                // Within each group names follow BusinessKey, so for groups "A" with keys 2 and 1
                // and "B" with key 1 the result is A1, A2, B1.
                result.AddRange(categoryGroup.OrderBy(d => d.BusinessKey).Select(d => d.Name));
            }
            return result;
        }

        /// <summary>
        /// Gets the module data.
        /// </summary>
        /// <param name="experimentId">The experiment id.</param>
        /// <param name="moduleId">The module id.</param>
        /// <returns>The module data object for the module specified</returns>
        /// <remarks>Return null if no module data could be found</remarks>
        public ModuleData GetModuleData(string experimentId, string moduleId)
        {
            ModuleData result = null;
            // Both levels are checked so a missing experiment or module yields null instead of a
            // KeyNotFoundException.
            if (this.modulesData.ContainsKey(experimentId) && this.modulesData[experimentId].ContainsKey(moduleId))
            {
                result = this.modulesData[experimentId][moduleId];
            }
            return result;
        }

        /// <summary>
        /// Gets the modules data for experiment.
        /// </summary>
        /// <param name="experimentId">The experiment id.</param>
        /// <remarks>Return null if no module data could be found for the given experiment</remarks>
        public Dictionary<string, ModuleData> GetModulesDataForExperiment(string experimentId)
        {
            Dictionary<string, ModuleData> result = null;
            if (this.modulesData.ContainsKey(experimentId))
            {
                // Returns the live inner dictionary, so changes by the caller show up in this
                // container.
                result = this.modulesData[experimentId];
            }
            return result;
        }

        /// <summary>
        /// Writes the module data.
        /// </summary>
        /// <param name="experimentId">The experiment id.</param>
        /// <param name="moduleId">The module id.</param>
        /// <param name="moduleData">The module data.</param>
        public void WriteModuleData(string experimentId, string moduleId, ModuleData moduleData)
        {
            // Creates the experiment and module slots on demand; an existing entry is replaced by
            // moduleData, null included.
            if (!this.modulesData.ContainsKey(experimentId))
            {
                this.modulesData.Add(experimentId, new Dictionary<string, ModuleData>());
            }
            if(!this.modulesData[experimentId].ContainsKey(moduleId))
            {
                this.modulesData[experimentId].Add(moduleId, null);
            }
            this.modulesData[experimentId][moduleId] = moduleData;
        }

        /// <summary>
        /// Writes the general module data.
        /// </summary>
        /// <param name="experimentId">The experiment id.</param>
        /// <param name="moduleId">The module id.</param>
        /// <param name="generalModuleData">The general module data.</param>
        public void WriteGeneralModuleData(string experimentId, string moduleId, XmlElement[] generalModuleData)
        {
            if (!this.modulesData.ContainsKey(experimentId))
            {
                this.modulesData.Add(experimentId, new Dictionary<string, ModuleData>());
            }
            if (!this.modulesData[experimentId].ContainsKey(moduleId))
            {
                this.modulesData[experimentId].Add(moduleId, null);
            }
            // The slot can exist with a null value after WriteModuleData, so a ModuleData is
            // created here before GeneralData is set.
            if (this.modulesData[experimentId][moduleId] == null)
            {
                this.modulesData[experimentId][moduleId] = new ModuleData();
            }
            // Only GeneralData is replaced; CalculatedData already on the module stays as it was.
            this.modulesData[experimentId][moduleId].GeneralData = generalModuleData;
        }

        /// <summary>
        /// Writes the calculated module data.
        /// </summary>
        /// <param name="experimentId">The experiment id.</param>
        /// <param name="moduleId">The module id.</param>
        /// <param name="calculatedModuleData">The calculated module data.</param>
        public void WriteCalculatedModuleData(string experimentId, string moduleId, XmlElement[] calculatedModuleData)
        {
            if (!this.modulesData.ContainsKey(experimentId))
            {
                this.modulesData.Add(experimentId, new Dictionary<string, ModuleData>());
            }
            if (!this.modulesData[experimentId].ContainsKey(moduleId))
            {
                this.modulesData[experimentId].Add(moduleId, null);
            }
            // Same on-demand creation as for general data, so general and calculated data can be
            // written in either order.
            if (this.modulesData[experimentId][moduleId] == null)
            {
                this.modulesData[experimentId][moduleId] = new ModuleData();
            }
            this.modulesData[experimentId][moduleId].CalculatedData = calculatedModuleData;
        }

        public bool ContainsGeneralModuleData()
        {
            // Throws NullReferenceException if any module slot still holds null from
            // WriteModuleData.
            return this.modulesData.Any(e => e.Value.Any(i => i.Value.GeneralData != null));
        }

        public bool ContainsCalculatedModuleData()
        {
            // Same null rule as ContainsGeneralModuleData.
            return this.modulesData.Any(e => e.Value.Any(i => i.Value.CalculatedData != null));
        }

        public void UpdateExperimentId(string oldId, string newId)
        {
            // An unknown oldId is ignored. If newId already exists, Add throws after oldId has
            // already been removed.
            if(this.modulesData.ContainsKey(oldId))
            {
                Dictionary<string, ModuleData> toBeCopied = this.modulesData[oldId];
                this.modulesData.Remove(oldId);
                this.modulesData.Add(newId, toBeCopied);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose(true) runs before SuppressFinalize so cleanup happens before the finalizer
            // is switched off.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless; only SourceStream is closed, the study and
            // module data are left as they are.
            if (!disposed)
            {
                if (this.SourceStream != null)
                {
                    this.SourceStream.Close();
                }
                disposed = true;
            }
        }
    }
}
