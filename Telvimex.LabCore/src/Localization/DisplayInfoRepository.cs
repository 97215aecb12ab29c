/*
 * Looks up localized display names and descriptions in a ResourceManager whose resource type comes
 * from the UI localization configuration section. Both lookups reject any null or empty part of
 * the key. They then build a resource name from the info key's type code and the lookup code, and
 * return the string for the requested culture.
 */
using System;
using System.Globalization;
using System.Resources;
using Telvimex.LabCore.Configuration;
namespace Telvimex.LabCore.Localization
{
	/// <summary>
	/// Provides information about DisplayInfo
	/// </summary>
    public class DisplayInfoRepository : IDisplayInfoRepository
    {
        /// <summary>
        /// Created once from the configured type and reused for every lookup.
        /// </summary>
        private readonly ResourceManager resourceManager;

        public DisplayInfoRepository(UILocalizationSection section)
        {
            Guard.ArgumentIsNotNull(section, "section");

            this.resourceManager = new ResourceManager(section.Resource.ConfiguredType);
        }

        public string GetDisplayName(LookupCode lookupCode, InfoKey infoKey, CultureInfo cultureInfo)
        {
            Guard.ArgumentIsNotNull(lookupCode, "lookupCode");
            Guard.ArgumentIsNotNullOrEmpty(lookupCode.Code, "lookupCode.Code");
            Guard.ArgumentIsNotNull(infoKey, "infoKey");
            Guard.ArgumentIsNotNull(infoKey.TypeCode, "infoKey.TypeCode");
            Guard.ArgumentIsNotNullOrEmpty(infoKey.TypeCode.Code, "infoKey.TypeCode.Code");
            Guard.ArgumentIsNotNull(cultureInfo, "cultureInfo");

            // e.g. type code "Color" and lookup code "Red" give "Color_Red"; the info key's
            // Context and Version play no part.
            var key = infoKey.TypeCode.Code + "_" + lookupCode.Code;

            return this.resourceManager.GetString(key, cultureInfo);
        }

        public string GetDescription(LookupCode lookupCode, InfoKey infoKey, CultureInfo cultureInfo)
        {
            Guard.ArgumentIsNotNull(lookupCode, "lookupCode");
            Guard.ArgumentIsNotNullOrEmpty(lookupCode.Code, "lookupCode.Code");
            Guard.ArgumentIsNotNull(infoKey, "infoKey");
            Guard.ArgumentIsNotNull(infoKey.TypeCode, "infoKey.TypeCode");
            Guard.ArgumentIsNotNullOrEmpty(infoKey.TypeCode.Code, "infoKey.TypeCode.Code");
            Guard.ArgumentIsNotNull(cultureInfo, "cultureInfo");

            var typeCode = infoKey.TypeCode.Code;

            // The same key plus "_description", e.g. "Color_Red_description";
            // ResourceManager.GetString returns null when no resource has that name.
            var key = typeCode + "_" + lookupCode.Code + "_description";

            return this.resourceManager.GetString(key, cultureInfo);
        }
    }
}
