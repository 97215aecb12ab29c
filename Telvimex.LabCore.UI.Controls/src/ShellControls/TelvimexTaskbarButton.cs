/*
 * Shows up to three optional text fields in a drilldown button, laying them out through named
 * template parts. The OptionalData collection drives the layout: for each index it sizes column
 * "Width{i}", shows or collapses "SeparatorLine{i}", styles border segment
 * "BorderNormalSegment{i}" and fills text block "PART_Textblock{i}". Layout and then text are
 * refreshed when the template is applied and when OptionalData is replaced, and a null collection
 * counts as empty. A template part that is missing is skipped, so a template may leave out any of
 * them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using Telvimex.LabCore.UI.Controls.Controls;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.ShellControls
{
    public class TelvimexTaskbarButton : TelvimexDrilldownButton
    {
        public static readonly DependencyProperty OptionalDataProperty;

        public static readonly DependencyProperty PriorityProperty;

        public static readonly DependencyProperty TextTaskDescriptionProperty;

        /// <summary>
        /// Shared empty fallback returned by OptionalDataOrEmpty, so the update methods never
        /// handle null.
        /// </summary>
        private readonly Collection<OptionalFieldInfo> emptyCollection = new Collection<OptionalFieldInfo>();

        static TelvimexTaskbarButton()
        {
            // register dependency properties
            OptionalDataProperty = DependencyProperty.Register("OptionalData", typeof(Collection<OptionalFieldInfo>),
                typeof(TelvimexTaskbarButton), new PropertyMetadata(null, OptionalDataChanged));
            // Nothing in this class reacts to changes of Priority or TextTaskDescription; only
            // OptionalData has a change callback.
            PriorityProperty = DependencyProperty.Register("Priority", typeof(TaskbarButtonPriority),
                typeof(TelvimexTaskbarButton), new PropertyMetadata(TaskbarButtonPriority.Low));
            TextTaskDescriptionProperty = DependencyProperty.Register("TextTaskDescription", typeof(string),
                typeof(TelvimexTaskbarButton), new PropertyMetadata(string.Empty));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexTaskbarButton), new FrameworkPropertyMetadata(typeof(TelvimexTaskbarButton)));
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.OnTemplateChanged(System.Windows.Controls.ControlTemplate,System.Windows.Controls.ControlTemplate)"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        /// Overrider of default implementation.
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // SetCurrentValue fills the property without replacing a binding or a value set in
            // XAML; the change also fires OptionalDataChanged, so the updates below then run a
            // second time.
            if (this.OptionalData == null)
            {
                this.SetCurrentValue(OptionalDataProperty, new Collection<OptionalFieldInfo>());
            }

            // The template parts exist only after base.OnApplyTemplate, so changes to OptionalData
            // made before this find no parts and change nothing; this call brings the parts up to
            // date.
            this.UpdateLayoutFromOptionalData();
            this.UpdateColumnValues(this.OptionalDataOrEmpty);
        }

        public Collection<OptionalFieldInfo> OptionalData
        {
            set
            {
                this.SetValue(OptionalDataProperty, value);
            }
            get
            {
                return (Collection<OptionalFieldInfo>)this.GetValue(OptionalDataProperty);
            }
        }

        public TaskbarButtonPriority Priority
        {
            set
            {
                this.SetValue(PriorityProperty, value);
            }
            get
            {
                return (TaskbarButtonPriority)this.GetValue(PriorityProperty);
            }
        }

        public string TextTaskDescription
        {
            set
            {
                this.SetValue(TextTaskDescriptionProperty, value);
            }
            get
            {
                return (string)this.GetValue(TextTaskDescriptionProperty);
            }
        }

        /// <summary>
        /// Runs only when OptionalData is replaced by a different collection; adding items to the
        /// current collection does not refresh the button.
        /// </summary>
        private static void OptionalDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var taskbarButton = (TelvimexTaskbarButton)d;
            taskbarButton.UpdateLayoutFromOptionalData();
            taskbarButton.UpdateColumnValues(taskbarButton.OptionalDataOrEmpty);
        }

        /// <summary>
        /// Makes no change while the control has no visual children, that is, before a template has
        /// created any.
        /// </summary>
        private void UpdateColumnValues(IReadOnlyCollection<OptionalFieldInfo> list)
        {
            var numberOfChildren = VisualTreeHelper.GetChildrenCount(this);
            if (numberOfChildren > 0)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    // Skip(i).First() picks item i; items past the third look for PART_Textblock3
                    // and beyond, which are filled only if the template has them.
                    var taskbarButtonAdditionalInformation = list.Skip(i).First();
                    var taskListInformationText = this.GetTemplateChild("PART_Textblock" + i) as TextBlock;
                    if (taskListInformationText != null)
                    {
                        taskListInformationText.Text = taskbarButtonAdditionalInformation.PropertyValue;
                    }
                }

                // Blanks the slots that have no item: with one item, PART_Textblock1 and
                // PART_Textblock2 are emptied; with three or more, nothing is cleared.
                for (var i = list.Count; i < 3; i++)
                {
                    var unusedText = this.GetTemplateChild("PART_Textblock" + i) as TextBlock;
                    if (unusedText != null)
                    {
                        unusedText.Text = string.Empty;
                    }
                }
            }
        }

        private Collection<OptionalFieldInfo> OptionalDataOrEmpty
        {
            get { return this.OptionalData ?? this.emptyCollection; }
        }

        private void UpdateLayoutFromOptionalData()
        {
            // Each of the three columns gets its item's width, or, when no item exists at that
            // index, loses its local width and has its separator collapsed.
            for (var i = 0; i < 3; i++)
            {
                // Visibility stays Visible when the column part is missing, so the separator then
                // shows whatever the data is.
                var visibility = Visibility.Visible;
                var textBlockWidth = this.GetTemplateChild("Width" + i) as ColumnDefinition;
                if (textBlockWidth != null)
                {
                    var optionalFieldInfo = this.OptionalDataOrEmpty.ElementAtOrDefault(i);
                    if (optionalFieldInfo != null)
                    {
                        textBlockWidth.Width = optionalFieldInfo.Width;
                    }
                    else
                    {
                        // ClearValue removes a width set by an earlier, longer collection and lets
                        // the template's own width apply again.
                        textBlockWidth.ClearValue(ColumnDefinition.WidthProperty);
                        visibility = Visibility.Collapsed;
                    }
                }
                var separatorLine = this.GetTemplateChild("SeparatorLine" + i) as Rectangle;
                if (separatorLine != null)
                {
                    separatorLine.Visibility = visibility;
                }
            }
            
            // Four border segments serve up to three fields. With two items, segments 0 and 1 are
            // normal, segment 2 is the last section without a right edge, and segment 3 is
            // collapsed. With three items, segment 3 is the last section. With four or more, every
            // segment keeps its right edge.
            for (var i = 0; i < 4; i++)
            {
                var lastSection = i == this.OptionalDataOrEmpty.Count;
                var hidden = i > this.OptionalDataOrEmpty.Count;
                var border = this.GetTemplateChild("BorderNormalSegment" + i) as Border;
                UpdateBorderStyle(border, lastSection, hidden);
                // Text slots without an item, below index 3, get a zero margin, so an empty slot
                // adds no margin to the layout.
                if (i >= this.OptionalDataOrEmpty.Count && i < 3)
                {
                    var textBlock = this.GetTemplateChild("PART_Textblock" + i) as TextBlock;
                    if (textBlock != null)
                    {
                        textBlock.Margin = new Thickness(0);
                    }
                }
            }
        }

        private static void UpdateBorderStyle(Border border, bool lastSection, bool hidden)
        {
            if (border != null)
            {
                var theme = VsgParameterMapping.Instance;
                var borderSize = theme.L;
                // The thickness read from theme.L goes on the top and bottom of every segment and
                // on the right of all but the last section.
                border.BorderThickness = lastSection ? new Thickness(0, borderSize, 0, borderSize) : new Thickness(0, borderSize, borderSize, borderSize);
                border.Visibility = hidden ? Visibility.Collapsed : Visibility.Visible;
            }
        }
    }
}
