/*
 * Tests that a LayoutViewManager records which view sits in each slot, the number of shown views
 * and each view's settings in a UserConfigurationContainer, and that a second manager restores
 * them. ModuleViewFactory creates SettingsView controls in its work item and gives the heat map
 * and curve views default settings. The views hand their settings over through
 * IUserSettingsSupport. The test shows the default views with three slots and saves. It then edits
 * the saved heat map dye, restores into a new manager with a fresh factory, and uses HasChanged to
 * compare layouts before and after changing the view count.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Common.Controls.Charts;
using Telvimex.LC120.Infrastructure.Common.Controls.HeatMap;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;
using Telvimex.LC120.Infrastructure.Interface;
using Telvimex.LC120.Infrastructure.Interface.BusinessEntities;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Xunit;

namespace Telvimex.LC120.Infrastructure.Common.Tests
{
    public class LayoutViewManagerTests
    {
        /// <summary>An analysis view that keeps user settings, as the chart and heat map views do.</summary>
        public class SettingsView : UserControl, IUserSettingsSupport
        {
            /// <summary>
            /// Stored as given, without copying. GetUserSettings returns whatever object was last
            /// set here or passed to InitializeFromUserSettings.
            /// </summary>
            public ViewUserSettingsBase Settings { get; set; }

            public ViewUserSettingsBase GetUserSettings()
            {
                return Settings;
            }

            public void InitializeFromUserSettings(ViewUserSettingsBase viewUserSettings)
            {
                Settings = viewUserSettings;
            }
        }

        /// <summary>The views of a module, created in its work item as the modules' factories do.</summary>
        public class ModuleViewFactory : ViewFactoryBase
        {
            public ModuleViewFactory(WorkItem workItem, AnalyticalViewsControllerBase controller)
                : base(workItem, controller)
            {
            }

            /// <summary>
            /// Only three positions get a default, so the fourth container in the saved layout is
            /// expected to carry a null ShownViewId.
            /// </summary>
            public override Dictionary<ViewPosition, string> DefaultViews
            {
                get
                {
                    return new Dictionary<ViewPosition, string>
                    {
                        { ViewPosition.UpperLeft, "Curves" }, { ViewPosition.UpperRight, "HeatMap" }, { ViewPosition.LowerLeft, "Table" }
                    };
                }
            }

            /// <summary>
            /// These Ids are the keys that DefaultViews and CreateView use. The titles are display
            /// text only.
            /// </summary>
            protected override IEnumerable<ViewInfo> Views
            {
                get
                {
                    return new[]
                    {
                        new ViewInfo { Id = "Curves", Title = "Curves" }, new ViewInfo { Id = "HeatMap", Title = "Heat Map" },
                        new ViewInfo { Id = "Table", Title = "Table" }
                    };
                }
            }

            /// <summary>
            /// Every call adds a new SettingsView to the work item's SmartParts, which is why the
            /// test counts three smart parts after the three defaults are shown. "Table" gets no
            /// settings, so its GetUserSettings returns null.
            /// </summary>
            public override UserControl CreateView(string id)
            {
                var view = WorkItem.SmartParts.AddNew<SettingsView>();
                if (id == "HeatMap")
                {
                    view.Settings = new HeatMapUserSettings { SelectedDye = "FAM", SelectedHeatMapType = HeatMapType.Cq };
                }
                else if (id == "Curves")
                {
                    view.Settings = new LcChartUserSettings { SelectedDyes = new[] { "FAM" } };
                }

                return view;
            }

            /// <summary>
            /// Every view counts as available for any experiment, including the empty DimExperiment
            /// used in CreateFactory.
            /// </summary>
            public override bool IsViewAvailable(ViewInfo viewInfo, DimExperiment experiment)
            {
                return true;
            }
        }

        /// <summary>
        /// Each call makes a new child work item and factory, so the second manager builds its
        /// views without reusing the first one's smart parts.
        /// </summary>
        private static ModuleViewFactory CreateFactory()
        {
            var workItem = new WorkItem().WorkItems.AddNew<ControlledWorkItem<AnalyticalViewsControllerBase>>();
            var factory = new ModuleViewFactory(workItem, workItem.Controller);
            factory.InitializeAvailableViews(new DimExperiment());
            return factory;
        }

        [Fact]
        public void SavedLayoutIsRestoredWithItsViewsAndTheirSettings()
        {
            UserConfigurationContainer saved;
            using (var manager = new LayoutViewManager { Size = new System.Drawing.Size(600, 400) })
            {
                var factory = CreateFactory();
                manager.InitializeViews(factory);
                manager.ShowDefaultViews(factory);
                // Set after ShowDefaultViews, so the saved layout records three shown views.
                manager.NumberOfViews = ViewsCount.ThreeViews;
                saved = manager.GetUserSettings();
                // One smart part per default view: Curves, HeatMap and Table.
                Assert.Equal(3, factory.WorkItem.SmartParts.Count);
            }

            Assert.Equal(ViewsCount.ThreeViews, saved.NumberOfShownViews);
            Assert.Equal("Curves", saved.View1UserSettingsContainer.ShownViewId);
            Assert.Equal("HeatMap", saved.View2UserSettingsContainer.ShownViewId);
            Assert.Equal("Table", saved.View3UserSettingsContainer.ShownViewId);
            Assert.Null(saved.View4UserSettingsContainer.ShownViewId);
            Assert.Equal("FAM", ((HeatMapUserSettings)saved.View2UserSettingsContainer.UserSettings).SelectedDye);

            // The heat map was set to another dye before saving; a new view gets that setting back.
            ((HeatMapUserSettings)saved.View2UserSettingsContainer.UserSettings).SelectedDye = "HEX";
            using (var manager = new LayoutViewManager { Size = new System.Drawing.Size(600, 400) })
            {
                manager.InitializeFromUserSettings(saved, CreateFactory());
                UserConfigurationContainer restored = manager.GetUserSettings();

                // False because the restored layout matches the saved one, including the edited
                // dye, which SettingsView keeps as the object it was given.
                Assert.False(restored.HasChanged(saved));
                Assert.Equal("HEX", ((HeatMapUserSettings)restored.View2UserSettingsContainer.UserSettings).SelectedDye);

                // Changing only the view count is enough for HasChanged to report a difference
                // from the saved layout.
                manager.NumberOfViews = ViewsCount.FourViews;
                Assert.True(manager.GetUserSettings().HasChanged(saved));
            }
        }
    }
}
