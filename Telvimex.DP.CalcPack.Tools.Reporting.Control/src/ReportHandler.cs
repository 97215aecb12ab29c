/*
 * Finds reporter plug-ins either through the loader's GAC path or under a library directory, and
 * keeps every one found in a cache list that grows across calls. A lookup first queries the cache
 * by assembly full name and reporter name, and loads only when nothing matches. It then appends
 * the new entries and queries the cache again. File loading tries one exact path built from
 * reporter name, version and assembly name, and falls back to a recursive directory search.
 * Several known loader exception types are rethrown as DllLoadingException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Telvimex.DP.CalcPack.Common.Exception;
using Telvimex.DP.CalcPack.Common.IO;
using Telvimex.DP.CalcPack.Common.Reflection;
using Telvimex.DP.CalcPack.Tools.Reporting.Interfaces;
using System.Reflection;

namespace Telvimex.DP.CalcPack.Tools.Reporting.Control
{
    /// <summary>
    /// Handles methods for loading reporter dll's
    /// </summary>
    public class ReportHandler : LibraryHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors

        public ReportHandler(string reporterDllDirectory, bool useGac)
            : base(reporterDllDirectory, useGac)
        {
            // This is always a List, because LoadReporterFromAssemblyFullName casts the property
            // back to List to append; assigning another collection type would break that cast.
            AvailableReports = new List<ReportingAssembly>();
            ReportLoader = new ReportLoader();
        }

        #endregion

        #region Properties

        private ReportLoader ReportLoader { get; set; }
        public IEnumerable<ReportingAssembly> AvailableReports { get; private set; }
        #endregion

        #region Methods
        private IEnumerable<ReportingAssembly> GetReporterFromAssemblyFullName(string assemblyFullName, string reporterName)
        {
            // Both keys are compared case-insensitively through their upper-invariant forms. The
            // query is deferred, so it reads the cache each time it is enumerated and reflects
            // entries added after it was built.
            return AvailableReports.Where(r => r.AssemblyFullName.ToUpperInvariant().Equals(assemblyFullName.ToUpperInvariant()) && r.Name.ToUpperInvariant().Equals(reporterName.ToUpperInvariant()));
        }

        /// <summary>
        /// Iterates through the directory and loads all the dll containing the assembly name specified
        /// </summary>
        /// <param name="info">File Path</param>
        /// <param name="assemblyName">Assembly name to be loaded</param>
        /// <returns>IEnumerable<KeyValuePair<IReporter, string>></returns>
        private IEnumerable<KeyValuePair<IReporter, string>> LoadReportersRecursive(string info, string assemblyName)
        {
            var Assemblies = new List<KeyValuePair<IReporter, string>>();

            // Subdirectories are searched before the current folder's files, so results from
            // deeper folders come first.
            var directories = Directory.GetDirectories(info);
            foreach (string d in directories)
            {
                Assemblies.AddRange(LoadReportersRecursive(d, assemblyName));
            }

            var files = Directory.GetFiles(info);
            foreach (string f in files)
            {
                // This is a suffix match: with assemblyName "Rep", both Rep.dll and MyRep.dll
                // load, and an empty assemblyName loads every .dll file.
                if (f.EndsWith(assemblyName + ".dll", StringComparison.OrdinalIgnoreCase))
                    Assemblies.AddRange(ReportLoader.LoadFromFileSystem(f));
            }

            return Assemblies;
        }

        /// <summary>
        /// Load All Report Assemblies
        /// </summary>
        /// <returns>Collection of ReportAssemblies</returns>
        public IEnumerable<ReportingAssembly> LoadAllReporterFromPath()
        {
            // All-null arguments turn into empty strings, which skips the cache hit and loads
            // everything; the full cached list is then returned.
            LoadReporterFromAssemblyFullName(null, null, null, null);
            return AvailableReports;
        }

        /// <summary>
        ///  loads Assembly from specified name or from the library directory
        ///  and the expected file paths.
        /// </summary>
        /// <param name="assemblyFullName">assemblyFullName</param>
        /// <param name="reporterName">reporterName</param>
        /// <param name="assemblyExpectedVersion">assemblyExpectedVersion</param>
        /// <param name="assemblyName">assemblyName</param>
        /// <returns></returns>
        public IEnumerable<ReportingAssembly> LoadReporterFromAssemblyFullName(string assemblyFullName,
                                                                               string reporterName,
                                                                               string assemblyExpectedVersion,
                                                                               string assemblyName)
        {
            // Nulls become empty strings so the comparisons and Path.Combine calls below never
            // receive null.
            reporterName = reporterName ?? string.Empty;
            assemblyExpectedVersion = assemblyExpectedVersion ?? string.Empty;
            assemblyName = assemblyName ?? string.Empty;
            assemblyFullName = assemblyFullName ?? string.Empty;

            try
            {
                var foundReports = GetReporterFromAssemblyFullName(assemblyFullName, reporterName);

                // A cache hit returns without touching disk or the GAC.
                if (foundReports.Any()) return foundReports;

                IEnumerable<KeyValuePair<IReporter, string>> reportDll = new List<KeyValuePair<IReporter, string>>();

                // The GAC setting wins, and the library directory is then not consulted. With no
                // GAC and no directory, nothing is loaded and only the final cache query runs.
                if (UseGac)
                {
                    reportDll = ReportLoader.LoadFromGac();
                }
                else if (!string.IsNullOrEmpty(LibraryDirectory))
                {
                    // Example: directory lib, reporter Pdf, version 1.0 and assembly Rep give
                    // lib\Pdf\1.0\Rep.dll. Empty parts drop out of Path.Combine, so all-empty
                    // arguments give lib.dll; if that is absent, the recursive search runs with an
                    // empty name and loads every .dll under lib.
                    string info = Path.Combine(Path.Combine(Path.Combine(
                        LibraryDirectory, reporterName), assemblyExpectedVersion), assemblyName) + ".dll";

                    if (File.Exists(info))
                    {
                        reportDll = ReportLoader.LoadFromFileSystem(info);
                    }
                    else
                    {
                        //if expected file path does not exist load all dll assemblies from the report path
                        reportDll = LoadReportersRecursive(LibraryDirectory, assemblyName);
                    }
                }

                // Each load appends to the list, skipping reporters already cached with the same
                // assembly full name and name.
                foreach (var item in reportDll)
                {
                    // The duplicate check is exact and case-sensitive, unlike the case-insensitive
                    // lookup, so entries differing only in letter case are both kept.
                    if (AvailableReports.Any(r => string.Equals(r.AssemblyFullName, item.Value, StringComparison.Ordinal) &&
                                                  string.Equals(r.Name, item.Key.Name, StringComparison.Ordinal)))
                        continue;
                    ((List<ReportingAssembly>)AvailableReports).Add(new ReportingAssembly(item.Value, item.Key.Name,
                        AssemblyHelper.GetVersionFromAssembly(item.Value), item.Key));
                }

                // Any text gathered in the loader's load state is logged as a warning, and the
                // loaded reporters are still kept.
                if (ReportLoader.AssembliesLoadState.Length > 0) Log.Warn(ReportLoader.AssembliesLoadState.ToString());
            }
            catch (ArgumentNullException e)
            {
                // Only the listed exception types are wrapped in DllLoadingException, with the
                // original as the inner exception; any other exception propagates unchanged.
                throw new DllLoadingException(
                    assemblyFullName + " is a null reference. ", e);
            }
            catch (AppDomainUnloadedException e)
            {
                throw new DllLoadingException(
                    "Operations are attempted on an unloaded application domain.", e);
            }
            catch (System.IO.FileNotFoundException e)
            {
                throw new DllLoadingException(
                    assemblyFullName + " was not found.", e);
            }
            catch (MissingMethodException e)
            {
                throw new DllLoadingException("No parameterless public constructor was found.",
                                              e);
            }
            catch (MethodAccessException e)
            {
                throw new DllLoadingException(
                    "The caller does not have sufficient permission to call this constructor.",
                    e);
            }
            catch (FileLoadException e)
            {
                throw new DllLoadingException(
                    "An assembly or module was loaded twice with two different evidences.", e);
            }

            // Re-querying the cache returns the newly added matches; if the load found nothing
            // matching, the result is empty rather than null.
            return GetReporterFromAssemblyFullName(assemblyFullName, reporterName);
        }

        #endregion
    }
}
