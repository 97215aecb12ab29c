/*
 * Tests that a module's general analysis data is serialized to XML, wrapped in ModuleData, and
 * read back through an AnalysisDataModelDeserializer subclass that validates it against a list of
 * embedded schemas. The nested deserializer only supplies that schema list. The test fills the
 * layout, the per-view settings, the melting step and one data source, serializes them with
 * XmlHelpers, deserializes them through DeserializeGeneralData and compares fields. It then
 * deletes a schema-required element from the same XmlElement in place and expects an
 * InvalidOperationException that wraps a schema validation error.
 */
using System;
using System.Collections.Generic;
using Telvimex.LC120.Core;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Tests.Schemas;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Common.Tests
{
    public class AnalysisDataSchemaTests
    {
        /// <summary>
        /// Target namespace shared by every SchemaAssemblyInfo below and by the element lookups
        /// near the end of the test, which find elements only in this namespace.
        /// </summary>
        private const string Namespace = "urn:test:general";
        private const string CommonAssembly = "Telvimex.LC120.Infrastructure.Common.dll";
        /// <summary>
        /// A resource prefix. Appending a file name gives the full resource name, so CommonSchemas
        /// + "CommonTypes.xsd" gives
        /// "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.CommonTypes.xsd".
        /// </summary>
        private const string CommonSchemas = "Telvimex.LC120.Infrastructure.Common.AnalysisModel.Schemas.";

        /// <summary>
        /// Reads saved analysis data of a module whose schema builds on the common schemas, as the
        /// analysis modules' deserializers do.
        /// </summary>
        public class TestDataModelDeserializer : AnalysisDataModelDeserializer<testDataModelGeneralType, testDataModelGeneralType>
        {
            /// <summary>
            /// Eight schemas: the test schema from the test assembly and seven common ones from
            /// CommonAssembly. The field is static and the getter below returns this same list
            /// object, so every deserializer instance shares it and a change made through one would
            /// be seen by all.
            /// </summary>
            private static readonly List<SchemaAssemblyInfo> GeneralSchemas = new List<SchemaAssemblyInfo>
            {
                new SchemaAssemblyInfo(Namespace, "Telvimex.LC120.Infrastructure.Common.Tests.dll", "Telvimex.LC120.Infrastructure.Common.Tests.Schemas.TestDataModelGeneral.xsd"),
                new SchemaAssemblyInfo(Namespace, CommonAssembly, CommonSchemas + "General.AnalysisDataSource.xsd"),
                new SchemaAssemblyInfo(Namespace, CommonAssembly, CommonSchemas + "General.DataModelBaseGeneral.xsd"),
                new SchemaAssemblyInfo(Namespace, CommonAssembly, CommonSchemas + "General.DataSourceBase.xsd"),
                new SchemaAssemblyInfo(Namespace, CommonAssembly, CommonSchemas + "General.ExtendedAnalysisDataSourceGeneral.xsd"),
                new SchemaAssemblyInfo(Namespace, CommonAssembly, CommonSchemas + "General.ResultRowBase.xsd"),
                new SchemaAssemblyInfo(Namespace, CommonAssembly, CommonSchemas + "CommonTypes.xsd"),
                new SchemaAssemblyInfo(Namespace, CommonAssembly, CommonSchemas + "LayoutUserConfiguration.xsd")
            };

            public override List<SchemaAssemblyInfo> GeneralRequiredSchemas
            {
                get { return GeneralSchemas; }
            }

            /// <summary>
            /// A new empty list on each read, because the test deserializes only general data and
            /// needs no calculated schemas.
            /// </summary>
            public override List<SchemaAssemblyInfo> CalculatedRequiredSchemas
            {
                get { return new List<SchemaAssemblyInfo>(); }
            }
        }

        /// <summary>
        /// Builds a view slot. Both arguments may be null; the fourth slot uses View(null, null)
        /// for an empty slot, and the test expects its shownViewId to come back null.
        /// </summary>
        private static viewUserSettingsContainerType View(string id, userSettingsType settings)
        {
            return new viewUserSettingsContainerType { shownViewId = id, userSettings = settings };
        }

        [Fact]
        public void SavedLayoutAndDataSourcesAreReadBackAndValidated()
        {
            // Each of the first three view slots holds a different userSettings subtype (chart,
            // heat map, result view), so the round trip checks that these derived types are
            // restored through the base-typed userSettings member. meltingStepNumberSpecified =
            // true follows the XmlSerializer convention where a value member with a Specified
            // companion is written only when the companion is true. Without it the melting step
            // would not be written and could not be read back as 2.
            var saved = new testDataModelGeneralType
            {
                layoutManagerUserSettings = new layoutConfigurationType
                {
                    numberOfShownViews = layoutConfigurationTypeNumberOfShownViews.ThreeViews,
                    splitterPosition = new splitterPositionType { mainSplitPositionRatio = 0.4f, topSplitPositionRatio = 0.5f, bottomSplitPositionRatio = 0.6f },
                    view1UserSettingsContainer = View("Curves", new lcChartUserSettingsType { selectedDyes = new[] { "FAM", "HEX" } }),
                    view2UserSettingsContainer = View("HeatMap", new heatMapUserSettings { showLegend = true, selectedDye = "FAM", selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Cq }),
                    view3UserSettingsContainer = View("ResultTable", new resultViewUserSettingsType { resultGridUserSettings = new gridUserSettingsType { xmlSettings = "<grid />" } }),
                    view4UserSettingsContainer = View(null, null)
                },
                meltingStepNumber = 2,
                meltingStepNumberSpecified = true,
                dataSource = new[]
                {
                    new extendedAnalysisDataSourceGeneralType { graphId = Guid.NewGuid().ToString(), colorArgb = -65536, excluded = true, dashStyle = dataSourceBaseTypeDashStyle.Dash, replicate = "A1" }
                }
            };
            // Serialize is called without extra types. Its root element becomes the only entry of
            // GeneralData, which is what DeserializeGeneralData reads.
            var moduleData = new ModuleData { GeneralData = new[] { XmlHelpers.Serialize(saved).DocumentElement } };

            // A new deserializer is used here, and the returned object is a separate instance
            // built from the XML.
            testDataModelGeneralType loaded = new TestDataModelDeserializer().DeserializeGeneralData(moduleData);

            Assert.Equal(layoutConfigurationTypeNumberOfShownViews.ThreeViews, loaded.layoutManagerUserSettings.numberOfShownViews);
            Assert.Equal(0.4f, loaded.layoutManagerUserSettings.splitterPosition.mainSplitPositionRatio);
            Assert.Equal(new[] { "FAM", "HEX" }, ((lcChartUserSettingsType)loaded.layoutManagerUserSettings.view1UserSettingsContainer.userSettings).selectedDyes);
            var heatMap = (heatMapUserSettings)loaded.layoutManagerUserSettings.view2UserSettingsContainer.userSettings;
            Assert.Equal(heatMapUserSettingsSelectedHeatMapType.Cq, heatMap.selectedHeatMapType);
            Assert.Equal("<grid />", ((resultViewUserSettingsType)loaded.layoutManagerUserSettings.view3UserSettingsContainer.userSettings).resultGridUserSettings.xmlSettings);
            Assert.Null(loaded.layoutManagerUserSettings.view4UserSettingsContainer.shownViewId);
            Assert.Equal(2, loaded.meltingStepNumber);
            Assert.Equal("A1", loaded.dataSource[0].replicate);
            Assert.Equal(dataSourceBaseTypeDashStyle.Dash, loaded.dataSource[0].dashStyle);

            // Data that does not fit the schemas (here a layout without its splitter positions) is
            // refused rather than read half.
            var layout = moduleData.GeneralData[0]["layoutManagerUserSettings", Namespace];
            layout.RemoveChild(layout["splitterPosition", Namespace]);
            // The test expects validation to stop the read: the outer exception is
            // InvalidOperationException and the schema error is its inner exception, not a partly
            // filled object.
            var error = Assert.Throws<InvalidOperationException>(() => new TestDataModelDeserializer().DeserializeGeneralData(moduleData));
            Assert.IsType<System.Xml.Schema.XmlSchemaValidationException>(error.InnerException);
        }
    }
}
