using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvimex.LC120.Infrastructure.Common.Controls.LayoutView.Settings;

namespace Telvimex.LC120.Infrastructure.Common.Controls.LayoutView
{
    /// <summary>
    /// Lays out up to four <see cref="View"/>s in two rows of two: the first and second view in
    /// the upper row, the third and fourth in the lower one. One view shows the first only, two
    /// views the upper row, three views the upper row and the third. Each view lets the user pick
    /// which of the factory's views it shows, and can be toggled to fill the whole manager.
    /// The layout (view count, splitters, shown views and their user settings) is read and
    /// restored through <see cref="UserConfigurationContainer"/>.
    /// </summary>
    public class LayoutViewManager : ControlKit.LcUserControl
    {
        #region Fields

        private const float DefaultSplitRatio = 0.5f;

        private readonly SplitContainer mainSplit;
        private readonly SplitContainer topSplit;
        private readonly SplitContainer bottomSplit;

        private View[] views = new View[0];
        private IViewFactory viewFactory;
        private ViewsCount numberOfViews = ViewsCount.FourViews;
        private View maximizedView;

        private float mainSplitRatio = DefaultSplitRatio;
        private float topSplitRatio = DefaultSplitRatio;
        private float bottomSplitRatio = DefaultSplitRatio;

        /// <summary>
        /// Set while the splitters are placed from the ratios, so that this does not count as the
        /// user moving them.
        /// </summary>
        private bool placingSplitters;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LayoutViewManager"/> class.
        /// </summary>
        public LayoutViewManager()
        {
            mainSplit = CreateSplit(Orientation.Horizontal);
            topSplit = CreateSplit(Orientation.Vertical);
            bottomSplit = CreateSplit(Orientation.Vertical);
            mainSplit.Panel1.Controls.Add(topSplit);
            mainSplit.Panel2.Controls.Add(bottomSplit);
            Controls.Add(mainSplit);

            mainSplit.SplitterMoved += (sender, e) => mainSplitRatio = ReadRatio(mainSplit, mainSplitRatio);
            topSplit.SplitterMoved += (sender, e) => topSplitRatio = ReadRatio(topSplit, topSplitRatio);
            bottomSplit.SplitterMoved += (sender, e) => bottomSplitRatio = ReadRatio(bottomSplit, bottomSplitRatio);

            UpdateLayout();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the number of shown views.
        /// </summary>
        public ViewsCount NumberOfViews
        {
            get { return numberOfViews; }
            set
            {
                numberOfViews = value;
                UpdateLayout();
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates the four views, each offering the views of the specified factory. Views shown
        /// before are closed.
        /// </summary>
        /// <param name="viewFactory">The view factory; its available views must be initialized.</param>
        public void InitializeViews(IViewFactory viewFactory)
        {
            if (viewFactory == null)
            {
                throw new ArgumentNullException("viewFactory");
            }

            RemoveViews();

            var newViews = new View[4];
            for (int i = 0; i < newViews.Length; i++)
            {
                newViews[i] = new View(viewFactory) { Dock = DockStyle.Fill };
            }

            this.viewFactory = viewFactory;
            views = newViews;
            foreach (View view in views)
            {
                view.NewViewRequested += ViewNewViewRequested;
                view.ToggleFullWorkspace += ViewToggleFullWorkspace;
            }

            topSplit.Panel1.Controls.Add(views[(int)ViewPosition.First]);
            topSplit.Panel2.Controls.Add(views[(int)ViewPosition.Second]);
            bottomSplit.Panel1.Controls.Add(views[(int)ViewPosition.Third]);
            bottomSplit.Panel2.Controls.Add(views[(int)ViewPosition.Fourth]);
            UpdateLayout();
        }

        /// <summary>
        /// Shows the default views of the specified factory in their positions.
        /// </summary>
        /// <param name="viewFactory">The view factory.</param>
        public void ShowDefaultViews(IViewFactory viewFactory)
        {
            EnsureViews(viewFactory);

            foreach (KeyValuePair<ViewPosition, string> defaultView in viewFactory.DefaultViews)
            {
                views[(int)defaultView.Key].ShowView(defaultView.Value);
            }
        }

        /// <summary>
        /// Restores a layout saved by <see cref="GetUserSettings"/>.
        /// </summary>
        /// <param name="userSettings">The saved layout.</param>
        /// <param name="viewFactory">The view factory.</param>
        public void InitializeFromUserSettings(UserConfigurationContainer userSettings, IViewFactory viewFactory)
        {
            if (userSettings == null)
            {
                throw new ArgumentNullException("userSettings");
            }

            EnsureViews(viewFactory);

            if (userSettings.SplitterPositions != null)
            {
                mainSplitRatio = userSettings.SplitterPositions.MainSplitPositionRatio;
                topSplitRatio = userSettings.SplitterPositions.TopSplitPositionRatio;
                bottomSplitRatio = userSettings.SplitterPositions.BottomSplitPositionRatio;
            }

            ViewUserSettingsContainer[] containers = GetContainers(userSettings);
            for (int i = 0; i < views.Length; i++)
            {
                if (containers[i] != null)
                {
                    views[i].ShowView(containers[i].ShownViewId, containers[i].UserSettings);
                }
            }

            NumberOfViews = userSettings.NumberOfShownViews;
        }

        /// <summary>
        /// Gets the current layout: the number of shown views, the splitter positions and for
        /// each position the shown view with its user settings.
        /// </summary>
        /// <returns>The layout.</returns>
        public UserConfigurationContainer GetUserSettings()
        {
            return new UserConfigurationContainer
            {
                NumberOfShownViews = numberOfViews,
                SplitterPositions = new SplitterPositions
                {
                    MainSplitPositionRatio = mainSplitRatio,
                    TopSplitPositionRatio = topSplitRatio,
                    BottomSplitPositionRatio = bottomSplitRatio
                },
                View1UserSettingsContainer = GetContainer(ViewPosition.First),
                View2UserSettingsContainer = GetContainer(ViewPosition.Second),
                View3UserSettingsContainer = GetContainer(ViewPosition.Third),
                View4UserSettingsContainer = GetContainer(ViewPosition.Fourth)
            };
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Places the splitters again at their ratios of the new size.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            PlaceSplitters();
        }

        /// <summary>
        /// Releases the resources used by the manager; the shown views are disposed with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The analysis presenters dispose the view factory when they close, before their
                // view's controls go: the shown views go with their positions here. A maximized
                // view goes from where it is: its panel, put back in, has no window handle now.
                viewFactory = null;
                maximizedView = null;
                RemoveViews();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        private static SplitContainer CreateSplit(Orientation orientation)
        {
            return new SplitContainer
            {
                Dock = DockStyle.Fill,
                Orientation = orientation,
                Panel1MinSize = 0,
                Panel2MinSize = 0,
                SplitterWidth = 4,
                BackColor = System.Drawing.Color.FromArgb(212, 226, 239)
            };
        }

        private void EnsureViews(IViewFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("viewFactory");
            }

            if (factory != viewFactory)
            {
                InitializeViews(factory);
            }
        }

        /// <summary>
        /// Closes the shown views through the factory that created them and drops the views.
        /// </summary>
        private void RemoveViews()
        {
            RestoreMaximizedView();
            foreach (View view in views)
            {
                view.NewViewRequested -= ViewNewViewRequested;
                view.ToggleFullWorkspace -= ViewToggleFullWorkspace;
                if (view.ShownView != null && viewFactory != null)
                {
                    viewFactory.CloseView(view.ShownView);
                }

                if (view.Parent != null)
                {
                    view.Parent.Controls.Remove(view);
                }

                view.Dispose();
            }

            views = new View[0];
        }

        private ViewUserSettingsContainer GetContainer(ViewPosition position)
        {
            var container = new ViewUserSettingsContainer();
            if (views.Length > 0)
            {
                View view = views[(int)position];
                container.ShownViewId = view.Id;
                container.UserSettings = view.GetViewUserSettings();
            }

            return container;
        }

        private static ViewUserSettingsContainer[] GetContainers(UserConfigurationContainer userSettings)
        {
            return new[]
            {
                userSettings.View1UserSettingsContainer,
                userSettings.View2UserSettingsContainer,
                userSettings.View3UserSettingsContainer,
                userSettings.View4UserSettingsContainer
            };
        }

        /// <summary>
        /// Shows the rows and panels the number of views asks for.
        /// </summary>
        private void UpdateLayout()
        {
            int count = Math.Max(0, Math.Min(4, (int)numberOfViews));
            mainSplit.Visible = count > 0;
            mainSplit.Panel2Collapsed = count < 3;
            topSplit.Panel2Collapsed = count < 2;
            bottomSplit.Panel2Collapsed = count < 4;
            PlaceSplitters();
        }

        private void PlaceSplitters()
        {
            placingSplitters = true;
            try
            {
                PlaceSplitter(mainSplit, mainSplitRatio);
                PlaceSplitter(topSplit, topSplitRatio);
                PlaceSplitter(bottomSplit, bottomSplitRatio);
            }
            finally
            {
                placingSplitters = false;
            }
        }

        private static void PlaceSplitter(SplitContainer split, float ratio)
        {
            int size = split.Orientation == Orientation.Horizontal ? split.Height : split.Width;
            if (split.Panel1Collapsed || split.Panel2Collapsed || size <= split.SplitterWidth)
            {
                return;
            }

            int distance = (int)Math.Round(ratio * size);
            distance = Math.Max(0, Math.Min(size - split.SplitterWidth, distance));
            if (split.SplitterDistance != distance)
            {
                split.SplitterDistance = distance;
            }
        }

        private float ReadRatio(SplitContainer split, float currentRatio)
        {
            int size = split.Orientation == Orientation.Horizontal ? split.Height : split.Width;
            if (placingSplitters || split.Panel1Collapsed || split.Panel2Collapsed || size <= 0)
            {
                return currentRatio;
            }

            return (float)split.SplitterDistance / size;
        }

        private void ViewNewViewRequested(object sender, NewViewRequestedEventArgs e)
        {
            // A view that may be shown only once is moved: the view that shows it now takes over
            // the view of the requesting one.
            var requestingView = (View)sender;
            View otherView = views.FirstOrDefault(v => v != requestingView && v.ShownViewInfo != null && v.ShownView != null
                                                       && v.ShownViewInfo.Id == e.RequestedViewInfo.Id);
            if (e.RequestedViewInfo.IsSingleInstance && otherView != null)
            {
                e.Handled = true;
                string previousId = requestingView.Id;
                if (previousId == null)
                {
                    viewFactory.CloseView(otherView.ShownView);
                    otherView.ShowView((string)null);
                }
                else
                {
                    otherView.ShowView(previousId);
                }

                requestingView.ShowView(e.RequestedViewInfo.Id);
            }
        }

        private void ViewToggleFullWorkspace(object sender, EventArgs e)
        {
            var view = (View)sender;
            if (maximizedView == null)
            {
                maximizedView = view;
                mainSplit.Visible = false;
                Controls.Add(view);
                view.BringToFront();
                view.IsMaximized = true;
            }
            else
            {
                RestoreMaximizedView();
            }
        }

        private void RestoreMaximizedView()
        {
            if (maximizedView == null)
            {
                return;
            }

            View view = maximizedView;
            maximizedView = null;
            Controls.Remove(view);
            switch ((ViewPosition)Array.IndexOf(views, view))
            {
                case ViewPosition.First:
                    topSplit.Panel1.Controls.Add(view);
                    break;
                case ViewPosition.Second:
                    topSplit.Panel2.Controls.Add(view);
                    break;
                case ViewPosition.Third:
                    bottomSplit.Panel1.Controls.Add(view);
                    break;
                default:
                    bottomSplit.Panel2.Controls.Add(view);
                    break;
            }

            view.IsMaximized = false;
            UpdateLayout();
        }

        #endregion
    }
}
