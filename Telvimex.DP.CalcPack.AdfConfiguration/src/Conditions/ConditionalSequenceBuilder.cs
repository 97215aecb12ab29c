/*
 * Turns an ADF XML document into a ConditionalSequence. Build reads the parameter templates first,
 * because every parameter value is converted to the type of its template. It then parses the
 * levels, the global parameters and the condition tree, and finally checks that no top-level
 * condition maps one level to several algorithms. Conditions are parsed recursively: each can hold
 * algorithm and reporter configurations and a nested conditionGroup, which re-enters
 * ParseConditionGroup. Errors in each section are logged and rethrown as ArgumentException with
 * the section named in the message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using log4net;
using System.Reflection;
using Telvimex.DP.CalcPack.AdfConfiguration.Exception;
using Telvimex.DP.CalcPack.AdfConfiguration.Interfaces;
using Telvimex.DP.CalcPack.AdfConfiguration.Parser;
using Telvimex.DP.CalcPack.Common.Extension;
using Telvimex.DP.CalcPack.Common.Keywords;
using Telvimex.DP.CalcPack.Tools.Data;


namespace Telvimex.DP.CalcPack.AdfConfiguration.Conditions
{
    public static class ConditionalSequenceBuilder
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal static IConditionalSequence Build(XDocument document, bool createConditionForRunInfo)
        {
            XElement session = document.Element("session");
            // Must run before any parameter is parsed, since ParseParameters looks up each param
            // id in this dictionary.
            SortedDictionary<int, ParameterTemplate> templates = ParseParameterTemplates(document.Root);

            XElement sequence = document.Root.Element("sequence");

            var conditionalSeq = new ConditionalSequence(session.Attribute("parameterValue").Value, sequence.Attribute("name").Value,AdfDefinitionParser.GetAlgorithmAssemblyToLoad(document),AdfDefinitionParser.GetReporterAssemblyToLoad(document));
            ParseLevels(sequence).ForEach(conditionalSeq.Levels.Add);
            ParseGlobalParameters(sequence, templates).ForEach(conditionalSeq.GlobalParameters.Add);

            try
            {
                var conGroupEl = sequence.Element("conditionGroup");
                // In run-info mode the parsed group is pushed one level down. The top group (id
                // -1) holds a single synthetic condition (id -1, Equal) that compares the root's
                // parameterType with its parameterValue, and the document's condition group
                // becomes the child of that condition.
                if (createConditionForRunInfo)
                {
                    var runType = document.Root.Attribute("parameterType").Value;
                    var runValue = document.Root.Attribute("parameterValue").Value;
                    // The name is the local name of the sequence element, which is "sequence"
                    // here.
                    var actionCondition = new Condition(-1, sequence.Name.LocalName, runType,Operation.Equal, runValue);
                    // ConditionGroup creates Conditions as a List, which is what lets the next
                    // line cast it and add to it.
                    conditionalSeq.ConditionalGroup = new ConditionGroup(-1);
                    ((IList<ICondition>)conditionalSeq.ConditionalGroup.Conditions).Add(actionCondition);
                    actionCondition.ConditionGroup =ParseConditionGroup(conGroupEl, templates);
                }
                else
                {
                    conditionalSeq.ConditionalGroup = ParseConditionGroup(conGroupEl, templates);
                }
                
            }
            catch (System.Exception ex)
            {
                Log.Error("Error during build conditional sequence - condition group contains invalid elements.", ex);
                throw new ArgumentException("Error during build conditional sequence - condition group contains invalid elements.", ex);
            }



            // Runs after the group is set and outside the try, so its
            // AlgorithmDefinitionFileException is not turned into ArgumentException.
            CheckConditionIntegrity(conditionalSeq.ConditionalGroup, conditionalSeq.Levels);

            return conditionalSeq;
        }

        /// <summary>
        /// Collects the configurations of every algorithm and reporter under globalParameters. An
        /// entry with no param values is dropped, so only libraries that carry values are kept. If
        /// there is no globalParameters element, glob is null and the call ends in the
        /// ArgumentException below.
        /// </summary>
        private static IEnumerable<ILibraryConfiguration> ParseGlobalParameters(XElement seq, SortedDictionary<int, ParameterTemplate> templates)
        {
            var res = new List<ILibraryConfiguration>();
            try
            {
                var glob = seq.Element("globalParameters");
                glob.Elements("algorithm").ForEach(algo =>
                    {
                        var parameters = ParseParameters(algo, templates);
                        if(parameters.Any(p => p.Parameters.Parameters.Any()))
                            res.AddRange(parameters);
                        
                    });

                glob.Elements("reporter").ForEach(reporter =>
                    {
                        var parameters = ParseParameters(reporter, templates);
                        if (parameters.Any(p => p.Parameters.Parameters.Any()))
                            res.AddRange(parameters);

                    });
            }
            catch (System.Exception ex)
            {
                var message = "Error during build conditional sequence - global parameters contains invalid elements.";
                Log.Error(message, ex);
                throw new ArgumentException(message, ex);
            }

            return res;
        }

        /// <summary>
        /// Each level element supplies id, name and processLevel attributes, and its text is a
        /// comma-separated list of algorithm ids, so "3,7" yields the ids 3 and 7.
        /// </summary>
        private static IEnumerable<Level> ParseLevels(XElement seq)
        {
            var res = new List<Level>();

            try
            {
                var levels = seq.Element("levels").Elements("level");

                levels.ForEach(r=>
                    {
                        int id = r.Attribute("id").Value.ParseToInt32();
                        var name = r.Attribute("name").Value;
                        var step = r.Attribute("processLevel").Value.ParseToInt32();
                        var algoIdsString = r.Value.Split(',');
                        // Select is deferred, so the strings are parsed each time AlgorithmIds is
                        // enumerated rather than here.
                        var algoIds = algoIdsString.Select(val => val.ParseToInt32());

                        res.Add(new Level(id, name, step){AlgorithmIds = algoIds});
                    });

            }
            catch (System.Exception ex)
            {
                Log.Error("Error during build conditional sequence - Levels contains invalid elements.", ex);
                throw new ArgumentException("Error during build conditional sequence - Levels contains invalid elements.",  ex);
            }

            return res;
        }
        
        /// <summary>
        /// Converts a param element's text to the template type. A table anywhere below the element
        /// goes to the one-argument overload, and empty text gives null for every type except
        /// string. A double? goes through ParseToDouble, and a double first has its special words
        /// mapped by PreProcessDouble.
        /// </summary>
        private static object GetObjectFromXElement(XElement objectNode, Type type)
        {
            //Node could contat a table which is a 2d array
            IEnumerable<XElement> tablenode = objectNode.Descendants("table");
            if (tablenode.Count() != 0)
            {
                return GetObjectFromXElement(tablenode.First());
            }
            
            if (type != typeof (string) && string.IsNullOrEmpty(objectNode.Value))
            {
                return null;
            }

            var val = objectNode.Value;
            if (type == typeof(double?))
            {
                return objectNode.Value.ParseToDouble();
            }
            object strVal = val;
            if (type == typeof(double))
            {
                strVal = PreProcessDouble(val);
            }

            // The invariant culture makes "1.5" parse as 1.5 whatever the machine's locale is, and
            // a double already produced by PreProcessDouble passes through unchanged.
            return Convert.ChangeType(strVal, type, CultureInfo.InvariantCulture);

        }

        /// <summary>
        /// Maps textual special values to doubles, ignoring case. NAN or N.DEF. give NaN, and
        /// spaces are removed first, so "n. def." also matches. INF, INFINITY or +UNENDLICH give
        /// positive infinity, and the minus forms give negative infinity. Any other text is
        /// returned unchanged for Convert.ChangeType to parse.
        /// </summary>
        private static object PreProcessDouble(string val)
        {

            object strVal = val;
            if (val.Equals("NAN", StringComparison.OrdinalIgnoreCase) || val.Replace(" ", string.Empty).Equals("N.DEF.", StringComparison.OrdinalIgnoreCase))
            {
                strVal = double.NaN;
            }
            else if (val.Equals("INF", StringComparison.OrdinalIgnoreCase) | val.Equals("INFINITY", StringComparison.OrdinalIgnoreCase) | val.Equals("+UNENDLICH", StringComparison.OrdinalIgnoreCase))
            {
                strVal = double.PositiveInfinity;
            }
            else if (val.Equals("-INF", StringComparison.OrdinalIgnoreCase) | val.Equals("-INFINITY", StringComparison.OrdinalIgnoreCase) | val.Equals("-UNENDLICH", StringComparison.OrdinalIgnoreCase))
            {
                strVal = double.NegativeInfinity;
            }
            return strVal;
        }
    

        /// <summary>
        /// For every level and every condition directly in the group, ContainsAny compares the
        /// condition's library ids with the level's algorithm ids. More than one result would leave
        /// GetLibrary without a single match, so parsing stops. Conditions in nested groups are not
        /// visited here.
        /// </summary>
        private static void CheckConditionIntegrity(IConditionGroup conditionGroup, IEnumerable<ILevel> levels)
        {
            levels.ForEach(level => conditionGroup.Conditions.ForEach(con =>
            {
                IEnumerable<int> cont = con.LibraryConfigurations.Select(r => r.Id).ContainsAny(level.AlgorithmIds);
                if (cont.Count() > 1)
                    throw new AlgorithmDefinitionFileException("Error, adf definition contains a condition with more than one algorithm for one process step level! Condition: " + con.Name + ", " + con.Id);
            }));
        }

        /// <summary>
        /// Builds a group from its id attribute and its condition children. ParseCondition comes
        /// back here for nested groups, so the depth of the tree follows the XML.
        /// </summary>
        private static IConditionGroup ParseConditionGroup( XElement conditionGroupElement, SortedDictionary<int, ParameterTemplate> templates)
        {
            var apply = conditionGroupElement.Attribute("id").Value;
            var condGrpuup = new ConditionGroup(apply.ParseToInt32());
            conditionGroupElement.Elements("condition").ForEach(
                condEl => ((List<ICondition>)condGrpuup.Conditions).AddRange(ParseCondition(condEl, templates)));

            return condGrpuup;
        }

        /// <summary>
        /// Returns a one-element list holding a LibraryConfiguration for the element's id, with a
        /// Parameter for each param found below a parameters element. A param id that is not a
        /// template key makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        private static IEnumerable<ILibraryConfiguration> ParseParameters(XElement lib, SortedDictionary<int, ParameterTemplate> templates)
        {
            var res = new List<ILibraryConfiguration>();
            var param = lib.Attribute("id").Value;
            var libDef = new LibraryConfiguration(param.ParseToInt32());


            res.Add(libDef);

            lib.Descendants("parameters").Descendants("param").ForEach(para => {
                param = para.Attribute("id").Value;
                var template = templates[param.ParseToInt32()];
                // The template's DefaultType drives the conversion, so a Double template turns
                // "INF" into positive infinity.
                var val = GetObjectFromXElement(para, template.DefaultType);
                libDef.Parameters.Add(new Parameter(template, val));
            });

            return res;
        }


        /// <summary>
        /// Reads the five condition attributes, attaches the configurations of the algorithm and
        /// reporter children, and recurses into an optional nested conditionGroup. The returned
        /// list holds just this one condition.
        /// </summary>
        private static IEnumerable<ICondition> ParseCondition(XElement condEl, SortedDictionary<int, ParameterTemplate> templates)
        {
            var conditions = new List<ICondition>();

            var id = condEl.Attribute("id").Value.ParseToInt32();
            var name = condEl.Attribute("name").Value;
            var condType = condEl.Attribute("conditionType").Value;
            var value = condEl.Attribute("value").Value;
            var oper = condEl.Attribute("operator").Value.ParseToEnum<Operation>();

            var con = new Condition(id, name, condType, oper, value);
            conditions.Add(con);

            // The cast relies on Condition creating LibraryConfigurations as a List.
            Action<string> expandLibraries = delegate (string nodeName)
                {
                    var eles = condEl.Elements(nodeName);
                    if (eles.Any())
                        eles.ForEach(lib => ((List<ILibraryConfiguration>)con.LibraryConfigurations).AddRange(ParseParameters(lib, templates)));
                };

            expandLibraries("algorithm");
            expandLibraries("reporter");
            
            var condGroupEl = condEl.Element("conditionGroup");
            if (condGroupEl != null)
            {
                con.ConditionGroup = ParseConditionGroup(condGroupEl, templates);
            }

            return conditions;
        }

        /// <summary>
        /// Maps each parameterTemplate id to a template. The type is resolved by prefixing
        /// "System.", so type="Double" gives System.Double, and the name is split on '|' into
        /// several names. A repeated id overwrites the earlier template.
        /// </summary>
        private static SortedDictionary<int, ParameterTemplate> ParseParameterTemplates(XContainer doc)
        {
            var xmlParameterTemplates = new SortedDictionary<int, ParameterTemplate>();
            doc.Descendants("parameterTemplates").Descendants("parameterTemplate")
                .ForEach(r =>
                             {
                                 var name = r.Attribute("name").Value;
                                 var type = Type.GetType("System." + r.Attribute("type").Value);
                                 var id = r.Attribute("id").Value.ParseToInt32();

                                 xmlParameterTemplates[id] = new ParameterTemplate(name.Split('|'), type, id);
                             });
            return xmlParameterTemplates;
        }

        //Check for xNode objects if it is a table type and parse it recursivly
        private static object GetObjectFromXElement(XElement objectNode)
        {
            // Each node needs a type attribute with a full type name that Type.GetType can
            // resolve, such as System.Double or System.Double[].
            var type = Type.GetType(objectNode.Attribute("type").Value);
            // An el element is a leaf. Double text goes through PreProcessDouble and back to an
            // invariant string before the conversion.
            if(objectNode.Name.LocalName.Equals("el"))
            {
                var value = objectNode.Value;
                if (type == typeof(double))
                {
                    value = Convert.ToString(PreProcessDouble(objectNode.Value), CultureInfo.InvariantCulture);
                }
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            var els = objectNode.Descendants("el");
            var tables = objectNode.Descendants("table");
            IEnumerable<XElement> nodes = els;
            // The children are the descendant tables when those contain any nodes, otherwise the
            // el elements. For example, a System.Int32[] table with three el children becomes a
            // new int[3].
            if (tables.Nodes().Count() > 0)
            {
                nodes = tables;
            }
            // Array types have a constructor taking the length, so the array gets one slot per
            // child, and each slot is filled by a recursive call.
            var constructor = type.GetConstructor(new[] { typeof(int) });

            var result = constructor.Invoke(new object[]{nodes.Count()});
            var i = 0;
            foreach (var item in nodes)
            {
                var obj = GetObjectFromXElement(item);
                ((Array)result).SetValue(obj, i);
                i++;
            }
            return result;
            
        }
           
    }

}
