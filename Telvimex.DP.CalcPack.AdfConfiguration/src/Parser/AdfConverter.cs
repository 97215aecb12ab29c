/*
 * Rebuilds a 1.x ADF as a new version 2 document. ConvertAdfv1ToAdfv2 resolves the session's test
 * id and finds its sequence and algorithm libraries, then emits one level and one global parameter
 * entry per sequence step, in document order. Condition builds each condition of the single
 * condition group from the same step list, and LevelName labels the levels using the library names
 * and the caller's algorithm templates. Reporters already in the file and those passed in are
 * merged into one list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Telvimex.DP.CalcPack.AdfConfiguration.Exception;
using Telvimex.DP.CalcPack.AdfConfiguration.Keywords;
using Telvimex.DP.CalcPack.Tools.Data;

namespace Telvimex.DP.CalcPack.AdfConfiguration.Parser
{
    /// <summary>
    /// Converts an ADF of schema version 1.x into the version 2 layout that the parser reads.
    /// A 1.x file lists its algorithms under "algorithmsLibrairies", its parameter templates, and
    /// one "sequence" (under "sequences") whose "algorithm" elements run in document order with
    /// their "parameters". Each "curveGroup" (under "curveGroups", attributes id and
    /// parameterType, text of its "parameterValue") becomes a condition that sends the curves
    /// with that parameter value through the sequence; without curve groups the session's own
    /// parameterType/parameterValue pair is the one condition.
    /// </summary>
    public static class AdfConverter
    {
        private const string ConvertedVersion = "2.0";

        /// <summary>
        /// reporters, algorithms and testName may be null. testName is only used when the session
        /// has no parameter value attribute.
        /// </summary>
        public static XDocument ConvertAdfv1ToAdfv2(XDocument adfV1, IEnumerable<LibraryDefinition> reporters, string testName, IEnumerable<AlgorithmTemplate> algorithms)
        {
            if (adfV1 == null || adfV1.Root == null)
            {
                throw new ArgumentNullException("adfV1");
            }

            try
            {
                var session = adfV1.Root;
                // The lookup for each value goes attribute first, then testName, then the fixed
                // default. For example, with no attribute and testName "X", the value is "X".
                var parameterType = (string)session.Attribute(Constant.XmlSessionTestIdParameterType) ?? Common.Keywords.Constant.TestName;
                var parameterValue = (string)session.Attribute(Constant.XmlSessionTestIdParameterValue)
                                     ?? testName ?? Common.Keywords.Constant.AdfV1DefaultTestName;

                var sequences = session.Element(Constant.XmlNodeSequences);
                // A "sequences" wrapper takes precedence over a sequence placed directly under the
                // session, and only its first sequence is read. A wrapper without a sequence
                // therefore ends in the exception below.
                var sequence = sequences != null ? sequences.Element(Constant.XmlNodeSequence) : session.Element(Constant.XmlNodeSequence);
                if (sequence == null)
                {
                    throw new AlgorithmDefinitionFileException("ADF 1.x contains no sequence.");
                }

                // This is materialised once because it is walked both by the level loop and by
                // every Condition call.
                var steps = sequence.Elements(Constant.XmlAlgorithmNodeName).ToList();
                // Libraries are collected from every v1 algorithm list anywhere in the session,
                // not only from direct children.
                var libraries = session.Descendants(Constant.XmlAlgorithmListNodeNameV1).Elements(Constant.XmlAlgorithmNodeName).ToList();

                var levels = new XElement(Constant.XmlLevelListName);
                var globalParameters = new XElement(Constant.XmlGlobalParameterListName);
                // Step numbering starts at 1, so three algorithms yield levels 1, 2 and 3, each
                // with the same process level. Each level's text is the single algorithm id it
                // runs.
                var step = 0;
                foreach (var algorithm in steps)
                {
                    step++;
                    var id = (string)algorithm.Attribute(Constant.XmlIdAttribute);
                    levels.Add(new XElement(Constant.XmlLevelName,
                        new XAttribute(Constant.XmlIdAttribute, step),
                        new XAttribute(Constant.XmlNameAttribute, LevelName(id, libraries, algorithms)),
                        new XAttribute(Constant.XmlProcessLevelName, step),
                        id));
                    // Each step copies every param element found at any depth below it into its
                    // global parameter entry.
                    globalParameters.Add(new XElement(Constant.XmlAlgorithmNodeName,
                        new XAttribute(Constant.XmlIdAttribute, id),
                        new XElement(Constant.XmlParametersName, algorithm.Descendants(Constant.XmlParamName))));
                }

                // The converted tree has a single top-level group, with id 0.
                var conditionGroup = new XElement(Constant.XmlConditionGroupName, new XAttribute(Constant.XmlIdAttribute, 0));
                var curveGroups = session.Descendants(Constant.XmlCurveGroupNodeName).ToList();
                if (curveGroups.Count == 0)
                {
                    // Without curve groups, one condition with id 1 sends all curves matching the
                    // session test id through every step.
                    conditionGroup.Add(Condition(1, parameterType, parameterValue, steps));
                }
                else
                {
                    foreach (var curveGroup in curveGroups)
                    {
                        // A curve group lacking its own type or value inherits the session's. A
                        // missing or non-numeric id makes int.Parse throw, and the catch below
                        // wraps that exception.
                        conditionGroup.Add(Condition(
                            ((string)curveGroup.Attribute(Constant.XmlIdAttribute)).ParseToInt(),
                            (string)curveGroup.Attribute(Constant.XmlSessionTestIdParameterType) ?? parameterType,
                            (string)curveGroup.Element(Constant.XmlCurveGroupParameterValueNodeName) ?? parameterValue,
                            steps));
                    }
                }

                // The file's existing reporters come first and the caller's are appended after
                // them. A null expected version is written as an empty attribute.
                var reporterLibraries = new XElement(Constant.XmlReporterListNodeName, session.Descendants(Constant.XmlReporterListNodeName).Elements());
                foreach (var reporter in reporters ?? Enumerable.Empty<LibraryDefinition>())
                {
                    reporterLibraries.Add(new XElement(Constant.XmlReporterXmlNodeName,
                        new XAttribute(Constant.XmlIdAttribute, reporter.Id),
                        new XAttribute(Constant.XmlNameAttribute, reporter.Name),
                        new XAttribute(Constant.XmlLibraryVersionInfoAttribute, reporter.AlgorithmExpectedVersion ?? string.Empty),
                        new XAttribute(Constant.XmlLibraryFullAssemblyNameAttribute, reporter.AdapterFullName)));
                }

                // When the sequence has no name attribute, it is named after the test id value.
                return new XDocument(new XElement(Constant.XmlNodeSession,
                    new XAttribute(Constant.XmlVersionAttribute, ConvertedVersion),
                    new XAttribute(Constant.XmlSessionTestIdParameterType, parameterType),
                    new XAttribute(Constant.XmlSessionTestIdParameterValue, parameterValue),
                    new XElement(Constant.XmlAlgorithmListNodeName, libraries),
                    reporterLibraries,
                    new XElement(Constant.XmlParameterTemplateListNodeName, session.Descendants(Constant.XmlParameterTemplateNodeName)),
                    new XElement(Constant.XmlNodeSequence,
                        new XAttribute(Constant.XmlNameAttribute, (string)sequence.Attribute(Constant.XmlNameAttribute) ?? parameterValue),
                        levels,
                        globalParameters,
                        conditionGroup)));
            }
            catch (AlgorithmDefinitionFileException)
            {
                // The converter's own exceptions, such as the missing-sequence one, pass through
                // unwrapped. Every other exception is wrapped below.
                throw;
            }
            catch (System.Exception ex)
            {
                throw new AlgorithmDefinitionFileException("ADF 1.x could not be converted to version 2.", ex);
            }
        }

        /// <summary>
        /// Every condition carries all steps with their parameters, so each matching curve runs the
        /// whole sequence. The condition name joins type and value with a space: type T and value V
        /// give "T V".
        /// </summary>
        private static XElement Condition(int id, string conditionType, string value, IEnumerable<XElement> steps)
        {
            return new XElement(Constant.XmlConditionName,
                new XAttribute(Constant.XmlIdAttribute, id),
                new XAttribute(Constant.XmlNameAttribute, conditionType + " " + value),
                new XAttribute(Constant.XmlConditionTypeName, conditionType),
                new XAttribute(Constant.XmlOperatorName, Common.Keywords.Operation.Equal),
                new XAttribute(Constant.XmlValueName, value),
                steps.Select(s => new XElement(Constant.XmlAlgorithmNodeName,
                    new XAttribute(Constant.XmlIdAttribute, (string)s.Attribute(Constant.XmlIdAttribute)),
                    new XElement(Constant.XmlParametersName, s.Descendants(Constant.XmlParamName)))));
        }

        /// <summary>
        /// Names a level after the category of the algorithm that runs on it, falling back to the
        /// library name.
        /// </summary>
        private static string LevelName(string id, IEnumerable<XElement> libraries, IEnumerable<AlgorithmTemplate> algorithms)
        {
            // The match uses exact string equality on the id attribute. When no library matches,
            // the id itself serves as the name.
            var library = libraries.FirstOrDefault(l => (string)l.Attribute(Constant.XmlIdAttribute) == id);
            var name = library == null ? id : (string)library.Attribute(Constant.XmlNameAttribute);
            // Null templates are skipped, and the first template whose Name equals the library
            // name wins. For example, a library "Fit" whose template has category "Regression"
            // yields a level named "Regression"; with no such template the level is named "Fit".
            var template = (algorithms ?? Enumerable.Empty<AlgorithmTemplate>()).FirstOrDefault(a => a != null && a.Name == name);
            return template != null && !string.IsNullOrEmpty(template.Category) ? template.Category : name;
        }

        private static int ParseToInt(this string value)
        {
            // Parsing uses the invariant culture. NumberStyles.Integer accepts a leading sign and
            // surrounding white space but no thousands separators.
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
