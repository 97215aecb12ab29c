/*
 * A templated control holding layout groups, buttons, a footer and a notice, and reporting all of
 * them as its logical children. The constructor creates Groups and Buttons with this control as
 * their logical owner. Once the template is applied, the groups also get the template's group
 * container panel as their visual parent. During measure, the control copies the template scroll
 * viewer's computed vertical scrollbar visibility into a read-only property. Focus reaching a
 * group element scrolls the container so the element shows, and attached properties let children
 * set their height and button positioning.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telvimex.LabCore.UI.Controls.Controls.Internal;
using Telvimex.LabCore.UI.Controls.Tools;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Content written inside the control in XAML is added to Groups.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Groups")]
    public class TelvimexViewLayout : Control, ILogicalTreeManager
    {
        /// <summary>
        /// Set in OnApplyTemplate and null before that or when the template lacks a matching part;
        /// while null, focus does not scroll and groups have no visual parent.
        /// </summary>
        private ViewLayoutGroupContainerPanel groupLayoutContainer;
        /// <summary>
        /// While null, MeasureOverride leaves ComputedVerticalScrollBarVisibility at its default of
        /// Visible.
        /// </summary>
        private ScrollViewer scrollViewer;

        /// <summary>
        /// A read-only key, so code outside this class can read the collection but cannot replace
        /// it.
        /// </summary>
        private static readonly DependencyPropertyKey GroupsPropertyKey =
            DependencyProperty.RegisterReadOnly(
                "Groups", typeof(TreeManagingObservableCollection<TelvimexViewLayoutGroup>), typeof(TelvimexViewLayout),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty GroupsProperty =
            GroupsPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey ButtonsPropertyKey =
            DependencyProperty.RegisterReadOnly(
                "Buttons", typeof(TreeManagingObservableCollection<TelvimexButton>), typeof(TelvimexViewLayout),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public static readonly DependencyProperty ButtonsProperty =
            ButtonsPropertyKey.DependencyProperty;

        /// <summary>
        /// Attached to children; AffectsParentMeasure makes a change on a child re-measure that
        /// child's parent, and unset children report GridLength.Auto.
        /// </summary>
        public static readonly DependencyProperty ElementHeightProperty =
            DependencyProperty.RegisterAttached(
                "ElementHeight", typeof(GridLength), typeof(TelvimexViewLayout),
                new FrameworkPropertyMetadata(GridLength.Auto, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static readonly DependencyProperty ButtonsVisibilityProperty =
            DependencyProperty.Register(
                "ButtonsVisibility", typeof(Visibility), typeof(TelvimexViewLayout),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// A change is passed on to TelvimexControlBar's horizontal positioning for the same
        /// object, so both properties stay in step.
        /// </summary>
        public static readonly DependencyProperty HorizontalButtonPositioningProperty =
            DependencyProperty.RegisterAttached(
                "HorizontalButtonPositioning", typeof (TelvimexHorizontalControlPositioning), typeof (TelvimexViewLayout),
                new PropertyMetadata(TelvimexHorizontalControlPositioning.Left, HorizontalButtonPositioningPropertyChanged));

        public static readonly DependencyProperty FooterProperty =
            DependencyProperty.Register(
                "Footer", typeof(object), typeof(TelvimexViewLayout),
                new PropertyMetadata(null, FooterPropertyChanged));
        
        public static readonly DependencyProperty NoticeProperty =
            DependencyProperty.Register(
                "Notice", typeof(object), typeof(TelvimexViewLayout), 
                new PropertyMetadata(null, LogicalTreeChildHelper.UpdateLogicalTree));

        /// <summary>
        /// Stays Visible until a measure pass runs with the scroll viewer present.
        /// </summary>
        private static readonly DependencyPropertyKey ComputedVerticalScrollBarVisibilityPropertyKey
            = DependencyProperty.RegisterReadOnly(
                "ComputedVerticalScrollBarVisibility", typeof (Visibility), typeof (TelvimexViewLayout),
                new FrameworkPropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty ComputedVerticalScrollBarVisibilityProperty
            = ComputedVerticalScrollBarVisibilityPropertyKey.DependencyProperty;
        
        static TelvimexViewLayout()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (TelvimexViewLayout),
                                                     new FrameworkPropertyMetadata(typeof (TelvimexViewLayout)));
        }

        public TelvimexViewLayout()
        {
            // Groups gets its visual owner only in OnApplyTemplate, and Buttons gets none here, so
            // buttons are only logical children of this control.
            SetValue(
                GroupsPropertyKey,
                new TreeManagingObservableCollection<TelvimexViewLayoutGroup>(null, this));

            SetValue(
                ButtonsPropertyKey,
                new TreeManagingObservableCollection<TelvimexButton>(null, this));
        }

        public TreeManagingObservableCollection<TelvimexViewLayoutGroup> Groups
        {
            get { return (TreeManagingObservableCollection<TelvimexViewLayoutGroup>)GetValue(GroupsProperty); }
        }

        public TreeManagingObservableCollection<TelvimexButton> Buttons
        {
            get { return (TreeManagingObservableCollection<TelvimexButton>)GetValue(ButtonsProperty); }
        }

        public Visibility ButtonsVisibility
        {
            get { return (Visibility)GetValue(ButtonsVisibilityProperty); }
            set { SetValue(ButtonsVisibilityProperty, value); }
        }

        public static void SetElementHeight(DependencyObject dependencyObject, GridLength value)
        {
            Guard.ArgumentIsNotNull(dependencyObject, () => dependencyObject);

            dependencyObject.SetValue(ElementHeightProperty, value);
        }

        public static GridLength GetElementHeight(DependencyObject dependencyObject)
        {
            Guard.ArgumentIsNotNull(dependencyObject, () => dependencyObject);

            return (GridLength)dependencyObject.GetValue(ElementHeightProperty);
        }

        public static void SetHorizontalButtonPositioning(DependencyObject dependencyObject, TelvimexHorizontalControlPositioning value)
        {
            Guard.ArgumentIsNotNull(dependencyObject, () => dependencyObject);

            dependencyObject.SetValue(HorizontalButtonPositioningProperty, value);
        }

        public static TelvimexHorizontalControlPositioning GetHorizontalButtonPositioning(DependencyObject dependencyObject)
        {
            Guard.ArgumentIsNotNull(dependencyObject, () => dependencyObject);

            return (TelvimexHorizontalControlPositioning)dependencyObject.GetValue(HorizontalButtonPositioningProperty);
        }

        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }
        
        public object Notice
        {
            get { return GetValue(NoticeProperty); }
            set { SetValue(NoticeProperty, value); }
        }

        public Visibility ComputedVerticalScrollBarVisibility
        {
            get { return (Visibility)GetValue(ComputedVerticalScrollBarVisibilityProperty); }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // The base measure runs first so the scroll viewer's computed visibility reflects this
            // pass before it is copied.
            var size = base.MeasureOverride(availableSize);

            //
            // This is logically a good point to update the computed value for the vertical scrollbar,
            // since we stored AvailableSize once in the base call. We do it this way since by API we
            // would not otherwise have the access to the ScrollSize we need; it is also recommended
            // that we take our first measure stab before comparing actual sizes.
            //
            if (scrollViewer != null)
            {
                SetValue(ComputedVerticalScrollBarVisibilityPropertyKey,
                         scrollViewer.ComputedVerticalScrollBarVisibility);
            }

            return size;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Passing true means focus events already marked handled by inner controls still reach
            // RoutedOnGotFocus.
            AddHandler(
                GotFocusEvent,
                new RoutedEventHandler(RoutedOnGotFocus),
                true);

            // The as-cast yields null if the part is missing or of another type, and the groups
            // are then left without a visual parent.
            groupLayoutContainer = GetTemplateChild("PART_GroupContainer") as ViewLayoutGroupContainerPanel;
            if (groupLayoutContainer != null)
            {
                // Moves any groups already added into the panel and re-measures it.
                Groups.SetVisualParent(groupLayoutContainer);
            }

            scrollViewer = GetTemplateChild("PART_ScrollViewer") as ScrollViewer;
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                // Yields groups, then buttons, then footer and notice, with null footer or notice
                // left out.
                return GetLogicalChildren().GetEnumerator();
            }
        }
        

        private void RoutedOnGotFocus(object sender, RoutedEventArgs args)
        {
            // Source is the element that first received focus, not the element that raised the
            // bubbling event.
            var element = args.Source as FrameworkElement;
            if (element == null)
            {
                return;
            }

            BringIntoView(element);
        }

        private void BringIntoView(FrameworkElement element)
        {
            // Elements outside any TelvimexViewLayoutGroup never cause scrolling.
            var group = element.FindParent<TelvimexViewLayoutGroup>();
            if (group == null || groupLayoutContainer == null)
            {
                return;
            }

            // The cast assumes the transform to the container is a plain matrix. OffsetY is the
            // element's top relative to the container's visible area, so adding the offset gives
            // its top among all groups, which is what the offset counts in.
            var transform = (MatrixTransform)element.TransformToAncestor(groupLayoutContainer);
            var height = groupLayoutContainer.ViewportHeight;
            var top = transform.Matrix.OffsetY + groupLayoutContainer.VerticalOffset;
            // Offset that puts the element's bottom edge at the viewport's bottom; e.g. viewport
            // 200, offset 100, OffsetY 150, height 80 gives top 250 and newOffset 130.
            var newOffset = top - height + element.ActualHeight;

            // An element whose top lies above the current offset is scrolled to its top; one whose
            // bottom lies below the viewport's bottom is scrolled so its bottom edge shows.
            var isAboveViewport = top < groupLayoutContainer.VerticalOffset;
            // In the example, 250 + 80 = 330 exceeds 200 + 100 = 300, so the element is out of
            // view; 250 is not above 100, so the offset moves to 130 and the element fills 250 to
            // 330 of the visible 130 to 330.
            var isOutsideOfViewport = top + element.ActualHeight > height + groupLayoutContainer.VerticalOffset;
            // A negative newOffset is never applied; in that case the offset stays as it is.
            var isOutsideOfParentContainer = newOffset < 0;
            if (isAboveViewport)
            {
                groupLayoutContainer.SetVerticalOffset(top);
            }
            else if (isOutsideOfViewport && !isOutsideOfParentContainer)
            {
                groupLayoutContainer.SetVerticalOffset(newOffset);
            }
        }

        /// <summary>
        /// The same order feeds LogicalChildren, and the footer and notice are included only while
        /// non-null.
        /// </summary>
        IEnumerable GetLogicalChildren()
        {
            foreach (var child in Groups)
                yield return child;
            foreach (var child in Buttons)
                yield return child;
            if (Footer != null)
                yield return Footer;
            if (Notice != null)
                yield return Notice;
        }
        
        /// <summary>
        /// Unlinks the old footer before linking the new one, and skips whichever side is null, so
        /// clearing Footer only removes.
        /// </summary>
        private void FooterChanged(object oldValue, object newValue)
        {
            if (oldValue != null)
                RemoveLogicalChild(oldValue);
            if (newValue != null)
                AddLogicalChild(newValue);
        }
        /// <summary>
        /// Static callback required by the metadata, forwarding to the instance when the owner is a
        /// TelvimexViewLayout.
        /// </summary>
        private static void FooterPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var viewLayout = obj as TelvimexViewLayout;
            if (viewLayout != null)
            {
                viewLayout.FooterChanged(e.OldValue, e.NewValue);
            }
        }

        private static void HorizontalButtonPositioningPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj == null) return;

            // The cast holds because the property is registered with this enum type.
            var newValue = (TelvimexHorizontalControlPositioning)e.NewValue;

            TelvimexControlBar.SetHorizontalPositioning(obj, newValue);
        }

        /// <summary>
        /// Explicit implementation lets the collections reach the protected AddLogicalChild and
        /// RemoveLogicalChild without exposing them on the public surface.
        /// </summary>
        void ILogicalTreeManager.AddToLogicalTree(object item)
        {
            AddLogicalChild(item);
        }

        void ILogicalTreeManager.RemoveFromLogicalTree(object item)
        {
            RemoveLogicalChild(item);
        }
    }
}
