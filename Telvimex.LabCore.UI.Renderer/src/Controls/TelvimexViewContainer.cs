/*
 * A content host that copies its ViewId and ViewVersion onto an assigned MainView whenever either
 * of them or MainView changes, and in panel interaction mode also each time it becomes visible.
 * During measure it checks the first visual child of the template's PART_ContentPresenter,
 * publishes it as the read-only View, and raises ViewChanged when that child differs from the last
 * one. As a callout container it reports its own bounding rectangle and is always optional.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telvimex.LabCore.UI.Controls.CalloutService;
using Telvimex.LabCore.UI.Navigation;
using Telvimex.LabCore.UI.Controls.Tools;
using Telvimex.LabCore.UI.Parameterization.Mapping;
using Telvimex.LabCore.UI.Configuration;
using Telvimex.LabCore.UI.Controls.Interfaces;


namespace Telvimex.LabCore.UI.Renderer.Controls
{
    public class TelvimexViewContainer : ContentControl, ICalloutContainer
    {
        /// <summary>
        /// ViewId, ViewVersion and MainView share one change callback, so a change to any of them
        /// copies both values.
        /// </summary>
        public static readonly DependencyProperty ViewIdProperty = DependencyProperty.Register(
            "ViewId", typeof(string), typeof(TelvimexViewContainer), new PropertyMetadata(UpdateViewIdAndVersion));

        public static readonly DependencyProperty ViewVersionProperty = DependencyProperty.Register(
            "ViewVersion", typeof(string), typeof(TelvimexViewContainer), new PropertyMetadata(UpdateViewIdAndVersion));
        
        /// <summary>
        /// The key stays private, so only this class can set View; outside code reads it through
        /// ViewProperty.
        /// </summary>
        private static readonly DependencyPropertyKey ViewPropertyKey =
            DependencyProperty.RegisterReadOnly("View", typeof(DependencyObject), typeof(TelvimexViewContainer),
                                                new PropertyMetadata(null));

        public static readonly DependencyProperty ViewProperty = ViewPropertyKey.DependencyProperty;

        public static readonly DependencyProperty ResourceNameProperty = DependencyProperty.Register(
            "ResourceName", typeof (string), typeof (TelvimexViewContainer));

        /// <summary>
        /// A newly assigned MainView receives the current ViewId and ViewVersion at once.
        /// </summary>
        public static readonly DependencyProperty MainViewProperty = DependencyProperty.Register(
            "MainView", typeof (MainView), typeof (TelvimexViewContainer), new PropertyMetadata(null, UpdateViewIdAndVersion));

        static TelvimexViewContainer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TelvimexViewContainer), new FrameworkPropertyMetadata(typeof(TelvimexViewContainer)));
        }

        private DependencyObject contentPresenter;

        public TelvimexViewContainer()
        {
            // SetCurrentValue starts IsActiveMaster at false without replacing a binding or style
            // that sets it.
            SetCurrentValue(ViewHelper.IsActiveMasterProperty, false);
            // The mode is read once per instance, so a later mode change neither adds nor removes
            // this handler.
            if (InteractionModeMapping.Instance.InteractionMode == InteractionModeKind.Panel)
            {
                IsVisibleChanged += (sender, args) =>
                    {
                        // Only a change to visible copies the values again; becoming hidden does
                        // nothing.
                        if ((bool) args.NewValue)
                        {
                            UpdateViewIdAndVersion();
                        }
                    };
            }
        }

        public MainView MainView
        {
            get { return (MainView) GetValue(MainViewProperty); }
            set { SetValue(MainViewProperty, value); }
        }

        public DependencyObject View
        {
            get { return (DependencyObject) GetValue(ViewProperty); }
            private set { SetValue(ViewPropertyKey, value); }
        }

        public event EventHandler ViewChanged;


        protected override Size MeasureOverride(Size availableSize)
        {
            var result = base.MeasureOverride(availableSize);
            // Without the template part, or before the presenter has a child, View is left
            // unchanged.
            if ((contentPresenter != null) && (VisualTreeHelper.GetChildrenCount(contentPresenter) > 0))
            {
                var current = VisualTreeHelper.GetChild(contentPresenter, 0);
                // View therefore updates only after a layout pass, and only when the child object
                // itself is replaced.
                if (!ReferenceEquals(View, current))
                {
                    View = current;
                    // The local copy keeps a handler removed on another thread from turning the
                    // delegate null between the check and the call.
                    var temp = ViewChanged;
                    if (temp != null) temp(this, EventArgs.Empty);
                }
            }
            return result;
        }

        public string ViewId
        {
            get { return (string) GetValue(ViewIdProperty); }
            set { SetValue(ViewIdProperty, value); }
        }

        public string ViewVersion
        {
            get { return (string) GetValue(ViewVersionProperty); }
            set { SetValue(ViewVersionProperty, value); }
        }

        public string ResourceName
        {
            get { return (string) GetValue(ResourceNameProperty); }
            set { SetValue(ResourceNameProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            // GetTemplateChild returns null when the template has no element named
            // PART_ContentPresenter, and that turns off View tracking.
            contentPresenter = GetTemplateChild("PART_ContentPresenter");
            base.OnApplyTemplate();
        }

        public Rect BoundingRect
        {
            get { return this.GetBoundingRect(); }
        }

        public bool IsOptional
        {
            get { return true; }
        }


        private static void UpdateViewIdAndVersion(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // The as-cast ignores any object that is not this container.
            var view = dependencyObject as TelvimexViewContainer;
            if (view != null) view.UpdateViewIdAndVersion();
        }

        private void UpdateViewIdAndVersion()
        {
            // With no MainView, nothing is stored, and the values reach a MainView set later
            // through its property callback; null values are copied like any others.
            if (MainView != null) {
                MainView.ViewId = ViewId;
                MainView.ViewVersion = ViewVersion;
            }
        }
    }
}
