/*
 * Reads library and version information from ADF XML and starts the parsing of whole documents.
 * LibraryDefinition describes one algorithm or reporter assembly entry, and GetAssemblyToLoad
 * builds these from a list element's children. Parse hands each document to
 * ConditionalSequenceBuilder.Build and wraps any failure in ParsingException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Telvimex.DP.CalcPack.AdfConfiguration.Conditions;
using Telvimex.DP.CalcPack.AdfConfiguration.Exception;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.Common.Exception;
using Telvimex.DP.CalcPack.Common.Extension;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Parser
{
    public struct LibraryDefinition
    {
        public string AlgorithmExpectedVersion { get; set; }
        public string AdapterFullName { get; set; }
        public string AdapterVersion { get; set; }
        public string AssemblyName { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }

        public override int GetHashCode()
        {
            // The hash comes from joining all six properties in a fixed order, so definitions with
            // equal values hash equally.
            return (Name + Id + AssemblyName + AdapterVersion + AdapterFullName + AlgorithmExpectedVersion).GetHashCode();
        }
    }

    public abstract class AdfDefinitionParser
    {
        public static string GetAssemblyName(string assemblyFullName)
        {
            if (string.IsNullOrEmpty(assemblyFullName))
                return null;
            return assemblyFullName.Substring(0, assemblyFullName.IndexOf(char.Parse(",")));
        }

        public static IEnumerable<LibraryDefinition> GetAssemblyToLoad(XContainer document, string libListName, string libName)
        {
            var algos = new List<LibraryDefinition>();
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            document.Descendants(libListName).Descendants(libName).ForEach(r =>
                {
                    var split = r.Attribute("fullAssemblyName").Value.Split(',');
                    var adapterInfo = split.Single(val => val.Contains("Version="));
                    var id = adapterInfo.Trim(' ').Replace("Version=", string.Empty);
                    algos.Add(new LibraryDefinition
                        {
                        Id = r.Attribute("id").Value.ParseToInt32(),
                        Name = r.Attribute("name").Value,
                        AssemblyName = GetAssemblyName(r.Attribute("fullAssemblyName").Value),
                        AlgorithmExpectedVersion = r.Attribute("versionInfo").Value,
                        AdapterFullName = r.Attribute("fullAssemblyName").Value,
                        AdapterVersion = id
                                      });
                });
            return algos;
        }

        /// <summary>
        /// Any failure to find the session element or parse its version attribute is rethrown as
        /// AlgorithmDefinitionFileException.
        /// </summary>
        public static double GetSessionVersion(IXPathNavigable adfDefinition)
        {
            try
            {
                var session = adfDefinition.GetXDocument().Element("session");
                return session.Attribute("version").Value.ParseToDouble();
            }
            catch (System.Exception ex)
            {
                throw new AlgorithmDefinitionFileException("ADF File is not well formatted. Could not read version info in session element.", ex);
            }
        }

        /// <summary>
        /// Builds one sequence per document, in order. The first failing document stops the loop,
        /// and its exception, including the builder's ArgumentException or
        /// AlgorithmDefinitionFileException, is wrapped in ParsingException.
        /// </summary>
        public static IEnumerable<IConditionalSequence> Parse(IEnumerable<IXPathNavigable> adfDefinitions, bool createRunInfo)
        {
            try
            {
                var conf = new List<IConditionalSequence>();

                adfDefinitions.ForEach(adfDefinition =>conf.Add(ConditionalSequenceBuilder.Build(adfDefinition.GetXDocument(), createRunInfo)));

                return conf;
            }
            catch (System.Exception ex)
            {
                throw new ParsingException("Could not parse file.", ex);
            }
        }

        public static IEnumerable<LibraryDefinition> GetReporterAssemblyToLoad(XContainer adfDefinition)
        {
            return GetAssemblyToLoad(adfDefinition, "reporterLibraries", "reporter");
        }

        public static IEnumerable<LibraryDefinition> GetAlgorithmAssemblyToLoad(XContainer adfDefinition)
        {
            return GetAssemblyToLoad(adfDefinition, "algorithmsLibraries", "algorithm");
        }

        


    }
}
