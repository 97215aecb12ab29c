/*
 * Builds an XHTML bullet list of troubleshooter step titles each time the structured content box
 * raises ContentActionOccurred, and publishes it through the StructuredText dependency property.
 * Each event rebuilds the list from scratch. Every step after the first is visited, and the text
 * of all TextBlocks under that step's RscbTroubleshooterTitle becomes one title.
 * UpdateTroubleshooterSteps then escapes each title and wraps the titles as li items in a ul
 * inside an html body.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.XPath;
using Telvimex.LabCore.UI.Controls.Tools;
using global::System.Globalization;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class RscbTroubleshooterSteps : ContentControl
    {
        /// <summary>
        /// The same object as the constructor argument, kept as the concrete type so
        /// GetTroubleshooterSteps can be called on it.
        /// </summary>
        private readonly TelvimexTroubleshooterContentBox troubleshooterContentBox;

        public static readonly DependencyProperty StructuredTextProperty =
            DependencyProperty.Register("StructuredText", typeof(string), typeof(RscbTroubleshooterSteps), new PropertyMetadata(null));

        private readonly List<string> steps;

        /// <summary>
        /// The access object must actually be a TelvimexTroubleshooterContentBox; any other
        /// implementation fails the cast with an InvalidCastException.
        /// </summary>
        public RscbTroubleshooterSteps(ITelvimexStructuredContentBoxAccess structuredContentBox)
        {
          Guard.ArgumentIsNotNull(structuredContentBox, () => structuredContentBox);
          steps = new List<string>();
          troubleshooterContentBox = (TelvimexTroubleshooterContentBox)structuredContentBox;
          structuredContentBox.ContentActionOccurred += StructuredContentBoxOnContentActionOccurred;
        }


        public string StructuredText
        {
          get
          {
            return (string)GetValue(StructuredTextProperty);
          }
          set
          {
            SetValue(StructuredTextProperty, value);
          }
        }

        private void StructuredContentBoxOnContentActionOccurred(object sender, ContentActionEventArgs contentActionEventArgs)
        {
            // Cleared first so titles from an earlier event do not pile up.
            steps.Clear();
            // Skip(1) drops the first step, so a box with zero or one step yields an empty list.
            var items = troubleshooterContentBox.GetTroubleshooterSteps().Skip(1);
            foreach (var item in items)
            {
                // Steps whose visual tree holds no RscbTroubleshooterTitle are skipped without a
                // list entry.
                var titleControl = item.StepControlContext.AssociatedControl.GetVisualDescendants().OfType<RscbTroubleshooterTitle>().FirstOrDefault();
                if (titleControl != null)
                {
                    var textBlocks = titleControl.GetVisualDescendants().OfType<TextBlock>().ToList();
                    if (textBlocks.Any())
                    {
                        // SelectMany over each Text yields its characters, so all text blocks are
                        // run together with no separator: "Check" and "power" give "Checkpower".
                        string title = string.Join(string.Empty, textBlocks.SelectMany(textBlock => textBlock.Text));
                        // Inserting at index 0 reverses the order: steps B then C end up as C, B.
                        steps.Insert(0, title);
                    }
                }
            }
            UpdateTroubleshooterSteps();
        }

        private void UpdateTroubleshooterSteps()
        {
            // Escape turns XML special characters into entities, so a title such as "a < b" cannot
            // break the markup; an empty list gives "<ul></ul>".
            var element = string.Format(CultureInfo.InvariantCulture, "<ul>{0}</ul>",
              string.Concat(
                steps.Select(step => "<li>" + System.Security.SecurityElement.Escape(step) + "</li>")
                )
              );
            StructuredText = string.Format(CultureInfo.InvariantCulture, "<?xml version=\"1.0\"?><html xmlns=\"http://www.w3.org/1999/xhtml\"><body>{0}</body></html>", element);
        }
    }
}
