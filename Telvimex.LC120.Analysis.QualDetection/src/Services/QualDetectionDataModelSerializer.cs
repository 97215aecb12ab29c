/*
 * Turns a QualDetectionDataModel into generated schema objects for two sections: a general section
 * with data-source display data, settings and layout user configuration, and a calculated section
 * with per-data-source results. The explicit interface Serialize forwards to the inherited
 * Serialize, and this class supplies the two section builders as overrides of the base serializer.
 * Both builders walk the same DataSource collection in the same order and write the same GraphId
 * string, which ties each calculated record to its general record. Nullable model values become a
 * schema value plus a matching ...Specified flag. Enum values without a schema counterpart raise
 * InvalidOperationException.
 */
using Telvimex.LC120.Analysis.QualDetection.DataModel;
using Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionCalculated;
using Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral;
using Telvimex.LC120.Infrastructure.Common.Analysis;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.Grids;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using ConstantDashStyle = Telvimex.LC120.Analysis.QualDetection.DataModel.Schemas.QualDetectionGeneral.dataSourceBaseTypeDashStyle;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telvimex.LC120.Analysis.QualDetection.Services
{
    /// <summary>
    /// The generic arguments tie the base serializer to this module's model, data source, settings,
    /// gene and sample settings types, and to the general and calculated schema root types that the
    /// two overrides return.
    /// </summary>
    public class QualDetectionDataModelSerializer : 
        AnalysisDataModelSerializer<QualDetectionDataModel, QualDetectionDataSource, QualDetectionSettings, QualDetectionGeneSettings, QualDetectionSampleSettings, qualDetectionDataModelGeneralType, qualDetectionDataModelCalculatedType>,
        IQualDetectionDataModelSerializer
    {
        /// <summary>
        /// This explicit interface implementation is only reachable through an
        /// IQualDetectionDataModelSerializer reference. It adds no logic and returns whatever
        /// ModuleData the inherited Serialize builds from the same model.
        /// </summary>
        ModuleData IQualDetectionDataModelSerializer.Serialize(QualDetectionDataModel dataModel)
        {
            return this.Serialize(dataModel);
        }

        #region General Data

        /// <summary>
        /// Builds the general section. Data sources are converted first, and the null checks on
        /// Settings and LayoutManagerUserSettings come later. Any failing check throws, so no
        /// partly filled general object is returned.
        /// </summary>
        protected override qualDetectionDataModelGeneralType GetGeneralData(QualDetectionDataModel dataModel)
        {
            var generalTyp = new qualDetectionDataModelGeneralType();

            var dataSource = new List<qualDetectionDataSourceGeneralType>();

            // The array keeps the model's enumeration order. An empty DataSource gives an empty
            // array rather than null.
            foreach (var ds in dataModel.DataSource)
            {
                dataSource.Add(this.GetDataSourceGeneralData(ds));
            }

            generalTyp.dataSource = dataSource.ToArray();

            if(dataModel.Settings == null)
            {
                throw new InvalidOperationException("Qual Detection data model settings have to be available.");
            }

            generalTyp.settings = this.GetGeneralSettings(dataModel.Settings);

            // This flag is cleared for every model, so meltingStepNumber is always marked absent
            // whatever it holds.
            generalTyp.meltingStepNumberSpecified = false;

            // InternalControlDye is copied without any check or mapping.
            generalTyp.internalControlDye = dataModel.InternalControlDye;
           
            if(dataModel.LayoutManagerUserSettings == null)
            {
                throw new InvalidOperationException("Qual Detection user settings have to be available.");
            }

            generalTyp.layoutManagerUserSettings = this.GetUserConfiguration(dataModel.LayoutManagerUserSettings);

            return generalTyp;
        }

        /// <summary>
        /// Copies the display properties of one data source into the general schema type. The dash
        /// style is mapped and may throw on an unknown value, and the optional gene type is written
        /// together with its Specified flag.
        /// </summary>
        private qualDetectionDataSourceGeneralType GetDataSourceGeneralData(QualDetectionDataSource dataSource)
        {
            var dataSourceTyp = new qualDetectionDataSourceGeneralType();

            dataSourceTyp.colorArgb = dataSource.ColorArgb;

            dataSourceTyp.dashStyle = this.MapDashStyle(dataSource.DashStyle);

            dataSourceTyp.excluded = dataSource.Excluded;
            
            // GraphId is written as its default ToString form. GetDataSourceCalculatedData writes
            // the identical string, and that shared string is the only field linking a source's
            // general and calculated records.
            dataSourceTyp.graphId = dataSource.GraphId.ToString();
            
            dataSourceTyp.replicate = dataSource.Replicate;
            
            // When GeneType is null, only geneTypeSpecified is set to false. geneType keeps its
            // default value and is marked absent.
            if (dataSource.GeneType != null)
            {
                dataSourceTyp.geneType = this.MapGeneType(dataSource.GeneType.Value);
                dataSourceTyp.geneTypeSpecified = true;
            }
            else
            {
                dataSourceTyp.geneTypeSpecified = false;
            }
            
            return dataSourceTyp;
        }
        /// <summary>
        /// Converts one gene's settings. The three optional thresholds CqMax, EPFMin and SlopeMin
        /// each use the value-plus-Specified pattern. For example, CqMax = 35 gives cqMax = 35 and
        /// cqMaxSpecified = true, while a null CqMax leaves cqMax at its default and cqMaxSpecified
        /// false.
        /// </summary>
        private qualDetectionGeneSettingsGeneralType GetGeneralGeneSettings(QualDetectionGeneSettings geneSettings)
        {
            var geneSettingsTyp = new qualDetectionGeneSettingsGeneralType();

            if (geneSettings.CqMax != null)
            {
                geneSettingsTyp.cqMax = geneSettings.CqMax.Value;
                geneSettingsTyp.cqMaxSpecified = true;
            }
            else
            {
                geneSettingsTyp.cqMaxSpecified = false;
            }
            
            if (geneSettings.EPFMin != null)
            {
                geneSettingsTyp.epfMin = geneSettings.EPFMin.Value;
                geneSettingsTyp.epfMinSpecified = true;
            }
            else
            {
                geneSettingsTyp.epfMinSpecified = false;
            }

            geneSettingsTyp.geneName = geneSettings.GeneName;

            // Id is stored as its ToString form, the same way GraphId is stored for data sources.
            geneSettingsTyp.id = geneSettings.Id.ToString();

            geneSettingsTyp.removed = geneSettings.Removed;

            if (geneSettings.SlopeMin != null)
            {
                geneSettingsTyp.slopeMin = geneSettings.SlopeMin.Value;
                geneSettingsTyp.slopeMinSpecified = true;
            }
            else
            {
                geneSettingsTyp.slopeMinSpecified = false;
            }

            // InternalControl is copied directly; unlike the thresholds it has no Specified flag.
            geneSettingsTyp.internalControl = geneSettings.InternalControl;
            return geneSettingsTyp;
        }
        #endregion

        #region Settings and Calculated Data

        /// <summary>
        /// Converts gene settings first and then sample settings, each into an array in source
        /// order. Both collections must be non-null, because a foreach over null throws
        /// NullReferenceException. Empty collections give empty arrays.
        /// </summary>
        private qualDetectionSettingsGeneralType GetGeneralSettings(QualDetectionSettings settings)
        {
            var settingsTyp = new qualDetectionSettingsGeneralType();

            var geneSettings = new List<qualDetectionGeneSettingsGeneralType>();

            foreach (var gene in settings.GeneSettings)
            {
                geneSettings.Add(this.GetGeneralGeneSettings(gene));
            }

            settingsTyp.geneSettings = geneSettings.ToArray();

            var sampleSettings = new List<sampleSettingsType>();

            foreach (var sample in settings.SampleSettings)
            {
                sampleSettings.Add(this.GetGeneralSampleSettings(sample));
            }

            settingsTyp.sampleSettings = sampleSettings.ToArray();
            return settingsTyp;
        }

        /// <summary>
        /// Only the sample name and its removed flag are carried into the schema; nothing else from
        /// the sample settings is written.
        /// </summary>
        private sampleSettingsType GetGeneralSampleSettings(QualDetectionSampleSettings sampleSettings)
        {
            return new sampleSettingsType()
                       {
                           removed = sampleSettings.Removed,
                           sampleName = sampleSettings.SampleName
                       };
        }
        /// <summary>
        /// Converts one data source's computed results. Call, Cq, EPF, Slope, Standard and
        /// CombinedResult are optional and each is paired with a Specified flag. EditedCall is
        /// copied directly, and the failure flags are flattened into a single string.
        /// </summary>
        private qualDetectionDataSourceCalculatedType GetDataSourceCalculatedData(QualDetectionDataSource dataSource)
        {
            var dataSourceTyp = new qualDetectionDataSourceCalculatedType();

            if (dataSource.Call != null)
            {
                // MapCallValue throws for a call value it does not list, which aborts
                // serialization of the whole model.
                dataSourceTyp.call = this.MapCallValue(dataSource.Call.Value);
                dataSourceTyp.callSpecified = true;
            }
            else
            {
                dataSourceTyp.callSpecified = false;
            }
            
            if (dataSource.Cq != null)
            {
                dataSourceTyp.cq = dataSource.Cq.Value;
                dataSourceTyp.cqSpecified = true;
            }
            else
            {
                dataSourceTyp.cqSpecified = false;
            }
            
            dataSourceTyp.editedCall = dataSource.EditedCall;
            
            if (dataSource.EPF != null)
            {
                dataSourceTyp.epf = dataSource.EPF.Value;
                dataSourceTyp.epfSpecified = true;
            }
            else
            {
                dataSourceTyp.epfSpecified = false;
            }

            // MapFailures turns a null FailureType into an empty string. A non-null value is
            // written as space-separated flag names, so this field is never null.
            dataSourceTyp.failureType = this.MapFailures(dataSource.FailureType);

            dataSourceTyp.graphId = dataSource.GraphId.ToString();

            if (dataSource.Slope != null)
            {
                dataSourceTyp.slope = dataSource.Slope.Value;
                dataSourceTyp.slopeSpecified = true;
            }
            else
            {
                dataSourceTyp.slopeSpecified = false;
            }

            if (dataSource.Standard != null)
            {
                dataSourceTyp.standard = dataSource.Standard.Value;
                dataSourceTyp.standardSpecified = true;
            }
            else
            {
                dataSourceTyp.standardSpecified = false;
            }
            
            // combinedResultSpecified is set before the mapping call. If MapCombinedResult throws,
            // the half-filled object is discarded with the exception.
            if (dataSource.CombinedResult != null)
            {
                dataSourceTyp.combinedResultSpecified = true;
                dataSourceTyp.combinedResult = this.MapCombinedResult(dataSource.CombinedResult.Value);
            }
            else
            {
                dataSourceTyp.combinedResultSpecified = false;
            }
            return dataSourceTyp;
        }

        /// <summary>
        /// Builds the calculated section by converting each data source in the same order
        /// GetGeneralData uses. The index and graphId of each entry match its general counterpart.
        /// </summary>
        protected override qualDetectionDataModelCalculatedType GetCalculatedData(QualDetectionDataModel dataModel)
        {
            var calculatedTyp = new qualDetectionDataModelCalculatedType();

            var dataSource = new List<qualDetectionDataSourceCalculatedType>();

            foreach (var ds in dataModel.DataSource)
            {
                dataSource.Add(this.GetDataSourceCalculatedData(ds));
            }

            calculatedTyp.dataSource = dataSource.ToArray();
            return calculatedTyp;
        }

        #endregion

        #region User Configuration

        /// <summary>
        /// All four view containers are translated whatever NumberOfShownViews says. Each container
        /// must therefore be non-null, because GetViewUserSettings reads ShownViewId from it
        /// without a check.
        /// </summary>
        private layoutConfigurationType GetUserConfiguration(UserConfigurationContainer userConfigurationContainer)
        {
            return new layoutConfigurationType
                       {
                           numberOfShownViews = this.GetViewsCount(userConfigurationContainer.NumberOfShownViews),
                           splitterPosition = this.GetSplitterPositions(userConfigurationContainer.SplitterPositions),
                           view1UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View1UserSettingsContainer),
                           view2UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View2UserSettingsContainer),
                           view3UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View3UserSettingsContainer),
                           view4UserSettingsContainer = this.GetViewUserSettings(userConfigurationContainer.View4UserSettingsContainer)
                       };
        }

        /// <summary>
        /// Maps the five view counts one to one. Any other value, such as an integer cast into
        /// ViewsCount, throws InvalidOperationException.
        /// </summary>
        private layoutConfigurationTypeNumberOfShownViews GetViewsCount(ViewsCount viewsCount)
        {
            switch (viewsCount)
            {
                case ViewsCount.None:
                    return layoutConfigurationTypeNumberOfShownViews.None;
                case ViewsCount.OneView:
                    return layoutConfigurationTypeNumberOfShownViews.OneView;
                case ViewsCount.TwoViews:
                    return layoutConfigurationTypeNumberOfShownViews.TwoViews;
                case ViewsCount.ThreeViews:
                    return layoutConfigurationTypeNumberOfShownViews.ThreeViews;
                case ViewsCount.FourViews:
                    return layoutConfigurationTypeNumberOfShownViews.FourViews;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown views count '{0}'.", viewsCount));
            }
        }

        /// <summary>
        /// The three split ratios are copied unchanged, with no range check or normalisation.
        /// </summary>
        private splitterPositionType GetSplitterPositions(SplitterPositions splitterPositions)
        {
            return new splitterPositionType
                       {
                           bottomSplitPositionRatio = splitterPositions.BottomSplitPositionRatio,
                           mainSplitPositionRatio = splitterPositions.MainSplitPositionRatio,
                           topSplitPositionRatio = splitterPositions.TopSplitPositionRatio
                       };
        }

        /// <summary>
        /// Dispatches on the runtime type of the view's user settings. The tests run in order, so
        /// an object that passes more than one is handled by the first matching branch. Null user
        /// settings leave container.userSettings unset without error. Any other non-null type
        /// throws InvalidOperationException naming that type.
        /// </summary>
        private viewUserSettingsContainerType GetViewUserSettings(ViewUserSettingsContainer viewUserSettings)
        {
            var container = new viewUserSettingsContainerType();

            container.shownViewId = viewUserSettings.ShownViewId;

            var userSettings = viewUserSettings.UserSettings;
            if (userSettings is GridUserSettings)
            {
                container.userSettings = this.TranslateGridUserSettings(userSettings);
            }
            else if (userSettings is HeatMapUserSettings)
            {
                container.userSettings = this.TranslateHeatMapUserSettings(userSettings);
            }
            else if (userSettings is LcChartUserSettings)
            {
                container.userSettings = this.TranslateLcChartUserSettings(userSettings);
            }
            else if (userSettings != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "User settings type '{0}' is not supported.", userSettings.GetType()));
            }

            return container;
        }

        /// <summary>
        /// The cast relies on GetViewUserSettings having already confirmed the type; any other
        /// caller passing a different settings type gets an InvalidCastException. Only XmlSettings
        /// is carried over.
        /// </summary>
        private gridUserSettingsType TranslateGridUserSettings(ViewUserSettingsBase userSettings)
        {
            var gridUserSettings = (GridUserSettings) userSettings;
            return new gridUserSettingsType { xmlSettings = gridUserSettings.XmlSettings };
        }

        /// <summary>
        /// Copies the legend flag and selected dye and maps the heat map type. Two schema names
        /// differ from the model names: EPF becomes Epf and ClusterGroup becomes Group. An unlisted
        /// type throws before the object is returned.
        /// </summary>
        private heatMapUserSettings TranslateHeatMapUserSettings(ViewUserSettingsBase userSettings)
        {
            var heatMapSettings = (HeatMapUserSettings)userSettings;

            var translatedSettings = new heatMapUserSettings();
            translatedSettings.showLegend = heatMapSettings.ShowLegend;
            translatedSettings.selectedDye = heatMapSettings.SelectedDye;

            switch (heatMapSettings.SelectedHeatMapType)
            {
                case HeatMapType.Cq:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Cq;
                    break;
                case HeatMapType.Call:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Call;
                    break;
                case HeatMapType.Concentration:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Concentration;
                    break;
                case HeatMapType.EPF:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Epf;
                    break;
                case HeatMapType.ClusterGroup:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Group;
                    break;
                case HeatMapType.TmCount:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.TmCount;
                    break;
                case HeatMapType.Failure:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Failure;
                    break;
                case HeatMapType.CombinedCall:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.CombinedCall;
                    break;
                case HeatMapType.Custom:
                    translatedSettings.selectedHeatMapType = heatMapUserSettingsSelectedHeatMapType.Custom;
                    break;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown heat map type '{0}'.", heatMapSettings.SelectedHeatMapType));
            }

            return translatedSettings;
        }

        /// <summary>
        /// Only SelectedDyes is carried over; the value is assigned as is rather than rebuilt.
        /// </summary>
        private lcChartUserSettingsType TranslateLcChartUserSettings(ViewUserSettingsBase userSettings)
        {
            var userSettingsLocal = (LcChartUserSettings)userSettings;
            return new lcChartUserSettingsType { selectedDyes = userSettingsLocal.SelectedDyes };
        }

        #endregion

        #region Mapping

        /// <summary>
        /// All six members of System.Drawing.Drawing2D.DashStyle are mapped to their like-named
        /// schema values. The default branch is reached only by out-of-range values cast into the
        /// enum.
        /// </summary>
        private dataSourceBaseTypeDashStyle MapDashStyle(System.Drawing.Drawing2D.DashStyle dashStyle)
        {
            switch (dashStyle)
            {
                case System.Drawing.Drawing2D.DashStyle.Solid:
                    return ConstantDashStyle.Solid;
                case System.Drawing.Drawing2D.DashStyle.Custom:
                    return ConstantDashStyle.Custom;
                case System.Drawing.Drawing2D.DashStyle.Dash:
                    return ConstantDashStyle.Dash;
                case System.Drawing.Drawing2D.DashStyle.DashDot:
                    return ConstantDashStyle.DashDot;
                case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                    return ConstantDashStyle.DashDotDot;
                case System.Drawing.Drawing2D.DashStyle.Dot:
                    return ConstantDashStyle.Dot;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown dash style '{0}'.", dashStyle));
            }
        }

        /// <summary>
        /// Maps the four call outcomes by name. Anything else throws, so a new CallValues member
        /// has to be added here before it can be serialized.
        /// </summary>
        private callType MapCallValue(CallValues call)
        {
            switch (call)
            {
                case CallValues.Positive:
                    return callType.Positive;
                case CallValues.Negative:
                    return callType.Negative;
                case CallValues.Invalid:
                    return callType.Invalid;
                case CallValues.NotAvailable:
                    return callType.NotAvailable;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown call '{0}'.", call));
            }
        }

        /// <summary>
        /// Only InternalControl and Target are accepted; every other gene type value throws.
        /// </summary>
        private geneTypeType MapGeneType(GeneType geneType)
        {
            switch (geneType)
            {
                case GeneType.InternalControl:
                    return geneTypeType.InternalControl;
                case GeneType.Target:
                    return geneTypeType.Target;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown gene type '{0}'.", geneType));
            }
        }

        /// <summary>
        /// Maps the four combined results by name, with the same throw for any value outside them.
        /// </summary>
        private combinedResultTypeType MapCombinedResult(CombinedResult combinedResult)
        {
            switch (combinedResult)
            {
                case CombinedResult.Inconsistent:
                    return combinedResultTypeType.Inconsistent;
                case CombinedResult.Invalid:
                    return combinedResultTypeType.Invalid;
                case CombinedResult.Negative:
                    return combinedResultTypeType.Negative;
                case CombinedResult.Positive:
                    return combinedResultTypeType.Positive;
                default:
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Unknown combined result '{0}'.", combinedResult));
            }
        }
        
        /// <summary>
        /// Flattens the failure flags into space-separated names in the fixed order of the checks
        /// below, not in bit order. For example, MaxCqForPositive | NegIsPositive gives
        /// "MaxCqForPositive NegIsPositive". A null value gives "". A non-null value with none of
        /// the nine tested flags gives "None". Bits outside those nine add nothing to the string.
        /// </summary>
        private string MapFailures(FailureTypes? failure)
        {
            var failures = new List<string>();
            if (failure != null)
            {
                if (failure.Value.HasFlag(FailureTypes.InconsistentCombinedCall))
                {
                    failures.Add(FailureTypes.InconsistentCombinedCall.ToString());
                }

                if (failure.Value.HasFlag(FailureTypes.MaxCqForPositive))
                {
                    failures.Add(FailureTypes.MaxCqForPositive.ToString());
                }

                if (failure.Value.HasFlag(FailureTypes.MinCqForNRC))
                {
                    failures.Add(FailureTypes.MinCqForNRC.ToString());
                }

                if (failure.Value.HasFlag(FailureTypes.MinCqForNegative))
                {
                    failures.Add(FailureTypes.MinCqForNegative.ToString());
                }

                if (failure.Value.HasFlag(FailureTypes.NRCIsPositive))
                {
                    failures.Add(FailureTypes.NRCIsPositive.ToString());
                }

                if (failure.Value.HasFlag(FailureTypes.NegIsPositive))
                {
                    failures.Add(FailureTypes.NegIsPositive.ToString());
                }

                if (failure.Value.HasFlag(FailureTypes.PosIsNegative))
                {
                    failures.Add(FailureTypes.PosIsNegative.ToString());
                }

                if (failure.Value.HasFlag(FailureTypes.StandardIsNegative))
                {
                    failures.Add(FailureTypes.StandardIsNegative.ToString());
                }

                if (failure.Value.HasFlag(FailureTypes.InconsistentReplicateGroupCallViolation))
                {
                    failures.Add(FailureTypes.InconsistentReplicateGroupCallViolation.ToString());
                }

                // This fallback sits inside the non-null branch, so "None" is written only for a
                // present value with no recognised flag. A null failure still produces an empty
                // string.
                if (!failures.Any())
                {
                    failures.Add(FailureTypes.None.ToString());
                }
            }

            // string.Join over an empty list returns an empty string, which is the result for a
            // null FailureType.
            return string.Join(" ", failures);

        }

        #endregion
    }
}
