/*
 * Display-info source that needs no resources: the name is the lookup code's own Code and the
 * description is always empty, whatever key or culture is given.
 */
using System.Globalization;
namespace Telvimex.LabCore.Localization
{
	/// <summary>
	/// A <see cref="IDisplayInfoRepository"/> implementation intented for design time
	/// </summary>
    public class ReturningDisplayInfoRepository : IDisplayInfoRepository
    {
        public string GetDisplayName(LookupCode lookupCode, InfoKey infoKey, CultureInfo cultureInfo)
        {
            // A null lookup code yields an empty string rather than an exception.
            var returnValue = string.Empty;
            if (lookupCode != null)
            {
                returnValue = lookupCode.Code;
            }

            return returnValue;
        }

        public string GetDescription(LookupCode lookupCode, InfoKey infoKey, CultureInfo cultureInfo)
        {
            return string.Empty;
        }
    }
}
