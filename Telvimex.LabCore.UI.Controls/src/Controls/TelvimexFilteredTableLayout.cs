using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls.Controls.Internal;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Represents a layout that accommodates a filter area and a table area
    /// as well as an optional footer and an optional notice.
    /// </summary>
    public class TelvimexFilteredTableLayout : Control, ILogicalTreeManager
    {
        /// <summary>
        /// The identifier of the <see cref="Buttons"/> read-only dependency property.
        /// </summary>
        private static readonly DependencyPropertyKey ButtonsPropertyKey;

        /// <summary>
        /// Identifies the <see cref="Filter" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FilterProperty;

        /// <summary>
        /// Identifies the <see cref="Table" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty TableProperty;

        /// <summary>
        /// Identifies the <see cref="Buttons" /> read-only dependency property.
        /// </summary>
        public static readonly DependencyProperty ButtonsProperty;

        /// <summary>
        /// Identifies the <see cref="Footer" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty FooterProperty;

        /// <summary>
        /// Identifies the <see cref="Notice" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty NoticeProperty;

        /// <summary>
        /// Identifies the HorizontalButtonPositioning dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalButtonPositioningProperty;

        /// <summary>
        /// Identifies the <see cref="ButtonsVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ButtonsVisibilityProperty;

        /// <summary>
        /// Filter and Table report changes through UpdateLogicalChildrenAndConfiguration while
        /// Footer and Notice call the helper directly; both currently just update the logical tree.
        /// </summary>
        static TelvimexFilteredTableLayout()
        {
            FilterProperty =
                DependencyProperty.Register(
                    "Filter",
                    typeof(object),
                    typeof(TelvimexFilteredTableLayout),
                    new PropertyMetadata(null, UpdateLogicalChildrenAndConfiguration));
            TableProperty =
                DependencyProperty.Register(
                    "Table",
                    typeof(object),
                    typeof(TelvimexFilteredTableLayout),
                    new PropertyMetadata(null, UpdateLogicalChildrenAndConfiguration));
            // Read-only so the collection instance set in the constructor cannot be replaced from
            // outside; only its contents change.
            ButtonsPropertyKey =
                DependencyProperty.RegisterReadOnly(
                    "Buttons",
                    typeof(TreeManagingObservableCollection<TelvimexButton>),
                    typeof(TelvimexFilteredTableLayout),
                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure));
            ButtonsProperty = ButtonsPropertyKey.DependencyProperty;
            FooterProperty =
                DependencyProperty.Register(
                    "Footer",
                    typeof(object),
                    typeof(TelvimexFilteredTableLayout),
                    new PropertyMetadata(null, LogicalTreeChildHelper.UpdateLogicalTree));
            NoticeProperty =
                DependencyProperty.Register(
                    "Notice",
                    typeof(object),
                    typeof(TelvimexFilteredTableLayout),
                    new PropertyMetadata(null, LogicalTreeChildHelper.UpdateLogicalTree));
            // Attached property meant for buttons; its change is forwarded to TelvimexControlBar,
            // so the bar's own positioning follows it.
            HorizontalButtonPositioningProperty = DependencyProperty.RegisterAttached(
                                                                       "HorizontalButtonPositioning",
                                                                       typeof(TelvimexHorizontalControlPositioning),
                                                                       typeof(TelvimexFilteredTableLayout),
                                                                       new PropertyMetadata(
                                                                           TelvimexHorizontalControlPositioning.Left,
                                                                           HorizontalButtonPositioningPropertyChanged));
            ButtonsVisibilityProperty = DependencyProperty.Register(
                "ButtonsVisibility", 
                typeof(Visibility), 
                typeof(TelvimexFilteredTableLayout), 
                new PropertyMetadata(Visibility.Visible));
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TelvimexFilteredTableLayout), new FrameworkPropertyMetadata(typeof(TelvimexFilteredTableLayout)));
        }

        public TelvimexFilteredTableLayout()
        {
            // Each layout gets its own collection; a shared default in the metadata would make all
            // instances share buttons. Passing this lets the collection add and remove buttons
            // from this control's logical tree.
            SetValue(
                ButtonsPropertyKey, new TreeManagingObservableCollection<TelvimexButton>(null, this));
        }

        /// <summary>
        /// Gets or sets the visibility of the buttons area.
        /// </summary>
        /// <returns>
        /// The visibility of the buttons area
        /// </returns>
        public Visibility ButtonsVisibility
        {
            get { return (Visibility)GetValue(ButtonsVisibilityProperty); }
            set { SetValue(ButtonsVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        /// <returns>
        /// The filter.
        /// </returns>
        public object Filter
        {
            get { return GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the table.
        /// </summary>
        /// <returns>
        /// The table.
        /// </returns>
        public object Table
        {
            get { return GetValue(TableProperty); }
            set { SetValue(TableProperty, value); }
        }

        /// <summary>
        /// Gets the buttons.
        /// </summary>
        /// <returns>
        /// The buttons.
        /// </returns>
        public TreeManagingObservableCollection<TelvimexButton> Buttons
        {
            get { return (TreeManagingObservableCollection<TelvimexButton>)GetValue(ButtonsProperty); }
        }

        /// <summary>
        /// Gets or sets the footer.
        /// </summary>
        /// <returns>
        /// The footer.
        /// </returns>
        public object Footer
        {
            get { return GetValue(FooterProperty); }
            set { SetValue(FooterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the notice.
        /// </summary>
        /// <returns>
        /// The notice.
        /// </returns>
        public object Notice
        {
            get { return GetValue(NoticeProperty); }
            set { SetValue(NoticeProperty, value); }
        }

        /// <summary>
        /// Sets the value of the <see cref="HorizontalButtonPositioningProperty" />
        /// attached property to a given object.
        /// </summary>
        public static void SetHorizontalButtonPositioning(DependencyObject dependencyObject, TelvimexHorizontalControlPositioning value)
        {
            Guard.ArgumentIsNotNull(dependencyObject, () => dependencyObject);
            dependencyObject.SetValue(HorizontalButtonPositioningProperty, value);
        }

        /// <summary>
        /// Gets the value of the <see cref="HorizontalButtonPositioningProperty" />
        /// attached property to a given object.
        /// </summary>
        public static TelvimexHorizontalControlPositioning GetHorizontalButtonPositioning(DependencyObject dependencyObject)
        {
            Guard.ArgumentIsNotNull(dependencyObject, () => dependencyObject);
            return (TelvimexHorizontalControlPositioning) dependencyObject.GetValue(HorizontalButtonPositioningProperty);
        }

        /// <summary>
        /// Called if the TelvimexFilteredTableLayout.HorizontalButtonPositioning attached property has been changed.
        /// </summary>
        private static void HorizontalButtonPositioningPropertyChanged(DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            // Forwards every change, including a reset to the default Left.
            if (obj != null)
            {
                var newValue = (TelvimexHorizontalControlPositioning)e.NewValue;
                TelvimexControlBar.SetHorizontalPositioning(obj, newValue);
            }
        }

        private static void UpdateLogicalChildrenAndConfiguration(DependencyObject dependencyObject,
                                                                  DependencyPropertyChangedEventArgs args)
        {
            LogicalTreeChildHelper.UpdateLogicalTree(dependencyObject, args);
        }

        /// <summary>
        /// Gets an enumerator for this control's logical tree children.
        /// </summary>
        /// <returns>
        /// Returns an enumerator for this control's logical tree children.
        /// </returns>
        protected override IEnumerator LogicalChildren
        {
            // Order is filter, table, buttons, footer, notice; null content parts are skipped, and
            // Buttons is assumed non-null because the constructor always sets it.
            get
            {
                if (Filter != null)
                    yield return Filter;
                if (Table != null)
                    yield return Table;
                foreach (TelvimexButton button in Buttons)
                {
                    yield return button;
                }
                if (Footer != null)
                    yield return Footer;
                if (Notice != null)
                    yield return Notice;
            }
        }

        /// <summary>
        /// Called by the buttons collection when items are added, so buttons take part in resource
        /// and inheritance lookup through this control.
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
