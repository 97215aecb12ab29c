/*
 * Covers several shell-side services. UIModule.Configure loads a sitemap and shell settings from a
 * temporary config file into the container, and channels pass a marked property of one view model
 * into a marked method of another. MvvmLookupService builds a view model by its [ViewModel] name
 * through an importing constructor. The last test covers the journal's forced overwrite of the
 * current entry.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.Configuration.Sources;
using Telvimex.LabCore.IoC;
using Telvimex.LabCore.UI.Modularity;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Messaging;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Services;
using Telvimex.LabCore.UI.Shell;
using Xunit;

namespace Telvimex.LabCore.UI.Tests
{
    public class OverviewModel
    {
        /// <summary>
        /// Read and written through the channel named "Selected".
        /// </summary>
        [Channel("Selected")]
        public string Selected { get; set; }
    }

    public class DetailsModel
    {
        public string Shown { get; private set; }

        /// <summary>
        /// AutoUpdate lets UpdateAutoChannels call this method with a parent's value for the same
        /// channel name.
        /// </summary>
        [Channel("Selected", AutoUpdate = true)]
        public void SetSelected(string selected)
        {
            Shown = selected;
        }
    }

    public class Clock
    {
    }

    [ViewModel("Samples")]
    public class LookedUpViewModel
    {
        /// <summary>
        /// The store is imported by the contract name "Internal", matching the named registration
        /// in the lookup test. Clock has no registration there, yet its lazy value must still
        /// resolve.
        /// </summary>
        [ImportingConstructor]
        public LookedUpViewModel([Import("Internal")] SampleStore store, Lazy<Clock> clock)
        {
            Store = store;
            Clock = clock;
        }

        public SampleStore Store { get; private set; }

        public Lazy<Clock> Clock { get; private set; }
    }

    public class ShellSupportTests
    {
        [Fact]
        public void UIModuleRegistersTheServicesAndTheConfiguredSitemapAndShellSettings()
        {
            // A unique name in the temp folder; the finally block deletes the file even when an
            // assertion fails.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            File.WriteAllText(path,
                "<configuration><configSections>" +
                "<section name=\"sitemap\" type=\"Telvimex.LabCore.UI.Navigation.Routing.SitemapSection, Telvimex.LabCore.UI\" />" +
                "<section name=\"shell\" type=\"Telvimex.LabCore.UI.Shell.ShellConfiguration, Telvimex.LabCore.UI\" />" +
                "</configSections>" +
                "<sitemap defaultChild=\"Archives\"><node segment=\"Home\" /><node segment=\"Archives\" defaultChild=\"List\"><node segment=\"List\" /><node segment=\"Details\" /></node></sitemap>" +
                "<shell hideNavigationBar=\"true\" />" +
                "</configuration>");
            try
            {
                var container = new UnityContainer();
                new UnityServiceContainer(container);
                container.RegisterInstance<IConfigurationSource>(new FileConfigurationSource(path));

                // Configure reads the registered configuration source, so that registration comes
                // first.
                new UIModule(container).Configure();

                Assert.NotNull(container.Resolve<INavigationService>());
                // Two resolves give the same instance, so the lookup service is held as one shared
                // instance.
                Assert.Same(container.Resolve<IMvvmLookupService>(), container.Resolve<IMvvmLookupService>());
                Assert.True(container.Resolve<ShellConfiguration>().HideNavigationBar);
                var root = container.Resolve<ISitemap>().RootNode;
                Assert.Equal(new[] { "Home", "Archives" }, root.ChildNodes.Select(n => n.Segment));
                // defaultChild picks Archives at the root although Home is listed first, and picks
                // List one level down.
                Assert.Equal("Archives", root.GetDefaultChildNode().Segment);
                Assert.Equal("List", root.ChildNodes[1].GetDefaultChildNode().Segment);
                // Child nodes point back to their parent: Details' parent is the Archives node
                // itself.
                Assert.Same(root.ChildNodes[1], root.ChildNodes[1].ChildNodes[1].ParentNode);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AChildPanelTakesTheAutoUpdatedChannelOfItsParentAndCanBeWrittenAndRead()
        {
            var overview = new OverviewModel { Selected = "sample 4" };
            var details = new DetailsModel();

            // Copies the overview's "Selected" value into the details model through its
            // auto-update method.
            ChannelHelper.UpdateAutoChannels(overview, details);
            Assert.Equal("sample 4", details.Shown);

            Assert.True(ChannelBuilder.TryWriteChannel(overview, "sample 5", "Selected"));
            string value;
            Assert.True(ChannelBuilder.TryReadChannel(overview, out value, "Selected"));
            Assert.Equal("sample 5", value);
            // A channel name the model doesn't declare fails quietly: false on write, null on
            // open.
            Assert.False(ChannelBuilder.TryWriteChannel(details, "x", "Other"));
            Assert.Null(ChannelBuilder.OpenChannel<string>(details, "Other"));
        }

        [Fact]
        public void LookupServiceMakesTheViewModelOfANameWithTheImportsOfItsConstructor()
        {
            var container = new UnityContainer();
            var locator = new UnityServiceContainer(container);
            var store = new SampleStore();
            container.RegisterInstance("Internal", store);
            // The lookup only considers the types this delegate returns.
            var lookup = new MvvmLookupService(locator, () => new[] { typeof(LookedUpViewModel) });

            object view, viewModel;
            Assert.True(lookup.TryResolveViewAndViewModel("Samples", GetType(), out view, out viewModel));

            var made = Assert.IsType<LookedUpViewModel>(viewModel);
            // No view is found for "Samples", so only the view model comes back.
            Assert.Null(view);
            Assert.Same(store, made.Store);
            Assert.NotNull(made.Clock.Value);
            // An unknown name gives false rather than an exception.
            Assert.False(lookup.TryResolveViewAndViewModel("Unknown", GetType(), out view, out viewModel));
        }

        [Fact]
        public void AForcedOverwriteMakesTheNextHistoryPointReplaceTheCurrentEntry()
        {
            var journal = new NavigationJournal();
            journal.AddHistoryPoint(new DelegateJournalEntry(d => new JournalExecutionResult(JournalExecutionStatus.Success)));
            var replaced = new DelegateJournalEntry(d => new JournalExecutionResult(JournalExecutionStatus.Success));
            journal.AddHistoryPoint(replaced);

            // Marks the current entry, replaced, to be overwritten by the next history point.
            journal.ForceOverwriteCurrentEntry();
            var current = new DelegateJournalEntry(d => new JournalExecutionResult(JournalExecutionStatus.Success));
            journal.AddHistoryPoint(current);

            // current took replaced's place, so one step back reaches the first entry and no
            // further.
            Assert.Same(current, journal.CurrentEntry);
            Assert.True(journal.CanGoBack);
            journal.GoBack();
            Assert.False(journal.CanGoBack);
        }
    }
}
