namespace Telvimex.DP.CalcPack.Tools.Reporting.InstrumentDataAnalyzer.XmlReporter
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Reflection;
  using System.Xml;

  using log4net;

  using Telvimex.DP.CalcPack.Tools.Data;

  /// <summary>
  /// The Generic Xml Reporter.
  /// </summary>
  public static class GenericXmlReporter
  {
    /// <summary>
    /// The name of the well node.
    /// </summary>
    private const string WellNode = "well";

    /// <summary>
    /// The name of the filters node.
    /// </summary>
    private const string FiltersNode = "filters";

    /// <summary>
    /// The name of the filter node.
    /// </summary>
    private const string FilterNode = "filter";

    /// <summary>
    /// The name of the processed curves node.
    /// </summary>
    private const string ProcessedCurvesNode = "processedCurves";

    /// <summary>
    /// The name of the processed curve node.
    /// </summary>
    private const string ProcessedCurveNode = "processedCurve";

    /// <summary>
    /// The name of the algo results node.
    /// </summary>
    private const string AlgoResultsNode = "algoResults";

    /// <summary>
    /// The name of the algo result node.
    /// </summary>
    private const string AlgoResultNode = "algoResult";

    /// <summary>
    /// The name of the algo input paramter node.
    /// </summary>
    private const string AlgoInputParaNode = "inputParameter";

    /// <summary>
    /// The name of the algo input params node.
    /// </summary>
    private const string AlgoInputParamsNode = "inputParameters";

    /// <summary>
    /// The name of the curve readings node.
    /// </summary>
    private const string CurveReadingsNode = "curveReadings";

    /// <summary>
    /// The name of the curve reading node.
    /// </summary>
    private const string CurveReadingNode = "curveReading";

    /// <summary>
    /// The name of the name attribute.
    /// </summary>
    private const string NameAttribute = "name";

    /// <summary>
    /// The name of the value attribute.
    /// </summary>
    private const string ValueAttribute = "value";

    /// <summary>
    /// The name of the type attribute.
    /// </summary>
    private const string TypeAttribute = "type";

    /// <summary>
    /// The name of the position attribute.
    /// </summary>
    private const string PositionAttribute = "position";

    /// <summary>
    /// The name of the cycle no temp attribute.
    /// </summary>
    private const string CycleNoTempAttribute = "cycleNoTemp";

    /// <summary>
    /// The name of the id attribute.
    /// </summary>
    private const string IdAttribute = "id";

    /// <summary>
    /// The name of the algorithm attribute.
    /// </summary>
    private const string AlgorithmAttribute = "algorithm";

    /// <summary>
    /// The name of the MWP attribute.
    /// </summary>
    private const string MWPPositionAttribute = "MWPPosition";

    /// <summary>
    /// The logger instance.
    /// </summary>
    private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Parameter to identify response curves.
    /// </summary>
    private static readonly ParameterTemplate analysisModeTemplate = new ParameterTemplate(new[] { "Curve", "AnalysisMode" }, typeof(int));

    /// <summary>
    /// Parameter template for the filter curve parameter.
    /// </summary>
    private static readonly ParameterTemplate filterParameterTemplate = new ParameterTemplate(new[] { "Curve", "Filter" }, typeof(int));

    /// <summary>
    /// Parameter template for the MWP position curve parameter.
    /// </summary>
    private static readonly ParameterTemplate mwpPositionParameterTemplate = new ParameterTemplate(new[] { "Curve", "MWPPosition" }, typeof(string));

    /// <summary>
    /// Parameter template for the position curve parameter. AxData tyoe
    /// </summary>
    private static readonly ParameterTemplate posParameterTemplate = new ParameterTemplate(new[] { "Curve", "Pos" }, typeof(int));

    /// <summary>
    /// Parameter template for the position curve parameter. c8000 type
    /// </summary>
    private static readonly ParameterTemplate positionParameterTemplate = new ParameterTemplate(new[] { "Curve", "position" }, typeof(int));

    /// <summary>
    /// Sorting the curves by well, detection format or absolute quantification, filter, and then algo.
    /// </summary>
    /// <param name="inputSet">The input set.</param>
    /// <returns>Return a sorted dictionary.</returns>
    private static SortedDictionary<string, SortedDictionary<string, SortedDictionary<int, Dictionary<string, ProcessedCurve>>>> SortCurves(IEnumerable<RdfInputSet> inputSet)
    {
      // The nesting is position, then detection format, then filter, then processed curve name.
      // The first three levels are sorted, and the last keeps the order of the curve's own
      // dictionary.
      var curves = new SortedDictionary<string, SortedDictionary<string, SortedDictionary<int, Dictionary<string, ProcessedCurve>>>>();

      if (inputSet == null)
      {
        throw new ArgumentNullException("inputSet");
      }

      // Sort
      foreach (var set in inputSet)
      {
        foreach (var curve in set)
        {
            // Look up the position parameter, falling back to the MWP position.
            var positionParameter = curve.GetParameter(posParameterTemplate) ?? curve.GetParameter(positionParameterTemplate)
                                    ?? curve.GetParameter(mwpPositionParameterTemplate);

          // To catch exception caused by custom data
          if (positionParameter == null)
          {
            // If any curve in any set has none of the three position parameters, the whole sort is
            // abandoned and null is returned, even when other curves were already sorted.
            // CreateReport passes this null on to its caller.
            return null;
          }

          // Positions are keyed as strings, so the SortedDictionary orders them with the default
          // string comparer and not numerically. For example, "10" sorts before "2".
          string position = Convert.ToString(positionParameter.Value, CultureInfo.InvariantCulture);
          if (!curves.ContainsKey(position))
          {
            curves[position] = new SortedDictionary<string, SortedDictionary<int, Dictionary<string, ProcessedCurve>>>();
          }

          // A curve without an AnalysisMode parameter is grouped under "Quantification".
          var detectionFormat = "Quantification";
          Parameter analysisModeParameter = curve.GetParameter(analysisModeTemplate);
          if (analysisModeParameter != null)
          {
            detectionFormat = Convert.ToString(analysisModeParameter.Value, CultureInfo.InvariantCulture);
          }

          if (!curves[position].ContainsKey(detectionFormat))
          {
            curves[position][detectionFormat] = new SortedDictionary<int, Dictionary<string, ProcessedCurve>>();
          }

          // The filter parameter is required. Only its absence is not handled here, so it surfaces
          // as an exception and CreateReport wraps it in an InvalidOperationException.
          var filter = Convert.ToInt32(curve.GetParameter(filterParameterTemplate).Value, CultureInfo.InvariantCulture);
          if (!curves[position][detectionFormat].ContainsKey(filter))
          {
            curves[position][detectionFormat][filter] = new Dictionary<string, ProcessedCurve>();
          }

          // The curve's own ProcessedCurves are merged into the dictionary for its position,
          // detection format and filter, so curves sharing these keys are all kept. A processed
          // curve whose name is already present replaces the earlier entry of that name.
          foreach (var processedCurve in curve.ProcessedCurves)
          {
            curves[position][detectionFormat][filter][processedCurve.Key] = processedCurve.Value;
          }
        }
      }

      return curves;
    }

    /// <summary>
    /// Add a new xml parameter node to the current node.
    /// <para>
    /// The name of the xml node is "inputParameter" and contains two attributes:
    /// "type" to store the type-name of the parameter and "value" to store
    /// the value.
    /// </para>
    /// </summary>
    /// <param name="xmlDocument">
    /// The xml document is needed to create a new node.
    /// </param>
    /// <param name="parentNode">
    /// The current parent node to add the parameter node to.
    /// </param>
    /// <param name="childNodeName">
    /// Name of the child node
    /// </param>
    /// <param name="parameter">
    /// The parameter to get the information from.
    /// </param>
    /// <param name="parameters">
    /// The parameter value.
    /// </param>
    /// <param name="position">
    /// The amplification position.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when the <paramref name="parameters"/>, is null.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// Thrown when any of the arguments are null.
    /// </exception>
    private static void AddParameterToNode(XmlDocument xmlDocument, XmlNode parentNode, string childNodeName, ParameterTemplate parameter, IDictionary<string, object> parameters, string position)
    {
      // Names are matched case-insensitively. If there is no match, more than one match, or the
      // single match has a null value, the value becomes "N/A".
      var parameterValue = parameters.Where(p => p.Key.ToUpperInvariant().Equals(parameter.Name.ToUpperInvariant()));

      string stringValue = "N/A";
      // Count() and Single() each re-run the Where filter over the dictionary.
      if (parameterValue.Count() == 1)
      {
        KeyValuePair<string, object> keyValuePair = parameterValue.Single();
        if (keyValuePair.Value != null)
        {
          stringValue = Convert.ToString(parameterValue.Single().Value, CultureInfo.InvariantCulture);
        }
      }

      DoAddParameterToNode(xmlDocument, parentNode, childNodeName, parameter, stringValue, position);
    }

    /// <summary>
    /// Add a new xml parameter node to the current node.
    /// <para>
    /// The name of the xml node is "inputParameter" and contains two attributes:
    /// "type" to store the type-name of the parameter and "value" to store
    /// the value.
    /// </para>
    /// </summary>
    /// <param name="xmlDocument">
    /// The xml document is needed to create a new node.
    /// </param>
    /// <param name="parentNode">
    /// The current parent node to add the parameter node to.
    /// </param>
    /// <param name="childNodeName">
    /// Name of the child node
    /// </param>
    /// <param name="parameter">
    /// The parameter to get the information from.
    /// </param>
    /// <param name="parameterSet">
    /// The parameters.
    /// </param>
    /// <param name="position">
    /// The amplification position.
    /// </param>
    private static void AddParameterToNode(XmlDocument xmlDocument, XmlNode parentNode, string childNodeName, ParameterTemplate parameter, ParameterSet parameterSet, string position)
    {
      ICollection<Parameter> parameterValue = parameterSet.GetAllFromName(parameter.Name);

      string stringValue = "N/A";
      // The same "N/A" rule as the dictionary overload applies here: no entry, several entries
      // with the name, or a null value.
      if (parameterValue != null && parameterValue.Count == 1 && parameterValue.Single().Value != null)
      {
        stringValue = Convert.ToString(parameterValue.Single().Value, CultureInfo.InvariantCulture);
      }

      DoAddParameterToNode(xmlDocument, parentNode, childNodeName, parameter, stringValue, position);
    }

    /// <summary>
    /// Performs the add parameter to node.
    /// </summary>
    /// <param name="xmlDocument">The xml document.</param>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="childNodeName">Name of the child node.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="value">The value.</param>
    /// <param name="position">The amplification position.</param>
    private static void DoAddParameterToNode(XmlDocument xmlDocument, XmlNode parentNode, string childNodeName, ParameterTemplate parameter, object value, string position)
    {
      // Any failure while building the node is logged and rethrown as an ArgumentException. The
      // message carries the parameter name and well position so that the failing curve can be
      // found.
      try
      {
        // Create subnode
        var subNode = xmlDocument.CreateElement(childNodeName);
        // The child is appended before its attributes are set. If setting an attribute fails, a
        // partly filled node stays in the parent.
        parentNode.AppendChild(subNode);

        string type = "N/A";
        if (parameter.DefaultType != null)
        {
          // The type attribute is written from the Type's string form, for example "System.Int32".
          type = Convert.ToString(parameter.DefaultType, CultureInfo.InvariantCulture);
        }

        // Set attributes
        subNode.SetAttribute(NameAttribute, parameter.Name ?? "N/A");
        subNode.SetAttribute(TypeAttribute, type);
        // The value arrives already converted to a string, or as "N/A", so this conversion only
        // passes it through.
        subNode.SetAttribute(ValueAttribute, Convert.ToString(value, CultureInfo.InvariantCulture));
      }
      catch (Exception ex)
      {
        // This placeholder is used only when the parameter itself is null.
        string parameterName = "inputParameter null reference! ";

        if (parameter != null)
        {
          parameterName = parameter.Name;
        }

        string message = string.Format(
            CultureInfo.CurrentCulture,
            "Error during processing the data in the generic xml reporter, can not set parameter '{0}' amplificationPosition:'{1}'",
            parameterName,
            position);
        Log.Error(message, ex);
        throw new ArgumentException(message, ex);
      }
    }

    /// <summary>
    /// Creates the report from the specified parameters and returns the list of the xml nodes.
    /// </summary>
    /// <param name="input">The input set.</param>
    /// <param name="reportInputParameters">if set to <c>true</c> [report input parameters].</param>
    /// <returns>The well nodes, or <c>null</c> if a curve has no position.</returns>
    public static IEnumerable<XmlNode> CreateReport(IEnumerable<RdfInputSet> input, bool reportInputParameters)
    {
      try
      {
        if (input == null)
        {
          // This is thrown inside the try, so callers see it wrapped and not as an
          // ArgumentNullException.
          throw new ArgumentNullException("input");
        }

        // POS/FRM/FILTER/ALGO (transform?)
        SortedDictionary <string, SortedDictionary<string, SortedDictionary<int, Dictionary<string, ProcessedCurve>>>> sortedCurves = SortCurves(input);

        // To catch exception caused by custom data
        if (sortedCurves == null)
        {
          return null;
        }

        List<XmlNode> wellNodes = new List<XmlNode>();
        // All nodes are created by this detached document and never appended to it. A caller has
        // to import them before adding them to its own XmlDocument.
        XmlDocument emptyDocument = new XmlDocument();

        foreach (string position in sortedCurves.Keys)
        {
          XmlElement wellNode = emptyDocument.CreateElement(WellNode);
          wellNode.SetAttribute(PositionAttribute, position);

          XmlElement filtersNode = emptyDocument.CreateElement(FiltersNode);
          wellNode.AppendChild(filtersNode);

          foreach (string detectionFormat in sortedCurves[position].Keys)
          {
            foreach (int filter in sortedCurves[position][detectionFormat].Keys)
            {
              // Add filter node
              XmlElement filterNode = emptyDocument.CreateElement(FilterNode);
              filtersNode.AppendChild(filterNode);
              // One filter node is written for each detection format and filter pair. A well with
              // two formats that share a filter value therefore gets two filter nodes with the
              // same value, and the format itself is not written.
              filterNode.SetAttribute(ValueAttribute, filter.ToString(CultureInfo.InvariantCulture));

              XmlElement processedCurvesNode = emptyDocument.CreateElement(ProcessedCurvesNode);
              filterNode.AppendChild(processedCurvesNode);

              foreach (string procdCurveName in sortedCurves[position][detectionFormat][filter].Keys)
              {
                var procdCurve = sortedCurves[position][detectionFormat][filter][procdCurveName];
                var algorithm = procdCurve.GeneratingAlgorithm;

                // Add algo node
                XmlElement algoNode = emptyDocument.CreateElement(ProcessedCurveNode);
                processedCurvesNode.AppendChild(algoNode);
                algoNode.SetAttribute(IdAttribute, procdCurve.Id);
                // The algorithm attribute is the friendly assembly name of the generating
                // algorithm's template. It is not the full name that is used to match global
                // parameters.
                algoNode.SetAttribute(AlgorithmAttribute, algorithm.Template.FriendlyAssemblyName);

                // Add input parameters
                if (reportInputParameters)
                {
                  XmlElement algoInputParamsNode = emptyDocument.CreateElement(AlgoInputParamsNode);
                  algoNode.AppendChild(algoInputParamsNode);

                  // Add Input parameters
                  var globalParams = input.SelectMany(r => r.GlobalAlgorithmParameters.Where(a => a.Algorithm.Equals(algorithm.FullName)));

                  // Input-set user parameters are written only when exactly one global parameter
                  // entry across all input sets matches the algorithm's full name. With zero or
                  // several matches they are left out entirely, not written as "N/A".
                  if (globalParams.Count() == 1)
                  {
                    foreach (var inParam in algorithm.InputSetUserParameters)
                    {
                      AddParameterToNode(
                        emptyDocument,
                        algoInputParamsNode,
                        AlgoInputParaNode,
                        inParam,
                        globalParams.Single().Parameters,
                        position);
                    }
                  }

                  // Curve input parameters are always written when input parameters are requested.
                  // A missing or ambiguous value shows as "N/A".
                  foreach (var inParam in algorithm.AllCurveInputParameters)
                  {
                    AddParameterToNode(
                      emptyDocument,
                      algoInputParamsNode,
                      AlgoInputParaNode,
                      inParam,
                      procdCurve.InputParameter,
                      position);
                  }
                }

                // Add curve node
                XmlElement algoResultsNode = emptyDocument.CreateElement(AlgoResultsNode);
                algoNode.AppendChild(algoResultsNode);

                // Add algo results specific output parameters
                foreach (var outParam in algorithm.ProvidedOutputCurveParameters)
                {
                  AddParameterToNode(
                    emptyDocument,
                    algoResultsNode,
                    AlgoResultNode,
                    outParam,
                    procdCurve.Parameters,
                    position);
                }

                // Add values (cycle/temp > value)
                XmlElement curveValuesNode = emptyDocument.CreateElement(CurveReadingsNode);
                algoNode.AppendChild(curveValuesNode);

                // X and Y values are paired by index. YValues must hold at least as many entries
                // as XValues.
                for (int i = 0; i < procdCurve.XValues.Count; i++)
                {
                  XmlElement curveValueNode = emptyDocument.CreateElement(CurveReadingNode);
                  curveValuesNode.AppendChild(curveValueNode);

                  // ElementAt on each pass can walk the sequence from the start when it is not a
                  // list.
                  curveValueNode.SetAttribute(CycleNoTempAttribute, procdCurve.XValues.ElementAt(i).ToString(CultureInfo.InvariantCulture));
                  curveValueNode.SetAttribute(ValueAttribute, procdCurve.YValues.ElementAt(i).ToString(CultureInfo.InvariantCulture));
                }
              }
            }
          }

          wellNodes.Add(wellNode);
        }

        return wellNodes;
      }
      catch (Exception ex)
      {
        // Every failure, including a null input and the ArgumentException from the parameter
        // nodes, reaches the caller as an InvalidOperationException with the original as its inner
        // exception.
        throw new InvalidOperationException("Error during processing the data in the generic xml reporter", ex);
      }
    }
  }
}
