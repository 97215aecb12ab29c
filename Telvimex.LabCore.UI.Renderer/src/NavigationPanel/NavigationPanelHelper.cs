using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Telvimex.LabCore.UI.Controls.ShellControls;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Renderer.Controls;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.NavigationPanel
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;

    /// <summary>
    /// The navigation panel helper functions.
    /// </summary>
    internal static class NavigationPanelHelper
    {
        /// <summary>
        /// Creates a slot view container for the specified slot.
        /// </summary>
        /// <param name="slot">
        /// The slot.
        /// </param>
        /// <returns>
        /// The <see cref="TelvimexViewContainer"/>.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "false positive")]
        internal static TelvimexViewContainer CreateSlotViewContainer(IPanelSlot slot)
        {
            // Slot contents and their presentation data are used without checks; only the slot
            // itself is guarded.
            Guard.ArgumentIsNotNull(slot, () => slot);

            var slotElement = new TelvimexViewContainer
                                  {
                                      HorizontalContentAlignment = HorizontalAlignment.Stretch,
                                      VerticalContentAlignment = VerticalAlignment.Stretch,
                                      Content = slot.Contents.PresentationData.Content.Value,
                                      ViewVersion = GetContentProperty(slot.Contents.PresentationData, ViewId.VersionProperty)
                                  };

            // Must run after Content is set, since an empty id falls back to a binding on the
            // content element.
            SetViewId(slotElement, slot.Contents.PresentationData);

            // required to transport the TelvimexView.XYZProperty attached properties to the container
            slotElement.SetBinding(
                TelvimexView.HeaderCaptionProperty,
                new Binding { Path = new PropertyPath(TelvimexView.HeaderCaptionProperty), Source = slotElement.Content });
            // Each binding uses the content as source, so if Content is later replaced these keep
            // reading the old element.
            slotElement.SetBinding(
                TelvimexView.PortletHeaderProperty,
                new Binding { Path = new PropertyPath(TelvimexView.PortletHeaderProperty), Source = slotElement.Content });
            slotElement.SetBinding(
                FrameworkElement.DataContextProperty,
                new Binding { Path = new PropertyPath(FrameworkElement.DataContextProperty), Source = slotElement.Content });

            slotElement.ResourceName = slot.ResourceName;

            return slotElement;
        }

        private static void SetViewId(TelvimexViewContainer container, IPresentationData presentationData)
        {
            string viewId = GetContentProperty(presentationData, ViewId.UniqueIdProperty);

            // A missing id is bound one-way instead of copied, so an id the view sets later still
            // reaches the container; non-UIElement content leaves ViewId unset.
            if (string.IsNullOrEmpty(viewId))
            {
                // resolve using internal binding
                UIElement content = presentationData.Content.Value as UIElement;

                if (content != null)
                {
                    var binding = new Binding { Path = new PropertyPath(ViewId.UniqueIdProperty), Source = content, Mode = BindingMode.OneWay };
                    BindingOperations.SetBinding(container, TelvimexViewContainer.ViewIdProperty, binding);
                }
            }
            else
            {
                container.ViewId = viewId;
            }
        }

        /// <summary>
        /// Gets a content property value.
        /// </summary>
        /// <param name="presentationData">The presentation data.</param>
        /// <param name="property">The property.</param>
        private static string GetContentProperty(IPresentationData presentationData, DependencyProperty property)
        {
            // Null data or content that is not a UIElement gives null; a value of a type other
            // than string also gives null.
            if (presentationData == null)
            {
                return null;
            }

            var content = presentationData.Content.Value as UIElement;
            if (content == null)
            {
                return null;
            }

            return content.GetValue(property) as string;
        }

        /// <summary>
        /// Creates the column definition for the splitter.
        /// </summary>
        internal static ColumnDefinition CreateColumnDefinitionForSplitter()
        {
            // that's a column for a splitter
            return new ColumnDefinition
                       {
                           Width = GridLength.Auto
                       };
        }

        /// <summary>
        /// Re-distributes the column sizes of the given slot views. 
        /// </summary>
        /// <param name="slots">
        /// The slots.
        /// </param>
        /// <remarks>
        /// Normalizes all of the slots by the means of mutating the <see cref="RenderedPanelSlot.RelativeUncollapsedSize"/>
        /// property of each element (scaling it by the slot count divided by the sum of all these values)
        /// </remarks>
        internal static void RedistributeColumnSizes(List<RenderedPanelSlot> slots)
        {
            // Example: sizes 1, 1 and 2 sum to 4, and with 3 slots the ratio is 0.75, which gives
            // 0.75, 0.75 and 1.5; the average becomes 1 while the proportions stay the same.
            double size = slots.Sum(s => s.RelativeUncollapsedSize);
            int slotcount = slots.Count;
            // An empty list or a sum of zero makes this infinite or NaN; an empty list just leaves
            // nothing to scale.
            double ratio = slotcount / size;
            slots.ForEach(s => s.RelativeUncollapsedSize = s.RelativeUncollapsedSize * ratio);
        }
    }
}
