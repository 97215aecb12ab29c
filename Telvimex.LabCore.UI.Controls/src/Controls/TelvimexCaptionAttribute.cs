/*
 * Describes a caption row for a group layout that shows its own text rather than a bound data
 * field. Three dependency properties (CaptionText, Info, Mode) hold the caption's content and
 * style. The constructor and overrides force a label-less row that is exclusive and spans all
 * columns. Both control factories return one lazily built TelvimexCaption, connected to those
 * properties through ApplyBinding, and the Binding they receive is never used.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    public class TelvimexCaptionAttribute : TelvimexAttributeBase
    {
        #region dependency properties

        /// <summary>
        /// Mode defaults to GroupMode.Primary, while Info and CaptionText default to null until
        /// set.
        /// </summary>
        public static readonly DependencyProperty ModeProperty = DependencyProperty.Register("Mode",typeof(GroupMode),typeof(TelvimexCaptionAttribute), new PropertyMetadata(GroupMode.Primary));
        public static readonly DependencyProperty InfoProperty = DependencyProperty.Register("Info", typeof(String), typeof(TelvimexCaptionAttribute), new PropertyMetadata(null));
        public static readonly DependencyProperty CaptionTextProperty = DependencyProperty.Register("CaptionText", typeof(String), typeof(TelvimexCaptionAttribute), new PropertyMetadata(null));
        #endregion
        #region private-fields
        /// <summary>
        /// Cache for the caption control. It is created on the first CreateViewControl call and
        /// returned on every later call, so edit and view share one instance.
        /// </summary>
        private TelvimexCaption telvimexCaption;
        #endregion

        #region overriden properties
        /// <summary>
        /// captions are always displayed on an extra row; setting this value is not supported
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Boolean DisplayOnExclusiveRow
        {
            get { return true; }
            set { throw new NotSupportedException("DisplayOnExclusiveRow is read-only on TelvimexCaptionAttribute."); }
        }

        /// <summary>
        /// captions are always displayed over the whole row; setting this value is not supported
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Boolean IsColSpanActivated
        {
            get { return true; }
            set { throw new NotSupportedException("IsColSpanActivated is read-only on TelvimexCaptionAttribute."); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override String Caption
        {
            // Both accessors throw, so code that reads Caption generically from attributes fails
            // on this type.
            get { throw new NotSupportedException("TelvimexCaptionAttribute has no caption label. Use CaptionText instead."); }
            set { throw new NotSupportedException("TelvimexCaptionAttribute has no caption label. Use CaptionText instead."); }
        }
        #endregion

        #region properties

        public String CaptionText
        {
            get { return (String)GetValue(CaptionTextProperty); }
            set { SetValue(CaptionTextProperty, value); }
        }

        public String Info
        {
            get { return (String)GetValue(InfoProperty); }
            set { SetValue(InfoProperty, value); }
        }

        public GroupMode Mode
        {
            get { return (GroupMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// Plain CLR auto-property rather than a dependency property, so it cannot be the target of
        /// a binding or style.
        /// </summary>
        public Boolean HideOnEmptySection
        {
            get;
            set;
        }
        #endregion

        public TelvimexCaptionAttribute()
        {
            // Writes through the base setter because this class's own override throws. Clearing
            // HasLabel suppresses the separate label beside the row.
            base.IsColSpanActivated = true;
            HasLabel = false;
        }

        #region overriden methods

        /// <summary>
        /// ignore binding and create a TelvimexCaption that is independent from the data in the group
        /// </summary>
        public override FrameworkElement CreateEditControl(Binding binding)
        {
            // Delegating keeps edit and view mode identical and tied to the same cached control.
            return CreateViewControl(binding);
        }

        /// <summary>
        /// ignore binding and create a TelvimexCaption that is independent from the data in the group
        /// </summary>
        public override FrameworkElement CreateViewControl(Binding binding)
        {
            // The bindings are applied only once, when the control is first built.
            if (telvimexCaption == null)
            {
                telvimexCaption = new TelvimexCaption();
                // Each call ties a TelvimexCaption property to its counterpart on this attribute.
                ApplyBinding(telvimexCaption, TelvimexCaption.CaptionTextProperty, CaptionTextProperty);
                ApplyBinding(telvimexCaption, TelvimexCaption.InfoProperty, InfoProperty);
                ApplyBinding(telvimexCaption, TelvimexCaption.ModeProperty, ModeProperty);
            }
            return telvimexCaption;
        }
        #endregion
    }
}
