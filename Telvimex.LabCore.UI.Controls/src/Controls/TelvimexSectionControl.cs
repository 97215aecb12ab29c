/*
 * Builds a tab section for each object in ObjectsItemsSource and assigns the resulting list of
 * TelvimexSectionItem containers to ItemsSource. Each section's header comes from HeaderTemplate
 * first, then from a HeaderDisplayMemberPath binding, and otherwise from the object itself.
 * Selection changes copy the selected section's header text into CurrentSectionHeader.
 * HeaderTemplate, HeaderDisplayMemberPath and ItemTemplate are read only while sections are built,
 * so they must be set before ObjectsItemsSource. Changing them later does not rebuild existing
 * sections.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    /// Tab control with the tabs on the left, and its sections can be built from any plain object
    /// list through ObjectsItemsSource.
    /// </summary>
    public class TelvimexSectionControl : TelvimexTabControl
    {

        /// <summary>
        /// Only OnSelectionChanged writes this, so it holds the selected section's header text, or
        /// null.
        /// </summary>
        public static readonly DependencyProperty CurrentSectionHeaderProperty = DependencyProperty.Register("CurrentSectionHeader", typeof(object), typeof(TelvimexSectionControl), new PropertyMetadata(null));
        /// <summary>
        /// Only assigning a different value runs the rebuild. Adding to or removing from the same
        /// collection leaves the sections as they were.
        /// </summary>
        public static readonly DependencyProperty ObjectsItemsSourceProperty = DependencyProperty.Register("ObjectsItemsSource", typeof(IEnumerable), typeof(TelvimexSectionControl), new PropertyMetadata(null, ObjectsItemsSourceChanged));
        public static readonly DependencyProperty TitleVisibilityProperty = DependencyProperty.Register("TitleVisibility", typeof(Visibility), typeof(TelvimexSectionControl),new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty ContentMarginProperty = DependencyProperty.Register("ContentMargin", typeof(Thickness), typeof(TelvimexSectionControl), new PropertyMetadata(new Thickness()));
        public static readonly DependencyProperty SectionColumnsWidthProperty = DependencyProperty.Register("SectionColumnsWidth", typeof(GridUnitType), typeof(TelvimexSectionControl),new PropertyMetadata(GridUnitType.Auto));
        /// <summary>
        /// These are plain properties with no change callback, so assigning them never rebuilds
        /// sections on its own.
        /// </summary>
        public DataTemplate HeaderTemplate { get; set; }
        public string HeaderDisplayMemberPath { get; set; }
        public object CurrentSectionHeader
        {
            get { return GetValue(CurrentSectionHeaderProperty); }
            set { SetValue(CurrentSectionHeaderProperty, value); }
        }
        public IEnumerable ObjectsItemsSource
        {
            get { return (IEnumerable)GetValue(ObjectsItemsSourceProperty); }
            set { SetValue(ObjectsItemsSourceProperty, value); }
        }
        public Visibility TitleVisibility
        {
            get { return (Visibility)GetValue(TitleVisibilityProperty); }
            set { SetValue(TitleVisibilityProperty, value); }
        }
        public Thickness ContentMargin
        {
            get { return (Thickness)GetValue(ContentMarginProperty); }
            set { SetValue(ContentMarginProperty, value); }
        }
        public GridUnitType SectionColumnsWidth
        {
            get { return (GridUnitType)GetValue(SectionColumnsWidthProperty); }
            set { SetValue(SectionColumnsWidthProperty, value); }
        }



        static TelvimexSectionControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexSectionControl), new FrameworkPropertyMetadata(typeof(TelvimexSectionControl)));
        }


        public TelvimexSectionControl()
        {
            // This is set as a local value, which outranks a style setter, so a style cannot move
            // the tabs off the left.
            TabStripPlacement = Dock.Left;
        }

        /// <summary>
        /// A Header that is still null here gives a null CurrentSectionHeader; bound headers are shown as their
        /// string form.
        /// </summary>
        protected  override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);

            // When the selection is cleared or is not a TelvimexSectionItem, the cast gives null
            // and the header is reset.
            TelvimexSectionItem item = SelectedItem as TelvimexSectionItem;
            if(item != null)
            {
                // ToString turns any header into text. For example, an int header 5 is stored as
                // "5".
                CurrentSectionHeader = item.Header != null ? item.Header.ToString() : null;
            }
            else
            {
                CurrentSectionHeader = null;
            }

        }

       
        protected override DependencyObject GetContainerForItemOverride()
        {
            // ObjectItemsSourceUpdated also calls this directly, so overriding it changes the
            // container type in both paths.
            return new TelvimexSectionItem();
        }

        /// <summary>
        /// Wraps each object in a section item and assigns the list to ItemsSource. A null source
        /// leaves the existing ItemsSource unchanged instead of clearing it.
        /// </summary>
        protected void ObjectItemsSourceUpdated()
        {
            // A fresh list is built each time, so earlier sections are replaced rather than
            // merged.
            List<TelvimexSectionItem> listItem = new List<TelvimexSectionItem>();
            if(ObjectsItemsSource != null)
            {
                foreach(var item in ObjectsItemsSource)
                {
                    // A container that is not a TelvimexSectionItem is skipped, and its object
                    // gets no section.
                    TelvimexSectionItem sectionItem = GetContainerForItemOverride() as TelvimexSectionItem;
                    if(sectionItem != null)
                    {
                        // DataContext is set to the item so that HeaderDisplayMemberPath binds
                        // relative to it.
                        sectionItem.DataContext = item;
                        sectionItem.Content = item;

                        //设置Header的渲染方式

                        if(HeaderTemplate != null)
                        {
                            sectionItem.Header = item;
                            sectionItem.HeaderTemplate = HeaderTemplate;
                        }
                        else if(!string.IsNullOrEmpty(HeaderDisplayMemberPath))
                        {
                            // The binding has no explicit source, so it resolves against the
                            // DataContext set above. For example, a path of Name on an object
                            // whose Name is "Results" gives the header "Results".
                            var binding = new Binding(HeaderDisplayMemberPath);
                            sectionItem.SetBinding(HeaderedContentControl.HeaderProperty, binding);
                        }
                        else
                        {
                            // With no template or path, the object itself is the header and is
                            // displayed by its default rendering.
                            sectionItem.Header = item;
                        }

                        // ItemTemplate is applied to each item's content directly, since the
                        // ItemsSource holds containers rather than data.
                        sectionItem.ContentTemplate = ItemTemplate;
                        listItem.Add(sectionItem);
                    }
                    
                }

                // An empty source still reaches this line and assigns an empty list, which removes
                // all sections.
                ItemsSource = listItem;
            }
            

        }

        private static void ObjectsItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast guards the instance call, because the static callback receives the owner as
            // a plain DependencyObject.
            TelvimexSectionControl control = d as TelvimexSectionControl;

            if(control != null)
            {
                control.ObjectItemsSourceUpdated();
            }
        }
    }
}
