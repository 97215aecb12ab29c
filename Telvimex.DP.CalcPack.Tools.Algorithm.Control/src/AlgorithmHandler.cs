/*
 * Loads algorithm plug-ins on demand and caches an AlgorithmTemplate for each one, keyed by the
 * algorithm instance. LoadAlgorithm first looks in the cache by assembly full name and algorithm
 * name. On a miss it loads candidates from the GAC, from an exact name/version path, or by a
 * recursive directory search. It hooks each candidate's progress event to the background worker
 * and caches templates for candidates not already present. It then requires exactly one cached
 * match. Listed loader errors become DllLoadingException, and a failed final lookup becomes
 * ProcessModuleNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvimex.DP.CalcPack.Common.Algorithm.Interface21;
using Telvimex.DP.CalcPack.Common.Exception;
using Telvimex.DP.CalcPack.Tools.Data;

using System.ComponentModel;
using System.IO;
using System.Reflection;
using log4net;
using Telvimex.DP.CalcPack.AdfConfiguration.Parser;
using Telvimex.DP.CalcPack.Common.IO;
using Telvimex.DP.CalcPack.Common.OS;
using Telvimex.DP.CalcPack.Tools.Algorithm.Control.Exceptions;

namespace Telvimex.DP.CalcPack.Tools.Algorithm.Control
{
    public class AlgorithmHandler : LibraryHandler, IAlgorithmHandler
    {
        /// <summary>
        /// Cache of loaded algorithms. Lookups scan the values by AssemblyFullName and Name, so the
        /// key serves only to return the algorithm instance together with its template.
        /// </summary>
        private IDictionary<IAlgorithm, AlgorithmTemplate> ProxyDataAlgorithms { get; set; }

        private AlgorithmLoader AlgorithmLoader { get; set; }

        private readonly BackgroundWorker currentBackgroundWorker;


        /// <summary>
        /// Using for unit test only
        /// </summary>
        public AlgorithmHandler()
            : base(String.Empty, false)
        {
        }


        /// <summary>
        /// Only this constructor creates the loader and the cache. The parameterless one leaves
        /// both null, so LoadAlgorithm and the base GetAlgorithm need an instance built here.
        /// </summary>
        public AlgorithmHandler(string algorithmDllDirectory, bool useGac, BackgroundWorker worker)
            : base(algorithmDllDirectory, useGac)
        {
            AlgorithmLoader = new AlgorithmLoader();
            currentBackgroundWorker = worker;

            ProxyDataAlgorithms = new Dictionary<IAlgorithm, AlgorithmTemplate>();
        }

        /// <summary>
        /// Subscribed to every loaded algorithm's ProgressChanged event and forwards the percentage
        /// to the worker. It does nothing when no worker was given. BackgroundWorker.ReportProgress
        /// throws if the worker's WorkerReportsProgress is false.
        /// </summary>
        internal void AlgorithmProgressChanged(int percentage)
        {
            if (currentBackgroundWorker != null)
            {
                currentBackgroundWorker.ReportProgress(percentage);
            }
        }



        /// <summary>
        /// Maps the algorithm's declared parameters into template lists. Names are indexed in
        /// SortedDictionary instances, so a duplicate name throws ArgumentException. A name
        /// referenced in the group or global lists but not declared throws KeyNotFoundException.
        /// </summary>
        private static AlgorithmTemplate CreateAlgorithmTemplateFromProxy(IAlgorithm algorithm, string assemblyFullName)
        {
            var result = new AlgorithmTemplate(algorithm.Name, algorithm.Version, algorithm.Description, algorithm.ReferencedAssemblies, algorithm.Category);
            var sysParameterTemplates = new SortedDictionary<string, ParameterTemplate>();
            foreach (IParameter sysParam in algorithm.SystemInputParameters)
            {
                var pun = new ParameterTemplate(sysParam.Name, sysParam.Type);
                sysParameterTemplates.Add(pun.Name, pun);
                result.RequiredSequenceInputParameters.Add(pun);
            }

            var userParameterTemplates = new SortedDictionary<string, ParameterTemplate>();
            foreach (var uip in algorithm.UserInputParameters)
            {
                ParameterTemplate uipnt = new ParameterTemplate(uip.Name, uip.Type);
                Parameter up = null;
                if (uip.Value != null)
                {
                    up = new Parameter(uipnt, uip.Value);
                }

                userParameterTemplates.Add(uipnt.Name, uipnt);
                result.RequiredUserInputParameters.Add(uipnt);
                // The default map gets an entry for every user parameter; the value is null when
                // the algorithm supplies no value.
                result.DefaultUserInputParameters.Add(uipnt.Name, up);
            }

            var opParmaterTemplates = new SortedDictionary<string, ParameterTemplate>();
            foreach (var op in algorithm.OutputParameters)
            {
                opParmaterTemplates.Add(op.Name, new ParameterTemplate(op.Name, op.Type));
            }

            // Outputs named in GlobalOutputParameters become set outputs and the rest become curve
            // outputs. For example, outputs A, B, C with global [B] give set {B} and curve {A, C},
            // in sorted key order.
            var availableOriginalOutputParameters = new List<string>(opParmaterTemplates.Keys);
            foreach (var s in algorithm.GlobalOutputParameters)
            {
                result.ProvidedOutputSetParameters.Add(opParmaterTemplates[s]);
                availableOriginalOutputParameters.Remove(s);
            }
            foreach (var s in availableOriginalOutputParameters)
            {
                result.ProvidedOutputCurveParameters.Add(opParmaterTemplates[s]);
            }

            // Each system parameter name is paired with the user parameters listed for it,
            // building the group map.
            foreach (var pair in algorithm.SystemToUserParameters)
            {
                var gkey = sysParameterTemplates[pair.Key];
                var gval = new List<ParameterTemplate>(pair.Value.Length);
                foreach (var value in pair.Value)
                {
                    gval.Add(userParameterTemplates[value]);
                }
                result.GroupUserParameters.Add(gkey, gval);
            }
            foreach (var s in algorithm.GlobalUserParameters)
            {
                result.InputSetUserParameters.Add(userParameterTemplates[s]);
            }

            result.AssemblyFullName = assemblyFullName;

            return result;
        }

        /// <summary>
        /// Depth-first search: subdirectories are searched before the files of the current
        /// directory. The suffix test is case-insensitive, so assemblyName "Calc" also matches
        /// "MyCalc.dll".
        /// </summary>
        private IEnumerable<KeyValuePair<IAlgorithm, string>> LoadAlgorithmsRecursive(String info, string assemblyName)
        {
            var foundAlgorithms = new List<KeyValuePair<IAlgorithm, String>>();

            foreach (var subDir in Directory.GetDirectories(info))
            {
                foundAlgorithms.AddRange(LoadAlgorithmsRecursive(subDir, assemblyName));
            }

            foreach (var file in Directory.GetFiles(info))
            {
                if (file.EndsWith(assemblyName + ".dll", StringComparison.OrdinalIgnoreCase))
                {
                    foundAlgorithms.AddRange(AlgorithmLoader.LoadFromFileSystem(file));
                }
            }

            return foundAlgorithms;
        }



        public AlgorithmTemplate LoadAlgorithm(LibraryDefinition libraryDefinition)
        {
            string adapterName = libraryDefinition.AdapterFullName;
            string algoName = libraryDefinition.Name;
            string algoVersion = libraryDefinition.AdapterVersion;
            string assemblyName = libraryDefinition.AssemblyName;

            // The cache key pairs AdapterFullName with the algorithm's AssemblyFullName, so a
            // cached algorithm skips all file or GAC access.
            if (!this.GetAlgorithms(adapterName, algoName).Any())
            {
                // Only the five caught exception types are rewrapped as DllLoadingException; any
                // other exception propagates unchanged.
                try
                {
                    IEnumerable<KeyValuePair<IAlgorithm, string>> alis;
                    if (UseGac)
                    {
                        // The GAC path is not filtered by assembly name here; the final lookup
                        // picks the matching entry.
                        alis = AlgorithmLoader.LoadFromGac();
                    }
                    else
                    {
                        // Example: directory "lib", name "Smooth", version "2.1" and assembly
                        // "Smooth.Adapter" give lib/Smooth/2.1/Smooth.Adapter.dll. If that file is
                        // absent, the whole directory tree is searched instead.
                        string expectedAlgoDll = Path.Combine(Path.Combine(Path.Combine(LibraryDirectory, algoName), algoVersion), assemblyName) + ".dll";
                        if (File.Exists(expectedAlgoDll))
                        {
                            alis = AlgorithmLoader.LoadFromFileSystem(expectedAlgoDll);
                        }
                        else
                        {
                            alis = this.LoadAlgorithmsRecursive(LibraryDirectory, assemblyName);
                        }
                    }
                    foreach (KeyValuePair<IAlgorithm, string> pair in alis)
                    {
                        // The subscription is made before the duplicate check, so a skipped
                        // instance still reports progress through this handler.
                        pair.Key.ProgressChanged += AlgorithmProgressChanged;
                        // Skipping an assembly/name pair that is already cached keeps a second
                        // load from adding a second entry that GetAlgorithm would reject as
                        // ambiguous.
                        if (this.GetAlgorithms(pair.Value, pair.Key.Name).Any())
                        {
                            continue;
                        }
                        this.ProxyDataAlgorithms.Add(pair.Key, CreateAlgorithmTemplateFromProxy(pair.Key, pair.Value));
                    }


                    // Any load problems the loader recorded are logged as a warning rather than
                    // thrown.
                    if (AlgorithmLoader.AssembliesLoadState.Length != 0)
                    {
                        Log.Warn(AlgorithmLoader.AssembliesLoadState.ToString());
                    }
                }
                catch (ArgumentNullException e)
                {
                    throw new DllLoadingException(adapterName + " is a null reference", e);
                }
                catch (FileNotFoundException e)
                {
                    throw new DllLoadingException("Adapter '" + adapterName + "' was not found.", e);
                }
                catch (MissingMethodException e)
                {
                    throw new DllLoadingException("No parameterless public constructor was found.", e);
                }
                catch (MethodAccessException e)
                {
                    throw new DllLoadingException(
                        "The caller does not have sufficient permission to call this constructor.", e);
                }
                catch (FileLoadException e)
                {
                    throw new DllLoadingException(
                        "An assembly or module was loaded twice with two different evidences.", e);
                }
            }

            try
            {
                // This runs whether or not loading happened. Any failure, including GetAlgorithm's
                // zero-or-many error, becomes ProcessModuleNotFoundException. The message quotes
                // AlgorithmExpectedVersion, while the directory path uses AdapterVersion.
                return this.GetAlgorithm(adapterName, algoName).Value;
            }
            catch
            {
                var exception = "AlgorithmHandler.LoadAlgorithm(LibraryDefinition libraryDefinition) failed! AlgorithmAdapter "
                                        + "\'" + adapterName + "\' with the algorithm version \'" + libraryDefinition.AlgorithmExpectedVersion + "\' not found in Filesystem or GAC! " + this.LibraryDirectory;

                throw new ProcessModuleNotFoundException(assemblyName, exception);
            }

        }

       

	    /// <summary>
	    /// Requires exactly one match. With zero matches the message says no proxy was found; with
	    /// several it lists their assembly names. The message is logged as a warning and then
	    /// thrown as InvalidOperationException.
	    /// </summary>
	    public virtual KeyValuePair<IAlgorithm, AlgorithmTemplate> GetAlgorithm(string assemblyFullName, string algoName)
        {
            var algos = this.GetAlgorithms(assemblyFullName, algoName);
            if (algos.Count() != 1)
            {
	            var exception = "Could not find proxy for algorithm \"" + assemblyFullName + "\"";

                if (algos.Count() > 1)
                {
                    exception =
                        "Found more than one proxy for algorithm '" + assemblyFullName + "' :" +
                        string.Join(".  " + Environment.NewLine, algos.Select(a => a.Value.AssemblyFullName));
                }
				Log.Warn(exception);
                throw new InvalidOperationException(exception);
            }

            return algos.Single();
        }

		private IEnumerable<KeyValuePair<IAlgorithm, AlgorithmTemplate>> GetAlgorithms(string assemblyFullName, string algoName)
		{
			// Exact, case-sensitive string comparison over the whole cache. The query is lazy, so
			// each Count() in GetAlgorithm scans the cache again.
			return this.ProxyDataAlgorithms.Where(a => a.Value.AssemblyFullName == assemblyFullName && a.Value.Name == algoName);
		}		



		private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
	}

    
}
