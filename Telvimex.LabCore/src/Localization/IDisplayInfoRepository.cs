namespace Telvimex.LabCore.Localization {
    using System.Globalization;

    /// <summary>
    ///     The IDisplayInfoRepository repository.
    /// </summary>
    public interface IDisplayInfoRepository {
        /// <summary>
        /// The GetDisplayName method.
        /// </summary>
        /// <param name="lookupCode">The lookup code</param>
        /// <param name="infoKey">The info key.</param>
        /// <param name="cultureInfo">The culture of the text</param>
        /// <returns>Returns the display name</returns>
        string GetDisplayName(LookupCode lookupCode, InfoKey infoKey, CultureInfo cultureInfo);


        /// <summary>
        /// Takes the same lookup code, info key and culture as GetDisplayName, but returns the
        /// longer description text instead of the short name.
        /// </summary>
        string GetDescription(LookupCode lookupCode, InfoKey infoKey, CultureInfo cultureInfo);
    }
}
