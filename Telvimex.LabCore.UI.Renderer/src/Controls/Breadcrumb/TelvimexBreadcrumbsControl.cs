/*
 * Builds a list of breadcrumb item controls from the bound Breadcrumbs sequence and feeds it to
 * the templated PART_BreadcrumbsItemsControl. The list holds first, middle, last or single items,
 * plus one shared ellipsis item and one title item. Any change to Breadcrumbs, to an observed node
 * collection, to Title or to ReplaceLastBreadcrumbByTitleIfSet rebuilds the list from scratch.
 * After each rebuild and each template application, ActivatedBreadcrumb is mapped to the item that
 * holds that node. Clicking an item runs Command with the item's node.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telvimex.LabCore.UI.Controls.ShellControls;
using Telvimex.LabCore.UI.Renderer.PanelManagement;

namespace Telvimex.LabCore.UI.Renderer.Controls.Breadcrumb
{
    public class TelvimexBreadcrumbsControl : Control
    {
        public static readonly DependencyProperty BreadcrumbsProperty =
            DependencyProperty.Register("Breadcrumbs", typeof (IEnumerable<IBreadcrumbNode>), typeof (TelvimexBreadcrumbsControl), new PropertyMetadata(null, (d, e) => ((TelvimexBreadcrumbsControl) d).BreadcrumbsNodeChanged(e)));

        public IEnumerable<IBreadcrumbNode> Breadcrumbs
        {
            get { return (IEnumerable<IBreadcrumbNode>) GetValue(BreadcrumbsProperty); }
            set { SetValue(BreadcrumbsProperty, value); }
        }

        public static readonly DependencyProperty EllipsisStyleProperty =
            DependencyProperty.Register("EllipsisStyle", typeof(Style), typeof(TelvimexBreadcrumbsControl), new PropertyMetadata(null));

        public Style EllipsisStyle
        {
            get { return (Style)GetValue(EllipsisStyleProperty); }
            set { SetValue(EllipsisStyleProperty, value); }
        }

        public static readonly DependencyProperty TitleStyleProperty =
            DependencyProperty.Register("TitleStyle", typeof (Style), typeof (TelvimexBreadcrumbsControl), new PropertyMetadata(null));

        public Style TitleStyle
        {
            get { return (Style) GetValue(TitleStyleProperty); }
            set { SetValue(TitleStyleProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof (TelvimexViewCaption), typeof (TelvimexBreadcrumbsControl), new PropertyMetadata(null, (d, e) => ((TelvimexBreadcrumbsControl) d).TitleChanged()));

        public TelvimexViewCaption Title
        {
            get { return (TelvimexViewCaption) GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof (System.Windows.Input.ICommand), typeof (TelvimexBreadcrumbsControl), new PropertyMetadata(null));

        public System.Windows.Input.ICommand Command
        {
            get { return (System.Windows.Input.ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// The node given here is matched by reference against the items' Content, so it must be
        /// one of the nodes in Breadcrumbs to select anything.
        /// </summary>
        public static readonly DependencyProperty ActivatedBreadcrumbProperty =
            DependencyProperty.Register("ActivatedBreadcrumb", typeof (IBreadcrumbNode), typeof (TelvimexBreadcrumbsControl), new PropertyMetadata(null, (d, e) => ((TelvimexBreadcrumbsControl) d).ActivatedBreadcrumbChanged()));

        public IBreadcrumbNode ActivatedBreadcrumb
        {
            get { return (IBreadcrumbNode) GetValue(ActivatedBreadcrumbProperty); }
            set { SetValue(ActivatedBreadcrumbProperty, value); }
        }

        /// <summary>
        /// When true and Title is set, the last crumb's node moves into the title item instead of
        /// getting its own item.
        /// </summary>
        public static readonly DependencyProperty ReplaceLastBreadcrumbByTitleIfSetProperty = DependencyProperty.Register(
            "ReplaceLastBreadcrumbByTitleIfSet",
            typeof (bool),
            typeof (TelvimexBreadcrumbsControl),
            new PropertyMetadata(false, (d, e) => ((TelvimexBreadcrumbsControl) d).ReplaceLastBreadcrumbByTitleIfSetChanged()));

        public bool ReplaceLastBreadcrumbByTitleIfSet
        {
            get { return (bool) GetValue(ReplaceLastBreadcrumbByTitleIfSetProperty); }
            set { SetValue(ReplaceLastBreadcrumbByTitleIfSetProperty, value); }
        }

        /// <summary>
        /// Both items are created once and reused across rebuilds. Their styles stay bound to
        /// EllipsisStyle and TitleStyle.
        /// </summary>
        private readonly BreadcrumbItemsControlItem ellipsisItem;
        private readonly BreadcrumbItemsControlTitleItem breadcrumbTitleItem;
        /// <summary>
        /// Serves as the items control's ItemsSource and is changed in place, never replaced, so
        /// rebuilds show up without reassigning the source.
        /// </summary>
        private readonly ObservableCollection<BreadcrumbItemsControlItem> internalBreadcrumbs;
        /// <summary>
        /// Stays null until a template supplies the part, and every use of it checks for that.
        /// </summary>
        private BreadcrumbItemsControl breadcrumbsItemControl;

        static TelvimexBreadcrumbsControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (TelvimexBreadcrumbsControl), new FrameworkPropertyMetadata(typeof (TelvimexBreadcrumbsControl)));
        }

        /// <summary>
        /// Until Breadcrumbs is set, the list holds just the ellipsis item followed by the title
        /// item.
        /// </summary>
        public TelvimexBreadcrumbsControl()
        {
            ellipsisItem = new ItemsControlEllipsisItem();
            ellipsisItem.SetBinding(StyleProperty, new Binding { Path = new PropertyPath(EllipsisStyleProperty), Source = this });

            breadcrumbTitleItem = new BreadcrumbItemsControlTitleItem();
            breadcrumbTitleItem.SetBinding(StyleProperty, new Binding { Path = new PropertyPath(TitleStyleProperty), Source = this });
            breadcrumbTitleItem.SetBinding(BreadcrumbItemsControlTitleItem.TelvimexViewCaptionProperty, new Binding { Path = new PropertyPath(TitleProperty), Source = this, FallbackValue = null});

            // Flags read by BreadcrumbPanel: the ellipsis item is marked as the ellipsis, and the
            // title item as static.
            BreadcrumbPanel.SetIsEllipsisItem(ellipsisItem, true);
            BreadcrumbPanel.SetIsStaticItem(breadcrumbTitleItem, true);
            internalBreadcrumbs = new ObservableCollection<BreadcrumbItemsControlItem>();

            internalBreadcrumbs.Add(ellipsisItem);
            internalBreadcrumbs.Add(breadcrumbTitleItem);
        }

        private void TitleChanged()
        {
            RecreateInternalCollection();
        }

        private void ActivatedBreadcrumbChanged()
        {
            UpdateActivatedItem();
        }

        private void UpdateActivatedItem()
        {
            if (breadcrumbsItemControl != null)
            {
                if (ActivatedBreadcrumb == null)
                {
                    breadcrumbsItemControl.ActivatedItem = null;
                }
                else
                {
                    // When the title item has taken over the last node, it is the only item with
                    // that Content, so activating the last node selects the title item. A node not
                    // in the list gives null.
                    breadcrumbsItemControl.ActivatedItem = internalBreadcrumbs.FirstOrDefault(item => item.Content == ActivatedBreadcrumb);
                }
            }
        }

        private void ReplaceLastBreadcrumbByTitleIfSetChanged()
        {
            RecreateInternalCollection();
        }

        /// <summary>
        /// Only an ObservableCollection&lt;BreadcrumbNode&gt; is watched for changes. Any other
        /// sequence is read on assignment, and later changes to it appear only after the property
        /// is set again. The old collection is unhooked so it no longer triggers rebuilds.
        /// </summary>
        private void BreadcrumbsNodeChanged(DependencyPropertyChangedEventArgs e)
        {
            var oldCollection = e.OldValue as ObservableCollection<BreadcrumbNode>;
            if (oldCollection != null)
                oldCollection.CollectionChanged -= BreadcrumbCollectionChanged;
            var newCollection = e.NewValue as ObservableCollection<BreadcrumbNode>;
            if (newCollection != null)
                newCollection.CollectionChanged += BreadcrumbCollectionChanged;
            RecreateInternalCollection();
        }

        private void BreadcrumbCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RecreateInternalCollection();
        }

        /// <summary>
        /// The finally block makes sure DisableDispatchedUpdating runs after
        /// EnableDispatchedUpdating even if building fails, for example when Create's guard rejects
        /// a null node.
        /// </summary>
        private void RecreateInternalCollection()
        {
            Telvimex.LabCore.UI.Controls.CalloutService.Callout.EnableDispatchedUpdating();
            try
            {
                internalBreadcrumbs.Clear();
                // With Breadcrumbs null the list stays empty, without even the ellipsis or title
                // item.
                if (Breadcrumbs != null)
                {
                    PopulateInternalBreadcrumbs();
                    // Example: for nodes A, B, C, population gives A, ellipsis, B, C. Item C is
                    // then removed and the title item takes C as its BreadcrumbNode and Content,
                    // giving A, ellipsis, B, title. An empty sequence skips the move and leaves
                    // only the title item.
                    if (this.ReplaceLastBreadcrumbByTitleIfSet && this.Title != null)
                    {
                        var lastIndex = this.internalBreadcrumbs.Count - 1;
                        if (this.internalBreadcrumbs.Count > 0)
                        {
                            this.breadcrumbTitleItem.BreadcrumbNode = this.internalBreadcrumbs[lastIndex].Content as IBreadcrumbNode;
                            this.breadcrumbTitleItem.Content = this.internalBreadcrumbs[lastIndex].Content;
                            this.internalBreadcrumbs.RemoveAt(lastIndex);
                        }
                        this.internalBreadcrumbs.Add(breadcrumbTitleItem);
                    }
                    else
                    {
                        // Without the replacement, the title item follows every crumb and its
                        // BreadcrumbNode is cleared.
                        this.internalBreadcrumbs.Add(breadcrumbTitleItem);
                        this.breadcrumbTitleItem.BreadcrumbNode = null;
                    }
                }
                UpdateActivatedItem();
            }
            finally
            {
                Telvimex.LabCore.UI.Controls.CalloutService.Callout.DisableDispatchedUpdating();
            }
        }

        /// <summary>
        /// Breadcrumbs is enumerated more than once, by Count and then by Single or foreach. A
        /// single node yields one single item and no ellipsis. Otherwise the first node comes
        /// first, the ellipsis goes in before the second node, and the last node is marked static.
        /// Two nodes give first, ellipsis, last; four give first, ellipsis, middle, middle, last.
        /// </summary>
        private void PopulateInternalBreadcrumbs()
        {
            var index = 0;
            var count = Breadcrumbs.Count();
            if (count == 1)
            {
                internalBreadcrumbs.Add(Create<BreadcrumbItemsControlSingleItem>(Breadcrumbs.Single()));
            }
            else
            {
                int lastIndex = count - 1;
                foreach (var breadcrumb in Breadcrumbs)
                {
                    if (index == 1) // springe vom 1. Element auf die Ellipse
                    {
                        internalBreadcrumbs.Add(ellipsisItem);
                    }

                    if (index == 0)
                    {
                        internalBreadcrumbs.Add(Create<BreadcrumbItemsControlFirstItem>(breadcrumb));
                    }
                    else if (index == lastIndex)
                    {
                        var item = Create<BreadcrumbItemsControlLastItem>(breadcrumb);
                        BreadcrumbPanel.SetIsStaticItem(item, true);
                        internalBreadcrumbs.Add(item);
                    }
                    else
                    {
                        internalBreadcrumbs.Add(Create<BreadcrumbItemsControlItem>(breadcrumb));
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// The guard throws on a null node. The node serves as both Content and command parameter,
        /// and each item's BreadcrumbCommand is bound to this control's Command.
        /// </summary>
        private T Create<T>(IBreadcrumbNode node) where T : BreadcrumbItemsControlItem, new()
        {
            Guard.ArgumentIsNotNull(node, () => node);
            var item = new T
                       {
                           Content = node,
                           BreadcrumbCommandParameter = node
                       };
            item.SetBinding(BreadcrumbItemsControlItem.BreadcrumbCommandProperty, new Binding { Path = new PropertyPath(CommandProperty), Source = this });
            return item;
        }

        /// <summary>
        /// The previous part is detached from the list and command before the new template part is
        /// looked up. UpdateActivatedItem runs afterwards because ActivatedBreadcrumb may have been
        /// set before any part existed.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (breadcrumbsItemControl != null)
            {
                this.breadcrumbsItemControl.ItemsSource = null;
                this.breadcrumbsItemControl.Command = null;
            }

            base.OnApplyTemplate();
            breadcrumbsItemControl = GetTemplateChild("PART_BreadcrumbsItemsControl") as BreadcrumbItemsControl;

            if (breadcrumbsItemControl != null)
            {
                this.breadcrumbsItemControl.ItemsSource = internalBreadcrumbs;
                this.breadcrumbsItemControl.Command = new DelegateCommand<BreadcrumbItemsControlItem>(ExecuteCommand);
            }
            UpdateActivatedItem();
        }

        /// <summary>
        /// Passes the item's node, not the item itself, to Command. Nothing happens when no Command
        /// is set.
        /// </summary>
        private void ExecuteCommand(BreadcrumbItemsControlItem o)
        {
            var command = Command;
            if (command != null)
                command.Execute(o.Content);
        }
    }
}
