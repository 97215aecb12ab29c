using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

using Telvimex.LabCore.Collections;

namespace Telvimex.LabCore.UI.Controls.Controls
{
	/// <summary>
	/// Implements a wrapping panel with flexible text handling.
	/// </summary>
	[ContentProperty("Elements")]
	public class TextWrappingPanel : WrappingPanel
	{
		#region Construction and Destruction

		/// <summary>
		/// Creates a new instance of the <see cref="TextWrappingPanel"/> class.
		/// </summary>
		public TextWrappingPanel()
		{
			// Elements holds the content as written; Children is rebuilt from it on every measure,
			// with long text blocks replaced by clones that each hold one line.
			this.Elements = new ElementCollection();

			// Text blocks added later get their text watched, and any change to the collection
			// forces a new measure so the lines are rebuilt.
			this.Elements.CollectionChanged += this.ElementsCollectionChanged;

			// AddValueChanged keeps the panel referenced by the property descriptor, so the
			// handlers are removed while the panel is unloaded and attached again on load.
			this.Unloaded += (sender, args) => this.Elements.OfType<TextBlock>().ForEach(DetachTextChangedHandler);
			this.Loaded += (sender, args) => this.Elements.OfType<TextBlock>().ForEach(AttachTextChangedHandler);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the elements.
		/// </summary>
		/// <value>The elements.</value>
		public ElementCollection Elements
		{
			get { return (ElementCollection)this.GetValue(ElementsProperty); }
			private set { this.SetValue(ElementsProperty, value); }
		}

		/// <summary>
		/// Dependency property for the <see cref="Elements"/> property.
		/// </summary>
		public static readonly DependencyProperty ElementsProperty =
			DependencyProperty.Register(
				"Elements",
				typeof(ElementCollection),
				typeof(TextWrappingPanel),
				null);

		/// <summary>
		/// Dependency property for the attached Alignment property.
		/// </summary>
		public static readonly DependencyProperty AlignmentProperty =
			DependencyProperty.RegisterAttached(
				"Alignment",
				typeof(ElementAlignment),
				typeof (TextWrappingPanel),
				new PropertyMetadata(ElementAlignment.TopToTop, AlignmentPropertyChanged));

		/// <summary>
		/// Sets the alignment of a given <see cref="DependencyObject"/>.
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="dependencyObject"/> is <see langword="null"/>.</exception>
		public static void SetAlignment(DependencyObject dependencyObject, ElementAlignment value)
		{
			Guard.ArgumentIsNotNull(
				dependencyObject,
				"dependencyObject");

			dependencyObject.SetValue(AlignmentProperty, value);
		}

		/// <summary>
		/// Gets the alignment of the given <see cref="DependencyObject"/>.
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		/// <returns>The alignment.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="dependencyObject"/> is <see langword="null"/>.</exception>
		public static ElementAlignment GetAlignment(DependencyObject dependencyObject)
		{
			Guard.ArgumentIsNotNull(
				dependencyObject,
				"dependencyObject");

			return (ElementAlignment)dependencyObject.GetValue(AlignmentProperty);
		}

		/// <summary>
		/// Adds a new element to the end of the <see cref="Elements"/> collection.
		/// </summary>
		/// <param name="element">
		/// The element that is added to the children collection of the WrappingPanel.
		/// </param>
		public override void AddElement(UIElement element)
		{
			this.Elements.Add(element);
		}

		#endregion

		#region Protected Methods and Functions

		/// <summary>
		/// Arranges the line controls.
		/// </summary>
		/// <param name="layoutLine">The layout line.</param>
		/// <param name="totalSize">Size of the total.</param>
		protected override void ArrangeLineControls(LayoutLine layoutLine, FlowSize totalSize)
		{
			// A line that contains a text block is aligned on a shared baseline, where
			// maximumOffset is the largest text baseline or BottomToBaseline height in the line.
			// Lines without text blocks use the base arrangement.
			Guard.ArgumentIsNotNull(layoutLine, "layoutLine");
			Guard.ArgumentIsNotNull(totalSize, "totalSize");

			// does the current line possibly consist of text blocks?
			bool hasTextBlock = false;

			// maximum baseline offset so far
			double maximumOffset = 0.0;

			// determine maximum baseline offset
			for (int i = layoutLine.FirstChildIndex; i <= layoutLine.LastChildIndex; i++)
			{
				UIElement child = this.Children[i];
				var textBlock = child as TextBlock;

				if (textBlock != null)
				{
					hasTextBlock = true;
					maximumOffset = Math.Max(textBlock.BaselineOffset, maximumOffset);
				}
				else
				{
					var alignment = GetAlignment(child);

					// The bottom of a BottomToBaseline element sits on the baseline, so its full
					// height counts as baseline offset. For example, a 30 high element beside text
					// with baseline 12 moves the baseline to 30.
					if (alignment == ElementAlignment.BottomToBaseline)
					{
						maximumOffset = Math.Max(child.DesiredSize.Height, maximumOffset);
					}
				}
			}

			if (hasTextBlock)
			{
				var currentOffset = new FlowSize(Orientation);

				for (int i = layoutLine.FirstChildIndex; i <= layoutLine.LastChildIndex; i++)
				{
					UIElement child = this.Children[i];
					var size = new FlowSize(Orientation)
					{
						Flow = currentOffset.Flow,
						Other = totalSize.Other,
					};

					Size desiredSize = child.DesiredSize;
					var textBlock = child as TextBlock;

					if (textBlock != null)
					{
						// Shifts each text block down so its baseline meets maximumOffset: with
						// baselines 12 and 16, the first block sits 4 lower. Other alignments keep
						// the line top.
						size.Other += maximumOffset - textBlock.BaselineOffset;
					}
					else
					{
						ElementAlignment alignment = GetAlignment(child);
						if (alignment == ElementAlignment.BottomToBaseline)
						{
							size.Other += maximumOffset - desiredSize.Height;
						}

						var fe = child as FrameworkElement;
						// A stretching element without a fixed width takes all flow space left in
						// the line, floored at zero, and the next element starts after it.
						if (fe != null && double.IsNaN(fe.Width) && fe.HorizontalAlignment == HorizontalAlignment.Stretch)
						{
							// strech over whole panel width
							double tempWidth = Math.Max(0.0, totalSize.Flow - currentOffset.Flow);
							desiredSize = new Size(tempWidth, desiredSize.Height);
						}
					}

					child.Arrange(new Rect(size.ToPoint(), desiredSize));

					// next element start
					var delta = new FlowSize(this.Orientation, desiredSize);
					currentOffset.Flow += delta.Flow;
				}
			}
			else
			{
				base.ArrangeLineControls(layoutLine, totalSize);
			}
		}

		/// <summary>
		/// Determines the layout lines.
		/// </summary>
		/// <param name="availableSize">Size of the available.</param>
		protected override Size DetermineLayoutLines(Size availableSize)
		{
			this.LayoutLines.Clear();

			var currentLineSize = new FlowSize(this.Orientation);
			var totalSize = new FlowSize(this.Orientation);
			var maxLineSize = new FlowSize(this.Orientation, availableSize);

			// chars, which characterize a word wrapping
			char[] wordWrappingChars = new[] { ' ', '-' };

			// LayoutLines and Children are both rebuilt here. A text block that gets split never
			// enters Children; only its clones do.
			this.Children.Clear();
			int childrenCount = 0;
			foreach (UIElement child in this.Elements)
			{
				var textBlock = child as TextBlock;
				FlowBreaks flowBreak = GetFlowBreak(child);
				bool isSplit = false;

				if ((flowBreak & FlowBreaks.Before) == FlowBreaks.Before)
				{
					// Closes the line at the last child already added, before this element goes
					// in.
					NewLayoutLine(currentLineSize, totalSize, childrenCount - 1);
				}

				if (textBlock != null)
				{
					var textBlockWidth = GetTextBlockWidth(textBlock);

					// Text that does not fit into the rest of the line, margins included, is split
					// into tokens.
					if (currentLineSize.Flow + textBlockWidth > maxLineSize.Flow)
					{
						TextBlock splitTextBlock = CloneTextBlock(textBlock);
						double splitWidths = splitTextBlock.Margin.Left + splitTextBlock.Margin.Right;
						string remainingText = textBlock.Text;
						string lastToken = string.Empty, currentToken = string.Empty, token;
						int j = 0, nextIndex;
						do
						{
							// search for next word wrap char
							nextIndex = remainingText.IndexOfAny(wordWrappingChars, j);
							// A token ends just after a space or hyphen and keeps that separator,
							// so "ab-cd ef" yields "ab-", "cd " and "ef". Without a separator, the
							// rest of the text is one token.
							nextIndex = nextIndex < 0 ? remainingText.Length : nextIndex + 1;

							// current token
							token = remainingText.Substring(j, nextIndex - j);

							// current token + all previous (look ahead)
							lastToken = currentToken;
							// currentToken collects the text for the current clone. lastToken is
							// the same text without the newest token and is used when that token
							// overflows.
							currentToken += token;

							splitTextBlock.Text = token;

							// width for current token
							var tokenWidth = GetTextBlockWidth(splitTextBlock) - splitTextBlock.Margin.Left - splitTextBlock.Margin.Right;

							// token width + all previous widths
							splitWidths += tokenWidth;

							// needs a token new line?
							j = nextIndex;

							// splitWidths is the sum of the tokens measured one by one, plus the
							// clone's margins.
							bool needANewTokenLine = (currentLineSize.Flow + splitWidths > maxLineSize.Flow);

							if (needANewTokenLine || j == remainingText.Length)
							{
								// only possiblity: part of given text width fits into a complete line => including all tokens until here, complete line is filled
								// => all previous tokens
								splitTextBlock.Text = needANewTokenLine ? lastToken : currentToken;

								childrenCount++;
								this.Children.Add(splitTextBlock);
								splitTextBlock.Measure(availableSize);

								currentLineSize.Other = Math.Max(currentLineSize.Other, splitTextBlock.DesiredSize.Height);
								currentLineSize.Flow += splitTextBlock.DesiredSize.Width;

								// This is reached only on overflow, because without overflow a
								// clone is emitted only at the end of the text. The overflowing
								// token starts a new clone on the next line, and its width plus
								// the margins become the new sum.
								if (j < remainingText.Length || needANewTokenLine)
								{
									// new text block with last concatenated token on next line
									NewLayoutLine(currentLineSize, totalSize, childrenCount - 1);

									splitTextBlock = CloneTextBlock(textBlock);
									splitWidths = tokenWidth + splitTextBlock.Margin.Left + splitTextBlock.Margin.Right;
									currentToken = token;

									// When the overflowing token was also the last one, it is
									// emitted here, because the loop ends after this pass.
									if (j == remainingText.Length)
									{
										// apply the rest
										splitTextBlock.Text = currentToken;
										childrenCount++;
										this.Children.Add(splitTextBlock);
										splitTextBlock.Measure(availableSize);

										currentLineSize.Other = Math.Max(currentLineSize.Other, splitTextBlock.DesiredSize.Height + splitTextBlock.Margin.Top + splitTextBlock.Margin.Bottom);
										currentLineSize.Flow += splitWidths;
									}
								}
							}
						}
						while (j < remainingText.Length);

						isSplit = true;
					}
				}

				if (!isSplit)
				{
					this.Children.Add(child);

					Size size = availableSize;
					if (textBlock == null)
					{
						var fe = child as FrameworkElement;
						// The element is measured with what is left of the current line as its
						// width, so a stretching element fills the line it starts on. The width is
						// zero when the line is already full.
						if (fe != null && double.IsNaN(fe.Width) && fe.HorizontalAlignment == HorizontalAlignment.Stretch)
						{
							// strech over whole panel width
							double tempWidth = Math.Max(0.0, maxLineSize.Flow - currentLineSize.Flow);
							size = new Size(tempWidth, availableSize.Height);
						}
					}
					
					child.Measure(size);

					var childSize = new FlowSize(this.Orientation, child.DesiredSize);

					// An element that does not fit starts a new line. The old line ends at
					// childrenCount - 1, the child added before this one, because childrenCount is
					// raised only afterwards.
					if (currentLineSize.Flow + childSize.Flow > maxLineSize.Flow)
					{
						NewLayoutLine(currentLineSize, totalSize, childrenCount - 1);

						currentLineSize = childSize;
					}
					else
					{
						currentLineSize.Flow += childSize.Flow;
						currentLineSize.Other = Math.Max(currentLineSize.Other, childSize.Other);
					}

					childrenCount++;
				}

				if ((flowBreak & FlowBreaks.After) == FlowBreaks.After)
				{
					NewLayoutLine(currentLineSize, totalSize, childrenCount - 1);
				}
			}

			// The last line is still open after the loop and is closed here.
			NewLayoutLine(currentLineSize, totalSize, childrenCount - 1);
			if (this.LayoutLines.Count > 0)
			{
				totalSize.Other -= this.LineSpacing;
			}

			return totalSize.ToSize();
		}

		private static double GetTextBlockWidth(TextBlock textBlock)
		{
			// Measuring with infinite space gives the single-line width. It also overwrites the
			// block's DesiredSize until the block is measured again.
			textBlock.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
			return textBlock.DesiredSize.Width;
		}

		#endregion

		#region Event Handling

		private void ElementsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				e.NewItems.OfType<TextBlock>().ForEach(AttachTextChangedHandler);
			}

			if (e.OldItems != null)
			{
				e.OldItems.OfType<TextBlock>().ForEach(DetachTextChangedHandler);
			}

			this.InvalidateMeasure();
		}

		private void DetachTextChangedHandler(TextBlock textBlock)
		{
			var dpd = DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock));
			dpd.RemoveValueChanged(textBlock, this.TextChangedHandler);
		}

		private void AttachTextChangedHandler(TextBlock textBlock)
		{
			// Detaching first stops a block from getting the handler twice when Loaded runs again
			// after it was added.
			DetachTextChangedHandler(textBlock);

			var dpd = DependencyPropertyDescriptor.FromProperty(TextBlock.TextProperty, typeof(TextBlock));
			dpd.AddValueChanged(textBlock, this.TextChangedHandler);
		}

		private void TextChangedHandler(object sender, EventArgs e)
		{
			this.InvalidateMeasure();
		}

		#endregion

		private static void AlignmentPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var fe = obj as FrameworkElement;
			if (fe != null)
			{
				// Only an element with a logical parent triggers a new measure here.
				var parent = fe.Parent as UIElement;
				if (parent != null)
				{
					parent.InvalidateMeasure();
				}
			}
		}

		private static TextBlock CloneTextBlock(TextBlock referenceBlock)
		{
			var textBlock = new TextBlock();

			textBlock.TextDecorations = referenceBlock.TextDecorations;

			// copy formatting
			textBlock.FontFamily = referenceBlock.FontFamily;
			textBlock.FontSize = referenceBlock.FontSize;
			textBlock.FontStyle = referenceBlock.FontStyle;
			textBlock.FontWeight = referenceBlock.FontWeight;
			textBlock.FontStretch = referenceBlock.FontStretch;
			textBlock.VerticalAlignment = referenceBlock.VerticalAlignment;

			// Only locally set brushes are copied; otherwise the clone takes what it inherits as a
			// child of the panel.
			if (referenceBlock.ReadLocalValue(TextBlock.ForegroundProperty) != DependencyProperty.UnsetValue)
			{
				textBlock.Foreground = referenceBlock.Foreground;
			}

			if (referenceBlock.ReadLocalValue(TextBlock.BackgroundProperty) != DependencyProperty.UnsetValue)
			{
				textBlock.Background = referenceBlock.Background;
			}

			if (textBlock.Margin != referenceBlock.Margin)
			{
				textBlock.Margin = referenceBlock.Margin;
			}

			// Text is not copied; the caller sets it. Each clone holds exactly the text chosen for
			// one line, and the width sums assume that text stays on a single line.
			textBlock.TextWrapping = TextWrapping.NoWrap;

			return textBlock;
		}
	}
	#region Auxiliary functions

	/// <summary>
	/// Defines a collection of controls.
	/// </summary>
	public class ElementCollection : ObservableCollection<UIElement>
	{
		/// <summary>
		/// Removes all items one by one, so that each removed item is reported.
		/// </summary>
		protected override void ClearItems()
		{
			while (this.Count > 0)
			{
				this.RemoveAt(this.Count - 1);
			}
		}
	}

	#endregion
}
