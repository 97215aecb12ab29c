/*
 * Shows a wizard's steps in a list and, when the list grows wider than the control, hides steps
 * one at a time behind placeholder nodes, then brings them back as space returns. Each layout pass
 * queues GenerateProgressIndicator on the UI dispatcher, which removes or restores at most one
 * node. Hidden nodes go on two stacks, one for the tail and one for the head, each paired with the
 * width its removal freed. The next SizeChanged fills in that width from the widths recorded
 * before and after. Assigning a new list discards all of this state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telvimex.LabCore.Dispatching;

namespace Telvimex.LabCore.UI.Controls.Controls
{   
    /// <summary>
    /// Interaction logic for TelvimexWizardProgressIndicator.xaml 
    /// </summary>
    public partial class TelvimexWizardProgressIndicator : UserControl
    {
        public static readonly DependencyProperty ProgressIndicatorListProperty =
        DependencyProperty.Register("ProgressIndicatorList", typeof(IEnumerable<IWizardNode>), typeof(TelvimexWizardProgressIndicator),
                                    new PropertyMetadata(ProgressIndicatorListChanged));

        private static void ProgressIndicatorListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var wp = (TelvimexWizardProgressIndicator)d;
            wp.ProgressIndicator.ItemsSource = (IEnumerable<IWizardNode>)e.NewValue;
            // The stacks refer to nodes of the previous list, so they are replaced and the control
            // starts untruncated.
            wp.removedLastNodes = new Stack<TempWizardNode>();
            wp.removedBeginningNodes = new Stack<TempWizardNode>();
            wp.isTruncated = false;
        }

        /// <summary>
        /// Progress indicator
        /// </summary>
        public IEnumerable<IWizardNode> ProgressIndicatorList
        {
            get
            {
                return (IEnumerable<IWizardNode>)GetValue(ProgressIndicatorListProperty);
            }

            set
            {
                SetValue(ProgressIndicatorListProperty, value);
            }
        }

        /// <summary>
        /// afterSizeChange is the inner list's width after its latest resize, and beforeSizeChange
        /// is the width captured before a node is removed or restored; their difference is the
        /// width one node took.
        /// </summary>
        private double afterSizeChange;
        private double beforeSizeChange;
        private bool isTruncated;
        /// <summary>
        /// The node hidden most recently is on top and is the first to come back.
        /// </summary>
        private Stack<TempWizardNode> removedBeginningNodes;
        private Stack<TempWizardNode> removedLastNodes;

        public TelvimexWizardProgressIndicator()
        {
            InitializeComponent();

            removedLastNodes = new Stack<TempWizardNode>();
            removedBeginningNodes = new Stack<TempWizardNode>();

            ProgressIndicator.LayoutUpdated += ProgressIndicatorLayoutUpdated;
            ProgressIndicator.SizeChanged += ProgressIndicatorSizeChanged;
        }

        private void ProgressIndicatorSizeChanged(object sender, SizeChangedEventArgs e)
        {
            afterSizeChange = ProgressIndicator.ActualWidth;

            // A freshly hidden node has Size 0 and is measured by the resize that follows its
            // removal. Only one stack is updated per resize, and the tail stack is checked first.
            // Example: a control width of 600 and an inner list that shrinks to 480 give the node
            // a Size of 120.
            if (removedLastNodes.Count > 0 && removedLastNodes.Peek().Size <= 0)
            {
                TempWizardNode wizardNode = removedLastNodes.Pop();
                wizardNode.Size = beforeSizeChange - afterSizeChange;
                removedLastNodes.Push(wizardNode);
            }
            else if (removedBeginningNodes.Count > 0 && removedBeginningNodes.Peek().Size <= 0)
            {
                TempWizardNode wizardNode = removedBeginningNodes.Pop();
                wizardNode.Size = beforeSizeChange - afterSizeChange;
                removedBeginningNodes.Push(wizardNode);
            }
        }

        private void ProgressIndicatorLayoutUpdated(object sender, EventArgs e)
        {
            ((IUIDispatcher)UIDispatcher.Instance).BeginInvoke(GenerateProgressIndicator);
        }

        private void GenerateProgressIndicator()
        {
            if (ProgressIndicator == null || ProgressIndicatorList == null)
            {
                return;
            }

            #region ProgressIndicator is too big for the screen

            // Treated as overflowing once the inner list is wider than the control's width minus
            // 5.
            if (ActualWidth < ProgressIndicator.ActualWidth + 5)
            {
                if (!isTruncated)
                {
                    beforeSizeChange = ActualWidth;
                    List<IWizardNode> list = ProgressIndicatorList.ToList();

                    // With fewer than 4 steps, nothing is hidden and isTruncated stays false, so
                    // this check runs again on every pass.
                    if (list.Count < 4)
                    {
                        //do nothing
                    }
                    else
                    {
                        isTruncated = true;

                        // If the last step is not the next one, it is swapped for a placeholder at
                        // the tail; otherwise the first step is swapped for a placeholder marked
                        // IsFirst. Example: steps A to F with F not next become A, B, C, D, E and
                        // a placeholder, with F on the tail stack.
                        if (list.Last().IsNext == false)
                        {
                            DefaultWizardNode defaultWizardNode = new DefaultWizardNode();

                            removedLastNodes.Push(new TempWizardNode(list.Last()));
                            list.Remove(list.Last());
                            list.Insert(list.Count, defaultWizardNode);
                            ProgressIndicator.ItemsSource = list;
                        }
                        else
                        {
                            DefaultWizardNode defaultWizardNode = new DefaultWizardNode { IsFirst = true };

                            removedBeginningNodes.Push(new TempWizardNode(list.First()));
                            list.Remove(list.First());
                            list.Insert(0, defaultWizardNode);
                            ProgressIndicator.ItemsSource = list;
                        }
                    }
                }
                else
                {
                    beforeSizeChange = ActualWidth;
                    // Later passes work on the list already shown, placeholders included, and stop
                    // once only 4 items remain.
                    List<IWizardNode> list = ProgressIndicator.ItemsSource.Cast<IWizardNode>().ToList();

                    if (list.Count <= 4)
                    {
                        //do nothing
                    }
                    else
                    {
                        // When the first shown item is current, or neither of the last two items
                        // is the next step, the item just before the tail placeholder is hidden.
                        // Example: A to E plus a placeholder with A current becomes A to D plus a
                        // placeholder, and E goes on top of F.
                        if (list.ElementAt(0).IsCurrent == true)
                        {
                            removedLastNodes.Push(new TempWizardNode(list.ElementAt(list.Count - 2)));
                            list.RemoveAt(list.Count - 2);
                            ProgressIndicator.ItemsSource = list;
                        }
                        else if (list.ElementAt(list.Count - 2).IsNext == false
                            && list.Last().IsNext == false)
                        {
                            removedLastNodes.Push(new TempWizardNode(list.ElementAt(list.Count - 2)));
                            list.RemoveAt(list.Count - 2);
                            ProgressIndicator.ItemsSource = list;
                        }
                        else if (list.ElementAt(list.Count - 2).IsNext == true
                            || list.Last().IsNext == true)
                        {
                            // A placeholder already at the head is kept, and the step after it is
                            // hidden; the early return skips the IsLast update at the end.
                            if (list.First().StepTitle.Equals(DefaultWizardNode.DefaultStepTitle))
                            {
                                removedBeginningNodes.Push(new TempWizardNode(list.ElementAt(1)));
                                list.Remove(list.ElementAt(1));
                                ProgressIndicator.ItemsSource = list;
                                return;
                            }
                            else
                            {
                                DefaultWizardNode defaultWizardNode = new DefaultWizardNode { IsFirst = true };

                                removedBeginningNodes.Push(new TempWizardNode(list.First()));
                                list.Remove(list.First());
                                list.Insert(0, defaultWizardNode);
                                ProgressIndicator.ItemsSource = list;
                            }
                        }
                    }
                }
            }
            #endregion
            #region ProgressIndicator is smaller than the screen
            
            else if (removedLastNodes.Count > 0)
            {
                // A tail node comes back only when the control is wider than the list's width
                // after its latest resize plus the width recorded for that node.
                if (ActualWidth > afterSizeChange + removedLastNodes.Peek().Size)
                {
                    int count = ProgressIndicatorList.Count();
                    List<IWizardNode> list = ProgressIndicator.ItemsSource.Cast<IWizardNode>().ToList();

                    // The shown count includes placeholders, so once it reaches the full count the
                    // original list is assigned instead of inserting the popped node. Example: six
                    // steps shown as A to E plus a placeholder count 6, so all six steps are shown
                    // again.
                    if (list.Count >= count)
                    {
                        ProgressIndicator.ItemsSource = ProgressIndicatorList;
                        removedLastNodes = new Stack<TempWizardNode>();
                        isTruncated = false;
                    }
                    else
                    {
                        beforeSizeChange = ProgressIndicator.ActualWidth + 5;

                        // With one tail node left, the tail placeholder is replaced by that node,
                        // and isTruncated stays true only while head nodes are still hidden.
                        // Otherwise, the node goes back just before the tail placeholder.
                        if (removedLastNodes.Count == 1)
                        {
                            list.RemoveAt(list.Count - 1);
                            isTruncated = removedBeginningNodes.Count > 0;
                            list.Insert(list.Count, removedLastNodes.Pop().WizardNode);
                        }
                        else
                        {
                            list.Insert(list.Count - 1, removedLastNodes.Pop().WizardNode);
                        }

                        ProgressIndicator.ItemsSource = list;
                    }
                }
            }
            else if (removedBeginningNodes.Count > 0
                && ActualWidth > afterSizeChange + removedBeginningNodes.Peek().Size)
            {
                // Head nodes are restored only after the tail stack is empty, each one right after
                // the head placeholder at index 1. As in the tail branch, reaching the full count
                // swaps in the original list.
                int count = ProgressIndicatorList.Count();
                List<IWizardNode> list = ProgressIndicator.ItemsSource.Cast<IWizardNode>().ToList();

                if (list.Count >= count)
                {
                    ProgressIndicator.ItemsSource = ProgressIndicatorList;
                    removedBeginningNodes = new Stack<TempWizardNode>();
                    isTruncated = false;
                }
                else
                {
                    beforeSizeChange = ProgressIndicator.ActualWidth + 5;
                    list.Insert(1, removedBeginningNodes.Pop().WizardNode);
                    ProgressIndicator.ItemsSource = list;
                }
            }
            #endregion

            // Adjust last item visibility
            if (ProgressIndicator.ItemsSource != null)
            {
                var items = ProgressIndicator.ItemsSource.Cast<IWizardNode>().ToList();
                if (items.Count > 0)
                {
                    // Only the item that is last in the shown list, compared by reference, gets
                    // IsLast, so a tail placeholder is marked rather than the hidden last step.
                    items.ForEach(x => x.IsLast = x == items.Last());
                }
            }
        }
    }

    /// <summary>
    /// Pairs a hidden node with the width its removal freed; Size stays 0 until the next
    /// SizeChanged fills it in.
    /// </summary>
    internal class TempWizardNode
    {
        public TempWizardNode(IWizardNode node)
        {
            WizardNode = node;
        }

        public double Size { get; set; }
        public IWizardNode WizardNode { get; set; }
    }
}
