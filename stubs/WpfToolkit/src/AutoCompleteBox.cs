// Stand-in for the WPF toolkit's AutoCompleteBox (System.Windows.Controls.Input.Toolkit), which is
// not served: a text box whose text filters ItemsSource (items whose text starts with it) into a
// drop down list, the template part "Selector"; picking an item there sets SelectedItem and Text.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace System.Windows.Controls
{
    [TemplatePart(Name = "Text", Type = typeof(TextBox))]
    [TemplatePart(Name = "Selector", Type = typeof(Selector))]
    public class AutoCompleteBox : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((AutoCompleteBox)d).OnTextChanged()));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(AutoCompleteBox), new PropertyMetadata(null, (d, e) => ((AutoCompleteBox)d).RefreshView()));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((AutoCompleteBox)d).OnSelectedItemChanged(e)));

        public static readonly DependencyProperty IsDropDownOpenProperty = DependencyProperty.Register(
            "IsDropDownOpen", typeof(bool), typeof(AutoCompleteBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MinimumPrefixLengthProperty = DependencyProperty.Register(
            "MinimumPrefixLength", typeof(int), typeof(AutoCompleteBox), new PropertyMetadata(1));

        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            "ItemTemplate", typeof(DataTemplate), typeof(AutoCompleteBox), new PropertyMetadata(null));

        public static readonly DependencyProperty ValueMemberPathProperty = DependencyProperty.Register(
            "ValueMemberPath", typeof(string), typeof(AutoCompleteBox), new PropertyMetadata(null));

        private readonly List<object> view = new List<object>();
        private Selector selector;
        private bool updatingText;

        public event SelectionChangedEventHandler SelectionChanged;

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        public int MinimumPrefixLength
        {
            get { return (int)GetValue(MinimumPrefixLengthProperty); }
            set { SetValue(MinimumPrefixLengthProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public string ValueMemberPath
        {
            get { return (string)GetValue(ValueMemberPathProperty); }
            set { SetValue(ValueMemberPathProperty, value); }
        }

        /// <summary>The items of ItemsSource that match the current text.</summary>
        protected IList View
        {
            get { return view; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (selector != null)
            {
                selector.SelectionChanged -= OnSelectorSelectionChanged;
            }
            selector = GetTemplateChild("Selector") as Selector;
            if (selector != null)
            {
                selector.ItemsSource = view.ToArray();
                selector.SelectionChanged += OnSelectorSelectionChanged;
            }
        }

        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            var handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.Escape:
                    IsDropDownOpen = false;
                    e.Handled = true;
                    break;
                case Key.Return:
                    if (IsDropDownOpen && selector != null && selector.SelectedItem != null)
                    {
                        SelectedItem = selector.SelectedItem;
                    }
                    IsDropDownOpen = false;
                    break;
                case Key.Down:
                    if (IsDropDownOpen && selector != null && selector.SelectedIndex < view.Count - 1)
                    {
                        selector.SelectedIndex++;
                        e.Handled = true;
                    }
                    break;
                case Key.Up:
                    if (IsDropDownOpen && selector != null && selector.SelectedIndex > 0)
                    {
                        selector.SelectedIndex--;
                        e.Handled = true;
                    }
                    break;
            }
        }

        private string TextOf(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }
            // ValueMemberPath names a single public property found by reflection, so a dotted path
            // matches no property and the item's own string is used instead, whereas the toolkit
            // evaluates ValueMemberPath as a binding path.
            if (!string.IsNullOrEmpty(ValueMemberPath))
            {
                var property = item.GetType().GetProperty(ValueMemberPath);
                if (property != null)
                {
                    return Convert.ToString(property.GetValue(item, null), CultureInfo.CurrentCulture);
                }
            }
            return Convert.ToString(item, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Typing only refilters the list and opens or closes the drop down, and SelectedItem keeps
        /// its value even when the text no longer matches it; the toolkit instead sets SelectedItem
        /// to the item whose text equals the typed text, or to null.
        /// </summary>
        private void OnTextChanged()
        {
            if (updatingText)
            {
                return;
            }
            RefreshView();
            string text = Text ?? string.Empty;
            IsDropDownOpen = text.Length >= MinimumPrefixLength && view.Count > 0;
        }

        /// <summary>
        /// Filtering here is always a current-culture, case-insensitive prefix match, like the
        /// toolkit's default StartsWith mode, but this stub has none of the toolkit's FilterMode,
        /// ItemFilter or TextFilter properties for changing it.
        /// </summary>
        private void RefreshView()
        {
            view.Clear();
            string text = Text ?? string.Empty;
            if (ItemsSource != null)
            {
                foreach (object item in ItemsSource)
                {
                    if (TextOf(item).StartsWith(text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        view.Add(item);
                    }
                }
            }
            if (selector != null)
            {
                selector.ItemsSource = view.ToArray();
            }
        }

        private void OnSelectorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (selector.SelectedItem != null)
            {
                SelectedItem = selector.SelectedItem;
            }
        }

        private void OnSelectedItemChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                updatingText = true;
                try
                {
                    Text = TextOf(e.NewValue);
                }
                finally
                {
                    updatingText = false;
                }
                IsDropDownOpen = false;
            }
            var removed = e.OldValue == null ? new object[0] : new[] { e.OldValue };
            var added = e.NewValue == null ? new object[0] : new[] { e.NewValue };
            OnSelectionChanged(new SelectionChangedEventArgs(Selector.SelectionChangedEvent, removed, added));
        }
    }
}
