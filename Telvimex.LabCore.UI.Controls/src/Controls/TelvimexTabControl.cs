using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.UI.Controls;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Styled TabControl class
    /// </summary>
    /// <seealso cref="System.Windows.Controls.TabControl" />
    public class TelvimexTabControl
        : TabControl
    {
        #region Public static fields

        /// <summary>
        /// <see cref="DependencyProperty"/> for <see cref="TabPanelVisibility"/>.
        /// </summary>
        public static readonly DependencyProperty TabPanelVisibilityProperty = DependencyProperty.Register(
            "TabPanelVisibility",
            typeof(Visibility),
            typeof(TelvimexTabControl),
            new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// <see cref="DependencyProperty"/> for <see cref="CornerRadius" />.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius",
            typeof(CornerRadius),
            typeof(TelvimexTabControl),
            new PropertyMetadata(default(CornerRadius)));

        /// <summary>
        /// <see cref="DependencyProperty"/> for <see cref="IsSelectedItemEnabled"/>.
        /// </summary>
        public static readonly DependencyProperty IsSelectedItemEnabledProperty = DependencyProperty.Register(
            "IsSelectedItemEnabled",
            typeof(bool),
            typeof(TelvimexTabControl),
            new PropertyMetadata(false));

        #endregion

        #region Constructors
        /// <summary>
        /// Points the default style key at this type so the theme style for TelvimexTabControl is
        /// used instead of the TabControl style.
        /// </summary>
        static TelvimexTabControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTabControl), new FrameworkPropertyMetadata(typeof(TelvimexTabControl)));
        }
        #endregion

        #region Override methods

        /// <summary>
        /// Called when [selection changed].
        /// </summary>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            // The base call runs first so SelectedItem already holds the new selection when it is
            // read.
            base.OnSelectionChanged(e);

            // Only TelvimexTabItem selections update the flag. Plain items, data items or an empty
            // selection leave the previous value in place.
            var selectedItem = SelectedItem as TelvimexTabItem;
            if (selectedItem != null)
            {
                IsSelectedItemEnabled = selectedItem.IsEnabled;
            }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the CornerRadius.
        /// </summary>
        /// <value>
        /// The corner radius.
        /// </value>
        public CornerRadius CornerRadius
        {
            get
            {
                return (CornerRadius)GetValue(CornerRadiusProperty);
            }

            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the tab panel.
        /// </summary>
        /// <value>
        /// The visibility of the tab panel.
        /// </value>
        public Visibility TabPanelVisibility
        {
            get
            {
                return (Visibility)GetValue(TabPanelVisibilityProperty);
            }

            set
            {
                SetValue(TabPanelVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the currently selected item is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the currently selected item is enabled; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// <see cref="TabControl.SelectedItem" /> does not have a <see cref="IsEnabledProperty">IsEnabled</see> Property since it is of type <see cref="object"/>.
        /// For that reason this property can indirectly control {@link UIElement.IsEnabled}
        /// </remarks>
        public bool IsSelectedItemEnabled
        {
            get
            {
                return (bool)GetValue(IsSelectedItemEnabledProperty);
            }
            // TelvimexTabItem also sets this when the selected tab's IsEnabled changes, so it
            // tracks changes after selection as well.
            set
            {
                SetValue(IsSelectedItemEnabledProperty, value);
            }
        }
        #endregion
    }
}
