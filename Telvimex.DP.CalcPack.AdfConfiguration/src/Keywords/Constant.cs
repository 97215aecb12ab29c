namespace Telvimex.DP.CalcPack.AdfConfiguration.Keywords
{
    public static class Constant
    {
        /// <summary>
        /// XML keyword-Global Node culture.
        /// </summary>
        public const string XmlCulture = "culture";

        /// <summary>
        /// Global Node ParameterCurveGroup
        /// </summary>
        public const string XmlParameterCurveGroupNodeName = "parameterCurveGroups";

        /// <summary>
        /// XML keyword-Schema version number of the session file.(subnode of globale node)
        /// </summary>
        public const string XmlVersionAttribute = "version";

        /// <summary>
        /// XML keyword-Session node.
        /// </summary>
        public const string XmlNodeSession = "session";

        /// <summary>
        /// XML keyword-AlgorithmList node for v1 of the schema.
        /// </summary>
        public const string XmlAlgorithmListNodeNameV1 = "algorithmsLibrairies";

        /// <summary>
        /// XML keyword-ReporterList node.
        /// </summary>
        public const string XmlReporterListNodeName = "reporterLibraries";

        /// <summary>
        /// XML keyword-Algorithm node.
        /// </summary>
        public const string XmlAlgorithmNodeName = "algorithm";

        /// <summary>
        /// XML keyword-Reporter node.
        /// </summary>
        public const string XmlReporterXmlNodeName = "reporter";

        /// <summary>
        /// XML keyword-Name, for any node "name" attribute.
        /// </summary>
        public const string XmlNameAttribute = "name";

        /// <summary>
        /// XML keyword-VersionInfo, for a library node "versionInfo" attribute.
        /// </summary>
        public const string XmlLibraryVersionInfoAttribute = "versionInfo";

        /// <summary>
        /// XML keyword-FullAssemblyName, for a library node "fullAssemblyName" attribute.
        /// </summary>
        public const string XmlLibraryFullAssemblyNameAttribute = "fullAssemblyName";

        /// <summary>
        /// XML keyword-SessionTestId node parameter type.
        /// </summary>
        public const string XmlSessionTestIdParameterType = "parameterType";

        /// <summary>
        /// XML keyword - SessionTestId node parameter value.
        /// </summary>
        public const string XmlSessionTestIdParameterValue = "parameterValue";

        /// <summary>
        /// XML keyword-SequenceList node.
        /// </summary>
        public const string XmlNodeSequences = "sequences";

        /// <summary>
        /// XML keyword-Sequence Node.
        /// </summary>
        public const string XmlNodeSequence = "sequence";

        /// <summary>
        /// XML keyword-ParameterTemplateList node.
        /// </summary>
        public const string XmlParameterTemplateListNodeName = "parameterTemplates";

        /// <summary>
        /// XML keyword-ParameterTemplate node.
        /// </summary>
        public const string XmlParameterTemplateNodeName = "parameterTemplate";

        /// <summary>
        /// XML keyword-CurveGroupList node.
        /// </summary>
        public const string XmlCurveGroupListNodeName = "curveGroups";

        /// <summary>
        /// XML keyword-CurveGroup node.
        /// </summary>
        public const string XmlCurveGroupNodeName = "curveGroup";

        /// <summary>
        /// XML keyword-Id, for a node "id" attribute.
        /// </summary>
        public const string XmlIdAttribute = "id";

        /// <summary>
        /// XML keyword-CurveGroupParameterValue node.
        /// </summary>
        public const string XmlCurveGroupParameterValueNodeName = "parameterValue";

        /// <summary>
        /// XML keyword-The full name assembly version attribute.
        /// </summary>
        public const string XmlFullNameVersionAttribute = "Version=";

        /// <summary>
        /// XML keyword-Table node.
        /// </summary>
        public const string TableNodeXmlName = "table";

        /// <summary>
        /// XML keyword-Type, for any node "type" attribute.
        /// </summary>
        public const string XmlTypeAttribute = "type";

        /// <summary>
        /// XML keyword-element node in a table node.
        /// </summary>
        public const string XmlElementNodeName = "el";

        /// <summary>
        /// XML keyword to designate the globalParameters list
        /// </summary>
        public const string XmlGlobalParameterListName = "globalParameters";

        /// <summary>
        /// XML keyword to designate the runcounter parameter
        /// </summary>
        public const string XmlRunCounterName = "runcounter";

        /// <summary>
        /// XML keyword-AlgorithmList node name for schema v2.
        /// </summary>
        public const string XmlAlgorithmListNodeName = "algorithmsLibraries";

        /// <summary>
        /// XML keyword-Condition group node.
        /// </summary>
        public const string XmlConditionGroupName = "conditionGroup";

        /// <summary>
        /// XML keyword-Condition node.
        /// </summary>
        public const string XmlConditionName = "condition";

        /// <summary>
        /// XML keyword-Process level.
        /// </summary>
        public const string XmlProcessLevelName = "processLevel";

        /// <summary>
        /// XML keyword-Condition type.
        /// </summary>
        public const string XmlConditionTypeName = "conditionType";

        /// <summary>
        /// XML keyword-Value to compare with.
        /// </summary>
        public const string XmlValueName = "value";

        /// <summary>
        /// XML keyword-Operator.
        /// </summary>
        public const string XmlOperatorName = "operator";

        /// <summary>
        /// XML keyword-Parameters.
        /// </summary>
        public const string XmlParametersName = "parameters";

        /// <summary>
        /// XML keyword-Param.
        /// </summary>
        public const string XmlParamName = "param";

        /// <summary>
        /// XML keyword - Level (For XmlReporters)
        /// </summary>
        public const string XmlLevelListName = "levels";

        /// <summary>
        /// XML keyword-Level.
        /// </summary>
        public const string XmlLevelName = "level";

        /// <summary>
        /// XML keyword for the XmlReporter node in the initStep
        /// </summary>
        public const string XmlReporterNodeName = "xmlReporter";

        /// <summary>
        /// XML keyword for the execute node in the XmlReporter node
        /// </summary>
        public const string XmlReporterExecuteName = "execute";
    }
}
