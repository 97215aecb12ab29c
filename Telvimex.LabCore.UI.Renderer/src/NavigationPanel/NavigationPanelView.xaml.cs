/*
 * Lays out a row of panel slots as grid columns that alternate view containers and splitters, and
 * rebuilds that row whenever the Target raises a content-list change. Each change replaces
 * currentSlots, flags the containers of removed slots for discarding, picks an animation kind from
 * the delta and dispatches to None, Replacement, DrillDown or MoveUp. Those methods insert columns
 * at the left or right end, then either resize at once or start a sliding storyboard whose
 * Completed handler does the removal and resizing afterwards. Column widths come from a per-slot
 * star weight, which is recomputed from actual widths after a splitter drag. Activate hooks host
 * resizing, Loaded and storyboard completion, and derives panel capacity from the host width;
 * Deactivate unhooks them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Controls.ShellControls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.NavigationPanel;
using Telvimex.LabCore.UI.Renderer.ContentTargetArea;
using Telvimex.LabCore.UI.Renderer.PanelManagement;
using Telvimex.LabCore.UI.Renderer.Controls;

namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
    /// This navigation panel is based on a grid, whose columns contain alternately the views and the splitters in between.
    /// It is becomes complicated because there is animation involved and also mouse wheel scrolling.
    /// The animation rendering becomes necessary since the Silverlight createlayout does a complete layout recalculation
    /// after each property change that actually needs a changed layout. For a quick
    /// responsiveness of the mouse-wheel scrolling, we have to do our own fast animation.
    /// 
    public partial class NavigationPanelView
    {
        #region Fields

        /// <summary>
        /// Offset in seconds that ResetAnimation seeks the storyboard to, jumping a running slide
        /// forward.
        /// </summary>
        const double AnimationDuration = 0.5;

        /// <summary>
        /// Resource key in InnerGrid.Resources; SetUpStoryboard reads both the adapter and its
        /// first child animation through it.
        /// </summary>
        const string ResizeTwoColumnsName = "ResizeTwoColumns";

        /// <summary>
        /// Its state is checked on each content change, BeginInvokeAnimation starts it, and its
        /// Completed event, hooked in Activate, runs the deferred cleanup.
        /// </summary>
        IStoryboard resizeTwoColumns;

        /// <summary>
        /// AnimateTwoColumns rewrites From and To on this animation so the grid slides by one panel
        /// plus its splitter.
        /// </summary>
        DoubleAnimation animateGrid;

        /// <summary>
        /// Kept so Deactivate can unhook ContentResized from the same host that Activate hooked.
        /// </summary>
        IUIHost host;

        /// <summary>
        /// Replaced on every content change; maps each slot's contents to its column definition and
        /// view container, and is null before the first change.
        /// </summary>
        RenderedPanelSlotList currentSlots;

        /// <summary>
        /// Set to the sender of the last content change, after currentSlots, so a non-null value
        /// means currentSlots is set; if the sender doesn't implement the interface, splitter drags
        /// do nothing.
        /// </summary>
        IPanelSlotVisibilityManager visibilityManager;

        INotifyContentListChanged target;

        /// <summary>
        /// Running counter for automation IDs; it only grows, so IDs are not reused after views are
        /// removed.
        /// </summary>
        int viewCount = 1;

        /// <summary>
        /// Makes Activate and Deactivate no-ops when called twice in a row.
        /// </summary>
        bool activated;

        /// <summary>
        /// Widths of columns 0 and 2 saved before a rebuild; AnimateTwoColumns puts one of them on
        /// the incoming column.
        /// </summary>
        private GridLength leftColumnSize;
        private GridLength rightColumnSize;


        #endregion


        #region Constructor

        /// Standard xaml constructor
        public NavigationPanelView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it reads the storyboard from InnerGrid's
            // resources.
            SetUpStoryboard();
        }

        private void SetUpStoryboard()
        {
            resizeTwoColumns = new StoryboardAdapter(InnerGrid.Resources[ResizeTwoColumnsName] as Storyboard, InnerGrid);
            // Null if the storyboard's first child is not a DoubleAnimation.
            animateGrid = ((Storyboard)(InnerGrid.Resources[ResizeTwoColumnsName])).Children[0] as DoubleAnimation;
        }

        #endregion


        /// <summary>
        /// When set, CreateSlotViewContainer picks the style keyed "Telvimex{mode}ViewContainer"
        /// from this view's resources.
        /// </summary>
        public NavigationFrameMode? NavigationFrameMode { get; set; }

        /// <summary>
        /// Receives the capacity computed in RecalculateCapacity; while null no capacity is
        /// written.
        /// </summary>
        public INavigationTargetWithDynamicCapacity NavigationTargetWithDynamicCapacity { get; set; }

        /// <summary>
        /// True from BeginInvokeAnimation until ResizeTwoColumnsCompleted.
        /// </summary>
        public bool IsAnimating { get; private set; }

        public INotifyContentListChanged Target
        {
            get
            {
                return target;
            }
            // The old target is unhooked before the new one is hooked, so assigning the same
            // target again leaves one subscription.
            set
            {
                if (target != null)
                {
                    target.ContentListChanged -= OnPanelContentChanged;
                }

                if (value != null)
                {
                    target = value;
                    target.ContentListChanged += OnPanelContentChanged;
                }
            }
        }

        #region Event handlers

        /// When the splitter has been moved through dragging on hotplugging.
        private void OnSplitterMoved(object sender, EventArgs e)
        {
            if (visibilityManager != null)
            {
                // Forces a layout pass so the ActualWidth values read below reflect the new
                // splitter position.
                UpdateLayout();

                foreach (RenderedPanelSlot item in currentSlots)
                {
                    var actualWidth = item.ViewContainer.ActualWidth;

                    // A collapsed slot dragged open to any width is expanded, and an open slot
                    // dragged below half a pixel is collapsed, through the manager.
                    if (item.IsCollapsed && actualWidth > 0)
                    {
                        visibilityManager.Expand(item.Slot);
                    }

                    if (!item.IsCollapsed && actualWidth < 0.5)
                    {
                        visibilityManager.Collapse(item.Slot);
                    }
                }

                // Turns the dragged pixel widths into star weights and writes them back, so the
                // drag survives later relayouts.
                FetchSizesFromActual();
                ApplyColumnSizes();
            }
        }

        /// When content changes then regenerate the grid.
        private void OnPanelContentChanged(object sender, PanelContentChangedEventArgs args)
        {
            // Workaround to deal with navigation recalculation loop.
            // On Resize Re-Layout content will be reset to cancel any left animations.
            if (resizeTwoColumns.GetCurrentState() == ClockState.Active)
            {
                // A running slide is jumped to its seek offset before the grid is restructured, so
                // the new layout does not start from a half-shifted grid.
                ResetAnimation();
            }

            // Index 2 needs at least panel, splitter, panel; with fewer columns the earlier
            // snapshot is kept.
            if (InnerGrid.ColumnDefinitions.Count > 2)
            {
                leftColumnSize = InnerGrid.ColumnDefinitions[0].Width;
                rightColumnSize = InnerGrid.ColumnDefinitions[2].Width;
            }

            var currentList = args.CurrentList.ToList();
            var previousSlotList = currentSlots;
            // On the first change there is no previous list, so an empty one is used;
            // DetermineAnimation compares the removed slot against its First and Last.
            var previousSlots = previousSlotList == null ? new List<RenderedPanelSlot>() : previousSlotList.ToList();

            currentSlots = new RenderedPanelSlotList(currentList);
            // The helper supplies RemovedSlots from the delta and the previous list, which the
            // animation choice and AppendElement depend on.
            var currentSlotsHelper = new RenderedPanelSlotListHelper(currentSlots, args.Delta, currentList, previousSlotList);

            var activeSlots = currentList.Where(item => item.IsActive).ToList();
            InnerGrid.PanelCount = activeSlots.Count;
            
            // True when at least two slots are active and exactly one is Expanded; two active with
            // one Expanded gives true, two active with both Expanded gives false.
            var fullScreenNavigation = activeSlots.Count >= 2 && activeSlots.Count(item => (item.Contents.Visibility == PanelSlotVisibility.Expanded)) == 1;

            foreach (var old in currentSlotsHelper.RemovedSlots)
            {
                // Only flags the container; RemoveAndCleanUpRemovedViews later detaches flagged
                // containers and disposes their lifetime context.
                old.ViewContainer.SetValue(ViewContainerAttachments.DiscardingProperty, true);

                var combinedView = old.PresentationData;
                if (combinedView != null)
                {
                    old.ViewContainer.SetValue(ViewContainerAttachments.LifetimeContextProperty, new PresentationLifetimeContext(combinedView));
                }
            }

            // Decided before dispatch because DrillDown, MoveUp and AppendElement branch on it.
            var animation = DetermineAnimation(currentSlotsHelper, previousSlots, args.Delta, fullScreenNavigation);

            visibilityManager = sender as IPanelSlotVisibilityManager;

            // Operations without a case leave the grid unchanged apart from the master flags
            // below.
            switch (args.Delta.Operation)
            {
                case PanelSlotListDeltaOperation.None:
                    None(fullScreenNavigation);
                    break;
                case PanelSlotListDeltaOperation.Replace:
                    Replacement(currentSlotsHelper, activeSlots);
                    break;
                case PanelSlotListDeltaOperation.Drilldown:
                    DrillDown(currentSlotsHelper, args.Delta, animation, fullScreenNavigation);
                    break;
                case PanelSlotListDeltaOperation.MoveUp:
                    MoveUp(currentSlotsHelper, args.Delta, animation);
                    break;
            }

            // Only the first active slot that has a container gets IsActiveMaster true; for slots
            // [inactive, active, active] only the second is marked.
            var firstItem = true;
            foreach (var item in currentSlots)
            {
                if (item.ViewContainer != null)
                {
                    if (item.Slot.IsActive)
                    {
                        SetActiveMaster(item, firstItem);
                        firstItem = false;
                    }
                    else
                    {
                        SetActiveMaster(item, false);
                    }
                }
            }

        }

        private static void SetActiveMaster(RenderedPanelSlot item, bool state)
        {
            item.ViewContainer.SetValue(ViewHelper.IsActiveMasterProperty, state);
        }

        /// Just add content
        private void None(bool fullScreenNavigation)
        {
            if (fullScreenNavigation)
            {
                foreach (var slot in currentSlots)
                {
                    slot.ColumnDefinition.Width = slot.Slot.Contents.Visibility == PanelSlotVisibility.Collapsed ? new GridLength(0) : new GridLength(1, GridUnitType.Star);
                }
            }
            // Removes discarded containers before widths are recomputed, so no column of a removed
            // view gets a width.
            RemoveAndCleanUpRemovedViews();
            ApplyColumnSizes();
        }

        /// Of the complete new INavigationCombinedView sequence, we just clone the one/four and regenerate the
        /// whole set of columndefinitions, gridsplitters and INavigationCombinedView within them.
        private void Replacement(RenderedPanelSlotListHelper currentSlotsHelper, IEnumerable<IPanelSlot> list)
        {
            Guard.ArgumentIsNotNull(list, "list");

            RemoveAndCleanUpRemovedViews();

            // Contents are detached from every container before the grid is emptied.
            foreach (var element in InnerGrid.Children)
            {
                var viewContainer = element as TelvimexViewContainer;
                if (viewContainer != null)
                {
                    viewContainer.Content = null;
                }
            }

            // Children and columns are both cleared, then rebuilt left to right from the active
            // slots only.
            InnerGrid.Children.Clear();

            InnerGrid.ColumnDefinitions.Clear();

            foreach (IPanelSlot item in list)
            {
                AppendElement(item, Animation.NoAnimation, Direction.Right, currentSlotsHelper);
            }

            ApplyColumnSizes();
        }

        /// The part of the whole navigationcombination that was new is appended to the grid at the
        /// appropriate end.
        private void DrillDown(RenderedPanelSlotListHelper currentSlotsHelper, IPanelSlotListDelta delta, Animation animation, bool fullScreenNavigation)
        {
            // For ReplaceOne the removed column leaves first, so the new one is appended at the
            // same right-hand place.
            if (animation == Animation.ReplaceOne)
            {
                RemoveAndCleanUpRemovedViews();
            }

            foreach (IPanelSlot item in delta.Added)
            {
                AppendElement(item, animation, Direction.Right, currentSlotsHelper);
            }

            if (fullScreenNavigation)
            {
                // Collapsed slots get zero width and the others equal star widths;
                // ApplyColumnSizes is not called on this path, so these widths stay.
                foreach (var slot in currentSlots)
                {
                    slot.ColumnDefinition.Width = slot.Slot.Contents.Visibility == PanelSlotVisibility.Collapsed ? new GridLength(0) : new GridLength(1, GridUnitType.Star);
                }
                RemoveAndCleanUpRemovedViews();
            }
            else if (animation == Animation.Shift)
            {
                // Slides from the leftmost panel (column 0, splitter 1) to the new last column;
                // for [A,s,B] plus C this is 0, 1, 4, and the removal runs when the slide
                // completes.
                AnimateTwoColumns(0, 1, InnerGrid.ColumnDefinitions.Count - 1);
            }
            else if (animation == Animation.ReplaceOne)
            {
                RemoveAndCleanUpRemovedViews();
                ApplyColumnSizes();
            }
            else
            {
                RemoveAndCleanUpRemovedViews();
                ApplyColumnSizes();
            }
        }

        /// move up is like shift, but in other direction
        private void MoveUp(RenderedPanelSlotListHelper currentSlotsHelper, IPanelSlotListDelta delta, Animation animation)
        {
            Guard.ArgumentIsNotNull(delta, "Delta");
            Guard.ArgumentIsNotNull(delta.Added, "Delta.Added");

            // Added slots are taken in reverse because each one is inserted at the left; Added [X,
            // Y] inserts Y and then X, giving X, Y.
            for (int i = delta.Added.Count() - 1; i >= 0; i--)
            {
                AppendElement(delta.Added.ElementAt(i), animation, Direction.Left, currentSlotsHelper);
            }

            if (animation == Animation.Shift)
            {
                // The leaving panel is the last column with its splitter just before it, and the
                // new panel sits at column 0.
                AnimateTwoColumns(InnerGrid.ColumnDefinitions.Count - 1, InnerGrid.ColumnDefinitions.Count - 2, 0);
            }
            else
            {
                RemoveAndCleanUpRemovedViews();
                ApplyColumnSizes();
            }
        }

        /// Takes a INavigationCombinedView and appends it to the end of the grid
        /// It also appends a new column for the splitter
        private void AppendElement(IPanelSlot slot, Animation animation, Direction direction, RenderedPanelSlotListHelper currentSlotsHelper)
        {
            Guard.ArgumentIsNotNull(slot, () => slot);

            // A splitter is added only if a column already exists, so n panels get n-1 splitters;
            // on the left the panel is inserted in front of its splitter.
            if (InnerGrid.ColumnDefinitions.Count > 0)
            {
                var splitterColumnDefinition = NavigationPanelHelper.CreateColumnDefinitionForSplitter();
                AddColumnDefinition(splitterColumnDefinition, direction);

                var splitter = CreateSplitter();
                AppendToGrid(splitter, direction);
            }

            ColumnDefinition columnDefinition = CreateSlotColumnDefinition(slot);
            AddColumnDefinition(columnDefinition, direction);

            if (animation == Animation.Shift)
            {
                // The new column starts with an attached column width of 0.0.
                columnDefinition.SetValue(GridColumnAttachments.ColumnWidthProperty, 0.0);

                // getting the one removed

                var removedSlot = currentSlotsHelper.RemovedSlots.Single();

                // Single throws unless exactly one slot was removed; the new slot takes its
                // weight, or 1 if it was collapsed, so a removed weight of 1.4 becomes the new
                // 1.4.
                var startWidth = removedSlot.IsCollapsed ? 1 : removedSlot.RelativeUncollapsedSize;

                // ... and taking his value.
                var col = currentSlots.GetByContents(slot.Contents);
                col.RelativeUncollapsedSize = startWidth;
            }
            else if (direction == Direction.Right && animation == Animation.ReplaceOne)
            {
                // getting the one removed

                var removedSlot = currentSlotsHelper.RemovedSlots.Single();

                var startWidth = removedSlot.IsCollapsed ? 1 : removedSlot.RelativeUncollapsedSize;

                // ... and taking his value.
                var col = currentSlots.GetByContents(slot.Contents);
                col.RelativeUncollapsedSize = startWidth;
            }

            try
            {
                TelvimexViewContainer viewContainer = CreateSlotViewContainer(slot);
                AppendToGrid(viewContainer, direction);
            }
            catch (Exception exception)
            {
                // The failure is traced and then rethrown unchanged.
                var tracer = ServiceLocator.Current.Resolve<LabCore.Tracing.ITracer>();
                tracer.Exception(exception, "Problem on adding content to control. Maybe a named UserControls that is already there. Do not name your Views with x:Name=...");
                throw;
            }
        }

        #endregion

        #region Various helper methods for creating the panels

        /// A panel should fill like a star, but second panel has a defined width as flexible as their contents.
        private void ApplyColumnSizes()
        {
            // The helper receives only uncollapsed slots before widths are written.
            NavigationPanelHelper.RedistributeColumnSizes(currentSlots.Where(s => !s.IsCollapsed).ToList());

            foreach (var slot in currentSlots)
            {
                // Weights 1 and 2 give one third and two thirds of the width left after the
                // fixed-width columns; collapsed slots get zero star.
                slot.ColumnDefinition.Width = slot.IsCollapsed ? new GridLength(0, GridUnitType.Star) : new GridLength(slot.RelativeUncollapsedSize, GridUnitType.Star);
            }
        }

        /// From have looked at the last situation for the seetings we get the asterisk-values
        /// that show relatively compared to the others what each values has.
        private void FetchSizesFromActual()
        {
            // The factor makes the open weights average 1: widths 300 and 600 give 2/900, so
            // weights 0.667 and 1.333. If every slot is collapsed, no weight is written.
            var totalActualWidth = currentSlots.Sum(s => s.IsCollapsed ? 0 : s.ViewContainer.ActualWidth);
            var normalizationFactor = currentSlots.Count(s => !s.IsCollapsed) / totalActualWidth;

            foreach (var item in currentSlots)
            {
                if (!item.IsCollapsed)
                {
                    item.RelativeUncollapsedSize = item.ViewContainer.ActualWidth * normalizationFactor;
                }
            }
        }

        /// Removes the views that shown nothing, with their splitters.
        private void RemoveAndCleanUpRemovedViews()
        {
            var splitters = InnerGrid.Children.OfType<TelvimexGridSplitter>().ToList();
            // All splitters stay in update mode while columns are removed, and the finally block
            // ends it even when removal throws.
            splitters.ForEach(s => s.BeginUpdate());
            try
            {
                // Walks backwards so that removing an item does not move unvisited ones; child
                // index and column index are assumed equal here.
                for (int i = InnerGrid.Children.Count - 1; i >= 0; i--)
                {
                    if (InnerGrid.Children[i] is TelvimexViewContainer)
                    {
                        // The lifetime context of every container is cleared and disposed,
                        // discarded or not.
                        using (ViewContainerAttachments.GetLifetimeContext(InnerGrid.Children[i]))
                        {
                            InnerGrid.Children[i].ClearValue(ViewContainerAttachments.LifetimeContextProperty);

                            var discarding = ViewContainerAttachments.GetDiscarding(InnerGrid.Children[i]);
                            if (discarding)
                            {
                                ((TelvimexViewContainer)InnerGrid.Children[i]).Content = null;
                                InnerGrid.Children.RemoveAt(i);
                                InnerGrid.ColumnDefinitions.RemoveAt(i);

                                // After a panel is removed, the element at i-1 (its left splitter)
                                // goes too, or the element at 0 if the panel was first.
                                // [A,s,B,s,C] without B becomes [A,s,s,C] and then [A,s,C].
                                if (InnerGrid.Children.Count > 0)
                                {
                                    i = Math.Max(i - 1, 0);
                                    var splitter = InnerGrid.Children[i] as TelvimexGridSplitter;
                                    if (splitter != null)
                                    {
                                        splitter.SplitterMoved -= OnSplitterMoved;
                                    }
                                    InnerGrid.Children.RemoveAt(i);
                                    InnerGrid.ColumnDefinitions.RemoveAt(i);
                                }
                            }
                        }
                    }
                }

                // Removing items leaves stale column numbers, so each child is renumbered to its
                // index.
                int columnIndex = 0;
                foreach (FrameworkElement child in InnerGrid.Children)
                {
                    Grid.SetColumn(child, columnIndex);
                    columnIndex++;
                }
            }
            finally
            {
                splitters.ForEach(s => s.EndUpdate());
            }
        }

        private void AddColumnDefinition(ColumnDefinition column, Direction direction)
        {
            if (direction == Direction.Left)
            {
                InnerGrid.ColumnDefinitions.Insert(0, column);
            }
            else
            {
                InnerGrid.ColumnDefinitions.Add(column);
            }
        }

        private void AppendToGrid(UIElement element, Direction direction)
        {
            if (direction == Direction.Left)
            {
                // A left insertion shifts every existing child one column right to make room at 0.
                foreach (FrameworkElement child in InnerGrid.Children)
                {
                    child.SetValue(Grid.ColumnProperty, Grid.GetColumn(child) + 1);
                }
            }

            // On the right the element takes the last column, the one AddColumnDefinition has just
            // added.
            element.SetValue(Grid.ColumnProperty, direction == Direction.Left ? 0 : InnerGrid.ColumnDefinitions.Count - 1);

            if (direction == Direction.Left)
            {
                InnerGrid.Children.Insert(0, element);
            }
            else
            {
                InnerGrid.Children.Add(element);
            }
        }


        private static Animation DetermineAnimation(RenderedPanelSlotListHelper currentSlotsHelper, List<RenderedPanelSlot> previousSlots, IPanelSlotListDelta delta, bool fullScreenNavigation)
        {
            if (delta == null)
            {
                return Animation.NoAnimation;
            }

            var addedCount = delta.Added == null ? 0 : delta.Added.Count();
            var removedCount = delta.Removed == null ? 0 : delta.Removed.Count();

            // Only a delta with exactly one added and one removed slot can animate; anything else
            // rebuilds without animation.
            if (addedCount != removedCount)
            {
                return Animation.NoAnimation;
            }

            if (addedCount != 1 || removedCount != 1)
            {
                return Animation.NoAnimation;
            }

            // It's just 1-1 exchange.
            // In this case, the differences in allowed capacities have to be detected with the older routeCollection.

            var removedSlot = currentSlotsHelper.RemovedSlots.First();

            switch (delta.Operation)
            {
                case PanelSlotListDeltaOperation.Drilldown:
                    // Same route index means the slot was swapped in place, so ReplaceOne is used.
                    if (addedCount == 1 && removedCount == 1 && delta.Added.Single().RouteIndex == delta.Removed.Single().RouteIndex)
                    {
                        return Animation.ReplaceOne;
                    }
                    else if (removedSlot == previousSlots.First())
                    {
                        if (fullScreenNavigation)
                        {
                            return Animation.NoAnimation;
                        }
                        return Animation.Shift;
                    }
                    else if (removedSlot == previousSlots.Last())
                    {
                        return Animation.ReplaceOne;
                    }
                    break;
                case PanelSlotListDeltaOperation.MoveUp:
                    // Moving up animates only when the rightmost panel leaves and no panel fills
                    // the screen.
                    if (removedSlot == previousSlots.Last() && !fullScreenNavigation)
                    {
                        return Animation.Shift;
                    }
                    break;
            }

            return Animation.NoAnimation;
        }

        private void AnimateTwoColumns(int oldColumnIndex, int oldSplitterIndex, int newColumnIndex)
        {
            Guard.ArgumentIsNotNegative(oldColumnIndex, "oldColumnIndex");
            Guard.ArgumentIsNotNegative(oldSplitterIndex, "oldSplitterIndex");
            Guard.ArgumentIsNotNegative(newColumnIndex, "newColumnIndex");
            Guard.ArgumentIsInRange(oldColumnIndex < InnerGrid.Children.Count && oldColumnIndex < InnerGrid.ColumnDefinitions.Count, "oldColumnIndex has to be in range of items count.");
            Guard.ArgumentIsInRange(oldSplitterIndex < InnerGrid.Children.Count && oldSplitterIndex < InnerGrid.ColumnDefinitions.Count, "oldSplitterIndex has to be in range of items count.");
            Guard.ArgumentIsInRange(newColumnIndex < InnerGrid.Children.Count && newColumnIndex < InnerGrid.ColumnDefinitions.Count, "newColumnIndex has to be in range of items count.");

            // Forward when the new column lies right of the old one, as in a drill-down.
            bool isForwardAnimation = newColumnIndex > oldColumnIndex;

            ColumnDefinition newColumn = InnerGrid.ColumnDefinitions[newColumnIndex];
            FrameworkElement oldSplitter = (FrameworkElement)InnerGrid.Children[oldSplitterIndex];
            FrameworkElement oldColumn = (FrameworkElement)InnerGrid.Children[oldColumnIndex];
            // A panel 400 px wide with a 5 px splitter gives From 0, To -405 forward, or From
            // -405, To 0 backward.
            double movingWidth = oldColumn.ActualWidth + oldSplitter.ActualWidth;

            // Preset panel movement
            if (isForwardAnimation)
            {
                animateGrid.From = 0;
                animateGrid.To = movingWidth * -1;
            }
            else
            {
                animateGrid.From = movingWidth * -1;
                animateGrid.To = 0;
                // Going backward, the grid is first placed at the shifted offset so it can slide
                // back to 0.
                Canvas.SetLeft(InnerGrid, movingWidth * -1);
            }

            // Collapse and expand east panel according to panel direction
            if (MaxPanelCount != 1 && Math.Abs(oldColumnIndex - newColumnIndex) > 2)
            {
                newColumn.Width = isForwardAnimation ? leftColumnSize : rightColumnSize;
                InnerGrid.AdditionalWidth = oldColumn.ActualWidth + oldSplitter.ActualWidth;
            }
            else
            {
                InnerGrid.AdditionalWidth = InnerGrid.Width;
                InnerGrid.ColumnDefinitions[1].Width = new GridLength(0);
            }

            // The grid is drawn from a bitmap cache while sliding; ResizeTwoColumnsCompleted
            // resets the cache to null.
            InnerGrid.CacheMode = new BitmapCache();
            BeginInvokeAnimation();
        }

        private void ResetAnimation()
        {
            resizeTwoColumns.SeekAlignedToLastTick(TimeSpan.FromSeconds(AnimationDuration));
        }

        #endregion

        #region Splitter handling

        /// <summary>
        /// An empty style with OverridesDefaultStyle applies no template, so the splitter shows
        /// nothing.
        /// </summary>
        private static void HideGridSplitter(TelvimexGridSplitter splitter)
        {
            splitter.Style = new Style(typeof(TelvimexGridSplitter));
            splitter.OverridesDefaultStyle = true;
        }

        /// <summary>
        /// Read from ContentPanel.MaxCount in Activate; it is 0 before that, which also hides every
        /// splitter.
        /// </summary>
        private int MaxPanelCount { get; set; }

        private static double PanelWidthInPixel
        {
            get
            {
                return ContentPanel.Width;
            }
        }

        private void NavigationPanelViewLoaded(object sender, RoutedEventArgs e)
        {
            RecalculateCapacity();
        }

        private void ContentResized(object sender, EventArgs e)
        {
            RecalculateCapacity();
        }

        private void RecalculateCapacity()
        {
            // The host's content width; zero or less, as before the first layout, returns without
            // a change.
            var height = UIApplication.Current.Host.ContentActualWidth;
            if (height <= 0)
            {
                return;
            }

            if (NavigationTargetWithDynamicCapacity != null)
            {
                // Width 1000 with panel width 400 gives floor(2.5) + 1 = 3; with MaxPanelCount 2
                // the second branch writes 2. The value is written only when it differs from the
                // current one.
                var newCapacity = (int)Math.Floor(height / PanelWidthInPixel) + 1;

                if (newCapacity != NavigationTargetWithDynamicCapacity.Capacity && newCapacity <= MaxPanelCount)
                {
                    NavigationTargetWithDynamicCapacity.Capacity = newCapacity;
                }
                else if (newCapacity > MaxPanelCount && NavigationTargetWithDynamicCapacity.Capacity != MaxPanelCount)
                {
                    NavigationTargetWithDynamicCapacity.Capacity = MaxPanelCount;
                }
            }
        }

        #region Initial setup, Deactivation stuff

        /// <summary>
        /// Hooks resize, Loaded and completion handling; the Target subscription is made separately
        /// in its setter.
        /// </summary>
        public void Activate()
        {
            if (!activated)
            {
                host = UIApplication.Current.Host;
                host.ContentResized += ContentResized;

                this.Loaded += NavigationPanelViewLoaded;

                resizeTwoColumns.Completed += ResizeTwoColumnsCompleted;

                MaxPanelCount = ContentPanel.MaxCount;

                activated = true;
            }
        }

        public void Deactivate()
        {
            if (activated)
            {
                // Completed is unhooked before Stop, so a finishing slide no longer runs the
                // completion cleanup.
                resizeTwoColumns.Completed -= ResizeTwoColumnsCompleted;
                resizeTwoColumns.Stop();

                // Discarded containers are removed now, because the completion handler will no
                // longer do it.
                RemoveAndCleanUpRemovedViews();

                host.ContentResized -= ContentResized;
                if (target != null)
                {
                    target.ContentListChanged -= OnPanelContentChanged;
                }
                this.Loaded -= NavigationPanelViewLoaded;

                activated = false;
            }
        }

        #endregion

        private ColumnDefinition CreateSlotColumnDefinition(IPanelSlot slot)
        {
            ColumnDefinition columnDefinition = new ColumnDefinition();

            columnDefinition.SetValue(ViewContainerAttachments.PanelSlotProperty, slot);

            // Registers the column under the slot's contents, so currentSlots must already be
            // rebuilt for this change.
            currentSlots.SetColumnDefinition(columnDefinition, slot.Contents);

            return columnDefinition;
        }

        private TelvimexViewContainer CreateSlotViewContainer(IPanelSlot slot)
        {
            TelvimexViewContainer viewContainer = NavigationPanelHelper.CreateSlotViewContainer(slot);

            if (this.NavigationFrameMode != null)
            {
                viewContainer.Style = (Style)this.Resources[string.Format(CultureInfo.InvariantCulture, "Telvimex{0}ViewContainer", this.NavigationFrameMode.Value)];
            }

            // Gives IDs such as "TelvimexViewContainer 3", numbered in creation order.
            AutomationProperties.SetAutomationId(viewContainer, "TelvimexViewContainer " + viewCount);
            viewCount++;

            viewContainer.SetValue(ViewContainerAttachments.PanelSlotProperty, slot);

            currentSlots.SetViewControl(viewContainer, slot.Contents);

            return viewContainer;
        }

        private TelvimexGridSplitter CreateSplitter()
        {
            // Dragging is turned off when ContentPanel disables splitters, and the splitter is
            // hidden when fewer than two panels are allowed.
            TelvimexGridSplitter gridSplitter = new TelvimexGridSplitter { HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch, IsMoveable = !ContentPanel.IsGridSplitterDisabled };

            if (MaxPanelCount < 2)
            {
                HideGridSplitter(gridSplitter);
            }

            // Every splitter reports drags; the handler is unhooked when cleanup removes the
            // splitter.
            gridSplitter.SplitterMoved += OnSplitterMoved;

            return gridSplitter;
        }

        private void BeginInvokeAnimation()
        {
            IsAnimating = true;
            // Started at Background priority, so pending layout of the new columns runs first.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => resizeTwoColumns.Begin()));
        }

        private void ResizeTwoColumnsCompleted(object sender, EventArgs e)
        {
            // IsAnimating and the offset are reset even after Deactivate, but cleanup and resizing
            // run only while activated.
            resizeTwoColumns.Stop();
            IsAnimating = false;
            Canvas.SetLeft(InnerGrid, 0);
            if (activated)
            {
                RemoveAndCleanUpRemovedViews();
                ApplyColumnSizes();
                InnerGrid.CacheMode = null;
                InnerGrid.AdditionalWidth = 0;
            }
        }

        #endregion
        
        private enum Direction
        {
            Left,
            Right
        }
    }
}
