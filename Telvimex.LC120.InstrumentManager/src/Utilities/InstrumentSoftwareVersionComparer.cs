namespace Telvimex.LC120.InstrumentManager.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Comparer for instrument software versions in format major.minor[.build[.revision]].
    /// </summary>
    public class InstrumentSoftwareVersionComparer : IComparer<string>
    {
        /// <summary>
        /// Field containing log class.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(InstrumentSoftwareVersionComparer));

        /// <summary>
        /// Compared versions.
        /// </summary>
        /// <param name="versionX">First version to compare.</param>
        /// <param name="versionY">Second version to compare.</param>
        /// <returns>
        /// 0 if <paramref name="versionX"/> == <paramref name="versionY"/>, -1 if
        /// <paramref name="versionX"/> is lower as <paramref name="versionY"/> and
        /// 1 if <paramref name="versionX"/> is greater as <paramref name="versionY"/>.
        /// </returns>
        public int Compare(string versionX, string versionY)
        {
            // Unlike CompareToLastVersionSupporting10Files, this throws on null or malformed input
            // instead of falling back to a default, so sorting unchecked instrument strings can
            // throw.
            var first = new Version(versionX);

            return first.CompareTo(new Version(versionY));
        }

        /// <summary>
        /// Compare the version to the minimal supported version for instrument actions transfering experiment files.
        /// </summary>
        /// <param name="currentInstrumentVersion">Current version to compare.</param>
        /// <returns>
        /// 0 if the versions are equal or the instrument version can not be read.
        /// Less than 0 if the instrument version is lower as last supporting 1.0 files version.
        /// Greater than 0 if the instrument version is higher as last supporting 1.0 files version.
        /// </returns>
        public int CompareToLastVersionSupporting10Files(string currentInstrumentVersion)
        {
            // Stays 0 when parsing fails, so an unreadable version is reported the same as a
            // version of exactly 1.0.0.0.
            int result = 0;
            Version v = null;

            try
            {
                v = new Version(currentInstrumentVersion);
            }
            catch (System.ArgumentNullException e)
            {
                log.Error(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Instrument software version can not be null. Expected major.minor[.build[.revision]]. Default instrument software version used : '{0}'",
                        "1.0.0.0"),
                    e);
            }
            catch (System.ArgumentOutOfRangeException e)
            {
                log.Error(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "A major, minor, build, or revision component of the instrument software version : '{0}' is less than zero. Expected major.minor[.build[.revision]]. Default instrument software version used : '{1}'",
                        currentInstrumentVersion,
                        "1.0.0.0"),
                    e);
            }
            catch (System.ArgumentException e)
            {
                // Must stay after the ArgumentNullException and ArgumentOutOfRangeException
                // catches because both derive from ArgumentException. It handles a component count
                // other than two to four, for example "1".
                log.Error(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Instrument software version '{0}' has invalid format. Expected major.minor[.build[.revision]]. Default instrument software version used : '{1}'",
                        currentInstrumentVersion,
                        "1.0.0.0"),
                    e);
            }
            catch (System.FormatException e)
            {
                // Raised when a component is not numeric, for example "1.a".
                log.Error(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Instrument software version '{0}' has invalid format. Expected major.minor[.build[.revision]]. Default instrument software version used : '{1}'",
                        currentInstrumentVersion,
                        "1.0.0.0"),
                    e);
            }
            catch (System.OverflowException e)
            {
                // Raised when a component exceeds int.MaxValue.
                log.Error(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "At least one component of version represents a number greater than int.MaxValue. Expected major.minor[.build[.revision]]. Default instrument software version used : '{0}'",
                        "1.0.0.0"),
                    e);
            }

            if (v != null)
            {
                result = v.CompareTo(new Version("1.0.0.0"));
            }

            return(result);
        }
    }
}
