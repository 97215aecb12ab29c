/*
 * A form attribute whose view control and edit control are the same read-only TextBlock, built by
 * the base class. That TextBlock is bound either to the caller's binding or to this attribute's
 * own Text property. Its wrapping and trimming stay bound to this attribute's dependency
 * properties. When the parent is a TelvimexAttributeGrid in Wide vertical spacing mode, the
 * caption sits in a Border of height VsgParameterMapping.Instance.Y. In that mode the value text
 * also gets equal top and bottom margins to centre it within that same height.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telvimex.LabCore.UI.Controls.Extensions;
using Telvimex.LabCore.UI.Parameterization.Mapping;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    ///     Represents a TelvimexAttribute which contains a TextBlock
    /// </summary>
    public class TelvimexTextBlockAttribute : TelvimexAttributeBase
    {
        /// <summary>
        /// Defaults to Wrap, so long values break onto further lines unless a caller changes it.
        /// </summary>
        public static readonly DependencyProperty TextWrappingProperty =
            DependencyProperty.Register("TextWrapping", typeof(TextWrapping), typeof(TelvimexTextBlockAttribute),
                                        new PropertyMetadata(TextWrapping.Wrap));

        public static readonly DependencyProperty TextTrimmingProperty =
            DependencyProperty.Register("TextTrimming", typeof(TextTrimming), typeof(TelvimexTextBlockAttribute),
                                        new PropertyMetadata(TextTrimming.None));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TelvimexTextBlockAttribute),
                                        new PropertyMetadata(null));
                                        
        /// <summary>
        ///     The text wrapping.
        /// </summary>
        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        /// <summary>
        ///     The text trimming.
        /// </summary>
        public TextTrimming TextTrimming
        {
            get { return (TextTrimming)GetValue(TextTrimmingProperty); }
            set { SetValue(TextTrimmingProperty, value); }
        }
        
        /// <summary>
        /// The Text can be set directly instead of using a binding.
        /// </summary>
        public string Text
        {
            get { return (string) GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public TelvimexTextBlockAttribute ()
	    {
	        // Set in the constructor so it acts as this attribute's default; callers can still
	        // change it afterwards.
	        CaptionVerticalAlignment = VerticalAlignment.Top;
	    }
        
        public override FrameworkElement CreateCaptionControl(TelvimexAttributeBase attribute, IValueConverter converter)
        {
            var border = new Border();
            // The cast expects the base class to return a TextBlock; any other element type throws
            // InvalidCastException here.
            var textBlock = (TextBlock)base.CreateCaptionControl(attribute, converter);

            textBlock.VerticalAlignment = VerticalAlignment.Center;
            border.Child = textBlock;

            var grid = ParentAttribute as TelvimexAttributeGrid;
            if (grid != null && grid.VerticalSpacingMode == TelvimexAttributeGridVerticalSpacingMode.Wide)
            {
                // Gives the caption the same height as a wide grid row, so the centred text lines
                // up with the centred value text.
                border.Height = VsgParameterMapping.Instance.Y;

            }
            border.VerticalAlignment = VerticalAlignment.Top;
            return border;
        }
        
        public override FrameworkElement CreateEditControl(Binding binding)
        {
            // Text blocks are not editable; the edit control is the view control.
            return this.CreateViewControl(binding);
        }

        public override FrameworkElement CreateViewControl(Binding binding)
        {
            // A null binding falls back to this attribute's Text property, which is what lets Text
            // be set directly.
            var bindingCopy = binding ?? new Binding { Source = this, Path = new PropertyPath(TextProperty) };
            
            var viewControl = (TextBlock) base.CreateViewControl(bindingCopy);
            viewControl.Bind(TextBlock.TextWrappingProperty, this, TextWrappingProperty);
            viewControl.Bind(TextBlock.TextTrimmingProperty, this, TextTrimmingProperty);
            // Measuring with unlimited space gives the text's desired height before layout has
            // run, and the margin below needs that height.
            viewControl.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            var grid = ParentAttribute as TelvimexAttributeGrid;
            double marginTop;
            if (grid != null && grid.VerticalSpacingMode == TelvimexAttributeGridVerticalSpacingMode.Wide)
            {
                // For example, with Y = 30 and a desired height of 16, the margin is (30 - 16) / 2
                // = 7 above and below. Text taller than Y would give a negative margin, so it is
                // clamped to 0.
                marginTop = Math.Max(0, (VsgParameterMapping.Instance.Y - viewControl.DesiredSize.Height) / 2d);
            }
            else
            {
                marginTop = 0;
            }

            // Only the top and bottom margins change; the left and right margins set by the base
            // control are kept.
            viewControl.Margin = new Thickness(viewControl.Margin.Left, marginTop, viewControl.Margin.Right, marginTop);
            // LineHeight is bound to the value that the markup extension provides for 1.3, rather
            // than set to a fixed number.
            viewControl.SetBinding(TextBlock.LineHeightProperty, MarkupExtensions.LineHeightExtension.ProvideValue(1.3));

            return viewControl;
        }

        public object TelvimexAttributeGridBase { get; set; }
    }
}
