/*
 * Builds a NavigationService over a Unity-backed container holding one SampleStore and a sitemap
 * root/Routine/Samples, with SamplesController registered. A request by segment resolves to its
 * full route. The action gets request parameters by name and the store through [Resolve], and
 * [Parameter] properties of the returned view model are filled from the request. RecordingTarget
 * stands in for the shell, storing the shown model and journaling entries that restore it, so back
 * navigation can be observed. The last tests drive NavigationJournal directly.
 */
using System.Collections.Generic;
using Microsoft.Practices.Unity;
using Telvimex.LabCore.IoC;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Navigation.Controllers;
using Telvimex.LabCore.UI.Navigation.Journaling;
using Telvimex.LabCore.UI.Navigation.Routing;
using Telvimex.LabCore.UI.Parameterization;
using Xunit;

namespace Telvimex.LabCore.UI.Tests
{
    public class SampleStore
    {
        public string Name = "store";
    }

    public class SampleViewModel
    {
        public SampleViewModel(SampleStore store)
        {
            Store = store;
        }

        public SampleStore Store { get; private set; }

        /// <summary>
        /// Filled from the request parameter "SampleId" and converted from text, so "42" becomes
        /// 42.
        /// </summary>
        [Parameter("SampleId")]
        public int SelectedId { get; set; }

        public string Filter { get; set; }
    }

    [Controller("Samples")]
    public class SamplesController : Controller
    {
        /// <summary>
        /// filter is bound from the request parameter of that name; store comes from the container,
        /// so it is the instance CreateService registered.
        /// </summary>
        public IActionResult GetSamplesView(string filter, [Resolve] SampleStore store)
        {
            return View(typeof(object)).WithViewModel(new SampleViewModel(store) { Filter = filter });
        }
    }

    /// <summary>Shows what the service presents and journals it, as the shell's panel manager does.</summary>
    internal class RecordingTarget : INavigationTarget
    {
        private readonly INavigationJournal journal;

        public RecordingTarget(INavigationJournal journal)
        {
            this.journal = journal;
        }

        public object Shown { get; private set; }

        /// <summary>
        /// The model is captured in the journal entry, so executing the entry later shows the same
        /// object again.
        /// </summary>
        public void SetContent(IPresentationData presentationData, NavigationContext context)
        {
            var viewModel = presentationData.Model;
            Shown = viewModel;
            var entry = new DelegateJournalEntry(direction =>
            {
                Shown = viewModel;
                return new JournalExecutionResult(JournalExecutionStatus.Success);
            });
            // A journaled request adds a history point; otherwise the current entry is replaced
            // and no back step appears.
            if (context.Request.IsJournaled)
            {
                journal.AddHistoryPoint(entry);
            }
            else
            {
                journal.OverrideCurrentEntry(entry);
            }
        }
    }

    public class NavigationTests
    {
        private static NavigationService CreateService(out SampleStore store)
        {
            var unity = new UnityContainer();
            var container = new UnityServiceContainer(unity);
            store = new SampleStore();
            container.RegisterInstance(store, null);
            // Samples sits under Routine, so a request for "Samples" resolves to
            // "Routine/Samples".
            var sitemap = new SitemapNode("root").Add(new SitemapNode("Routine").Add(new SitemapNode("Samples")));
            container.RegisterInstance<ISitemap>(new Sitemap(sitemap), null);
            var factory = new ControllerFactory(container);
            factory.RegisterController(typeof(SamplesController));
            // The same container supplies controllers, their resolved arguments and the sitemap.
            return new NavigationService(factory, container, new NavigationJournal());
        }

        [Fact]
        public void NavigatingToARouteBuildsControllerAndViewModelWithTheRequestData()
        {
            SampleStore store;
            var service = CreateService(out store);

            var response = service.GetResource(Request.For("Samples").WithParameter("filter", "open").WithParameter("SampleId", "42"));

            Assert.Equal(ResponseStatus.Successful, response.MetaData.Status);
            Assert.Equal("Routine/Samples", response.Context.Route.Path);
            Assert.IsType<SamplesController>(response.Context.Controller);
            var viewModel = Assert.IsType<SampleViewModel>(response.PresentationData.Model);
            Assert.Equal("open", viewModel.Filter);
            Assert.Equal(42, viewModel.SelectedId);
            Assert.Same(store, viewModel.Store);
        }

        [Fact]
        public void ARouteWithoutControllerIsNotFound()
        {
            SampleStore store;
            var service = CreateService(out store);

            // No node or controller exists for this route, so the response is NotFound rather than
            // an exception.
            var response = service.GetResource(Request.For("Routine/Unknown"));

            Assert.Equal(ResponseStatus.NotFound, response.MetaData.Status);
        }

        [Fact]
        public void BackNavigationThroughTheJournalRestoresThePreviousViewModel()
        {
            SampleStore store;
            var service = CreateService(out store);
            // The target journals into the service's own journal, so CanGoBack on the service
            // reflects what the target recorded.
            var target = new RecordingTarget(service.NavigationSubservices.NavigationJournal);
            service.NavigationSubservices.Targets.Add(target);

            service.Navigate(Request.For("Samples").WithParameter("filter", "first"));
            var first = target.Shown;
            service.Navigate(Request.For("Samples").WithParameter("filter", "second"));
            Assert.NotSame(first, target.Shown);
            Assert.True(service.CanGoBack);

            IJournalExecutionResult result = null;
            // The assertions read result straight after this call, so the callback is expected to
            // run before BeginGoBack returns.
            service.BeginGoBack(r => result = r);

            Assert.Equal(JournalExecutionStatus.Success, result.Status);
            Assert.Same(first, target.Shown);
            // Back on the first entry: there is no further back step, and one step forward.
            Assert.False(service.CanGoBack);
            Assert.True(service.CanGoForward);
        }

        [Fact]
        public void ANewHistoryPointDropsTheForwardEntriesAndDisposesThem()
        {
            var journal = new NavigationJournal();
            var disposed = new List<string>();
            // Each entry adds its name to disposed when it is disposed.
            System.Func<string, IJournalEntry> entry = name => new DisposableDelegateJournalEntry(
                d => new JournalExecutionResult(JournalExecutionStatus.Success), d => disposed.Add(name));
            journal.AddHistoryPoint(entry("a"));
            journal.AddHistoryPoint(entry("b"));
            journal.GoBack();

            // Having gone back from b to a, adding c discards the forward entry b and disposes it,
            // while a stays behind c.
            journal.AddHistoryPoint(entry("c"));

            Assert.Equal(new[] { "b" }, disposed);
            Assert.False(journal.CanGoForward);
            Assert.True(journal.CanGoBack);
        }

        [Fact]
        public void AFailedEntryLeavesTheJournalWhereItWas()
        {
            var journal = new NavigationJournal();
            journal.AddHistoryPoint(new DelegateJournalEntry(d => new JournalExecutionResult(JournalExecutionStatus.Fail)));
            journal.AddHistoryPoint(new DelegateJournalEntry(d => new JournalExecutionResult(JournalExecutionStatus.Success)));

            var result = journal.GoBack();

            // The entry's Fail surfaces as Error, and the journal stays on the second entry: back
            // is still possible and nothing lies forward.
            Assert.Equal(JournalExecutionStatus.Error, result.Status);
            Assert.True(journal.CanGoBack);
            Assert.False(journal.CanGoForward);
        }

        [Fact]
        public void RevertingToASavePointDropsTheHistoryPointsAddedSince()
        {
            var journal = new NavigationJournal();
            System.Func<IJournalEntry> entry = () => new DelegateJournalEntry(d => new JournalExecutionResult(JournalExecutionStatus.Success));
            journal.AddHistoryPoint(entry());
            var savePoint = journal.CreateSavePoint();
            journal.AddHistoryPoint(entry());
            journal.AddHistoryPoint(entry());

            // Drops the history points added after the save point; afterwards exactly one step
            // back succeeds.
            journal.RevertHistoryBeforeSavePoint(savePoint);

            Assert.Equal(JournalExecutionStatus.Success, journal.GoBack().Status);
            Assert.False(journal.CanGoBack);
        }
    }
}
