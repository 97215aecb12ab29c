/*
 * Reads the "Analysis" module data of one experiment from a DomainModelContainer and exposes it in
 * two forms. The general and calculated XML parts of that module data are each deserialized into
 * schema types by a private helper. GetAnalysisData pairs each requested analysis id with the raw
 * general and calculated payloads of the matching instance. GetAnalysisInstances turns each
 * general instance into a DimAnalysis and reports instances with a bad id or an empty type into
 * the caller's error list. The only shared state is the static logger, so no call order is
 * required.
 */
namespace Telvimex.LC120.Analysis.Services
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using log4net;

    using Telvimex.LC120.Analysis.Interface.ModuleDataSchema;
    using AnalysisCalculatedData = Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisCalculatedData;
    using AnalysisGeneralData = Telvimex.LC120.Analysis.Interface.ModuleDataSchema.AnalysisGeneralData;
    using Telvimex.LC120.Analysis.Interface.Services;
    using Telvimex.LC120.Analysis.Properties;
    using Telvimex.LC120.Core;
    using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
    using Telvimex.LC120.Infrastructure.Interface.DomainModel;

    /// <summary>
    /// Concrete implementation of <see cref="IAnalysisInformationProvider"/>.
    /// </summary>
    public class AnalysisInformationProvider : IAnalysisInformationProvider
    {
        #region Fields

        /// <summary>
        /// Logging faculty.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(AnalysisInformationProvider));

        #endregion

        #region Public methods

        /// <summary>
        /// Extracts the analysis instance data.
        /// </summary>
        /// <param name="domainModelContainer">The domain model container.</param>
        /// <param name="experimentId">The experiment id.</param>
        /// <param name="analysisIds">The analysis ids.</param>
        /// <returns>The analysis extension data.</returns>
        public Dictionary<Guid, ModuleData> GetAnalysisData(DomainModelContainer domainModelContainer, string experimentId, IEnumerable<Guid> analysisIds)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }

            if (analysisIds == null)
            {
                throw new ArgumentNullException("analysisIds");
            }

            // A null error list means a deserialization failure is only logged, and that part
            // comes back as null.
            AnalysisGeneralData.analysisData generalData = this.GetGeneralAnalysisData(domainModelContainer, experimentId, null);

            // The calculated part is read on its own, so when it is missing or unreadable,
            // instances are still returned, just without CalculatedData.
            AnalysisCalculatedData.analysisCalulatedData calculatedData = this.GetCalculatedAnalysisData(domainModelContainer, experimentId, null);

            // The result stays null rather than empty when the general data or its instance list
            // is missing, so callers must handle null.
            Dictionary<Guid, ModuleData> result = null;

            if (generalData != null && generalData.analysisInstance != null)
            {
                result = new Dictionary<Guid, ModuleData>();
                // Requested ids with no matching instance, or whose instance has no instanceData,
                // are left out. For example, asking for three ids where one is unknown gives two
                // entries.
                foreach (Guid analysisId in analysisIds)
                {
                    // The match compares the stored id string with Guid.ToString(), which gives
                    // the lowercase hyphenated form, so an id stored in any other text form is not
                    // found. SingleOrDefault throws InvalidOperationException if two instances
                    // share the id.
                    AnalysisGeneralData.analysisInstanceType analysisInstance = generalData.analysisInstance.SingleOrDefault(a => a.id == analysisId.ToString());

                    if (analysisInstance != null && analysisInstance.instanceData != null)
                    {
                        ModuleData extensionData = new ModuleData();

                        extensionData.GeneralData = analysisInstance.instanceData.Any;
                        if (calculatedData != null && calculatedData.analysisInstance != null)
                        {
                            // The calculated instance is matched by the general instance's id
                            // text, so both parts must write the id identically. Duplicates here
                            // also throw.
                            AnalysisCalculatedData.analysisInstanceBaseType calculatedInstance = calculatedData.analysisInstance.SingleOrDefault(a => a.id == analysisInstance.id);
                            if (calculatedInstance != null && calculatedInstance.instanceData != null)
                            {
                                extensionData.CalculatedData = calculatedInstance.instanceData.Any;
                            }
                        }

                        // A Guid repeated in analysisIds matches again, and Add then throws
                        // ArgumentException for the duplicate key.
                        result.Add(analysisId, extensionData);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieves the analysis instances that are stored in the analysis module data from the domain model.
        /// </summary>
        /// <param name="domainModelContainer">
        /// The DomainModelContainer Object.
        /// </param>
        /// <param name="experimentId">
        /// The experiment Id.
        /// </param>
        /// <param name="errors">
        /// The errors.
        /// </param>
        /// <returns>
        /// The DimAnalysisList Object.
        /// </returns>
        public IEnumerable<DimAnalysis> GetAnalysisInstances(DomainModelContainer domainModelContainer, string experimentId, IList<string> errors)
        {
            if (domainModelContainer == null)
            {
                throw new ArgumentNullException("domainModelContainer");
            }

            if (errors == null)
            {
                throw new ArgumentNullException("errors");
            }

            // The caller's error list is passed here, so a deserialization failure is reported to
            // the caller before null is returned below.
            AnalysisGeneralData.analysisData generalData = this.GetGeneralAnalysisData(domainModelContainer, experimentId, errors);
            if (generalData == null)
            {
                return null;
            }

            // Null is returned when no instance list exists. An empty list is returned when
            // instances exist but all are skipped.
            if (generalData.analysisInstance != null)
            {
                List<DimAnalysis> result = new List<DimAnalysis>();
                // Instances without instanceData are skipped silently, with no error added.
                foreach (var analysisInstance in generalData.analysisInstance.Where(a => a.instanceData != null))
                {
                    Guid guid;
                    // Guid.TryParse accepts several textual Guid formats, unlike the exact string
                    // match in GetAnalysisData. The error message is given the instance name, its
                    // type and the failing field name "id".
                    if (!Guid.TryParse(analysisInstance.id, out guid))
                    {
                        log.ErrorFormat(
                            CultureInfo.CurrentCulture, "Analysis \"{0}\" does not contain valid id in extension data.", analysisInstance.name);
                        errors.Add(string.Format(CultureInfo.CurrentCulture, Resources.AnalysisIncompleteDataGeneralErrorMessageFormat, analysisInstance.name, analysisInstance.type, "id"));
                        continue;
                    }

                    // A type of only whitespace counts as missing, and the instance is skipped
                    // with a "type" error.
                    if (string.IsNullOrWhiteSpace(analysisInstance.type))
                    {
                        log.ErrorFormat(
                            CultureInfo.CurrentCulture, "Analysis \"{0}\" does not contain valid type in extension data.", analysisInstance.name);
                        errors.Add(string.Format(CultureInfo.CurrentCulture, Resources.AnalysisIncompleteDataGeneralErrorMessageFormat, analysisInstance.name, analysisInstance.type, "type"));
                        continue;
                    }

                    // Each date is kept only when its Specified flag is set, so an absent optional
                    // element becomes null rather than a default DateTime.
                    DimAnalysis analysis = new DimAnalysis
                                           {
                                               ID = guid,
                                               Name = analysisInstance.name,
                                               Type = analysisInstance.type,
                                               CreationDate = analysisInstance.dateCreatedSpecified ? analysisInstance.dateCreated : (DateTime?)null,
                                               LastEditDate = analysisInstance.dateModifiedSpecified ? analysisInstance.dateModified : (DateTime?)null
                                           };

                    result.Add(analysis);
                }

                return result;
            }

            return null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Decodes the module data for analysis module.
        /// </summary>
        /// <param name="domainModelContainer">The domain model container.</param>
        /// <param name="experimentId">The experiment id.</param>
        /// <param name="errors">Error and warning messages.</param>
        /// <returns>The analysis general data.</returns>
        private AnalysisGeneralData.analysisData GetGeneralAnalysisData(DomainModelContainer domainModelContainer, string experimentId, IList<string> errors)
        {
            AnalysisGeneralData.analysisData result = null;

            // A null module entry for the experiment leaves the result null with no error added.
            ModuleData extensionData = domainModelContainer.GetModuleData(experimentId, "Analysis");
            if (extensionData != null)
            {
                // Only InvalidOperationException is caught, so any other exception from
                // deserialization reaches the caller.
                try
                {
                    result = XmlHelpers.Deserialize<AnalysisGeneralData.analysisData>(extensionData.GeneralData, null);
                }
                catch (InvalidOperationException e)
                {
                    log.Error("Error while extracting analysis data.", e);

                    // Callers that pass null, such as GetAnalysisData, get no message; the failure
                    // is only logged.
                    if (errors != null)
                    {
                        errors.Add(Resources.AnalysisDeserializationGeneralErrorMessage);    
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Decodes the calculated module data for analysis module.
        /// </summary>
        /// <param name="domainModelContainer">The domain model container.</param>
        /// <param name="experimentId">The experiment id.</param>
        /// <param name="errors">Error and warning messages.</param>
        /// <returns>The analysis calculated data.</returns>
        private AnalysisCalculatedData.analysisCalulatedData GetCalculatedAnalysisData(DomainModelContainer domainModelContainer, string experimentId, IList<string> errors)
        {
            AnalysisCalculatedData.analysisCalulatedData result = null;

            // The module data is fetched again here instead of being shared with the general
            // helper, so each helper stands alone.
            ModuleData extensionData = domainModelContainer.GetModuleData(experimentId, "Analysis");
            if (extensionData != null)
            {
                try
                {
                    // This deserializes the CalculatedData part and otherwise mirrors the general
                    // helper, including the same error message on failure.
                    result = XmlHelpers.Deserialize<AnalysisCalculatedData.analysisCalulatedData>(extensionData.CalculatedData, null);
                }
                catch (InvalidOperationException e)
                {
                    log.Error("Error while extracting analysis data.", e);

                    if (errors != null)
                    {
                        errors.Add(Resources.AnalysisDeserializationGeneralErrorMessage);
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
