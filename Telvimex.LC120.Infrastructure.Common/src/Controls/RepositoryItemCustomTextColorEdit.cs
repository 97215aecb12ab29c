/*
 * Provides a DevExpress color editor whose color text can be hidden. The repository item holds the
 * ShowText setting and registers the editor under EditorName. The editor control reports that same
 * name. Both static constructors call Register, so registration runs whether the item or the
 * control is used first.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraEditors.Popup;
    using System.Globalization;

    /// <summary>
    /// The attribute names Register as the method that registers this repository item.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemCustomTextColorEdit : RepositoryItemColorEdit
    {
        static RepositoryItemCustomTextColorEdit()
        {
            Register();
        }

        public RepositoryItemCustomTextColorEdit()
        {
        }

        internal const string EditorName = "SamplesColorEdit";

        private bool showText;

        [Description("Show or hide color text."), Category("Appearance")]
        public bool ShowText
        {
            get { return showText; }
            set { showText = value; }
        }

        public static void Register()
        {
            // Links the editor name to the control, the repository item, the view info and the
            // painter types, reusing the stock ColorEdit view info and painter.
            EditorClassInfo info = new EditorClassInfo(EditorName, typeof(CustomTextColorEdit), typeof(RepositoryItemCustomTextColorEdit), typeof(ColorEditViewInfo), new ColorEditPainter(), true, null);
            EditorRegistrationInfo.Default.Editors.Add(info);
        }

        public override string EditorTypeName
        {
            get
            {
                return EditorName;
            }
        }

        public override IVisualBrick GetBrick(PrintCellHelperInfo info)
        {
            ITextBrick res = info.PS.CreateTextBrick();
            // A null brick or a non-Color value leaves the brick text unset; opaque red prints as
            // "255;255;0;0".
            if (res != null && info.EditValue is Color)
            {
                Color color = (Color)info.EditValue;
                res.Text =
                    String.Format(CultureInfo.CurrentCulture, "{0};{1};{2};{3}", color.A, color.R, color.G, color.B);
            }
            return res;
        }

        protected override string GetColorDisplayText(Color editValue)
        {
            // ShowText defaults to false, so the swatch shows with empty text unless it is turned
            // on.
            string res = string.Empty;
            if (this.ShowText)
                res = base.GetColorDisplayText(editValue);
            return res;
        }

        public override void Assign(RepositoryItem item)
        {
            this.BeginUpdate();
            // The finally block makes EndUpdate run even if base.Assign throws, so BeginUpdate is
            // always balanced.
            try
            {
                base.Assign(item);
                RepositoryItemCustomTextColorEdit source = item as RepositoryItemCustomTextColorEdit;
                // Only another RepositoryItemCustomTextColorEdit supplies showText; other sources
                // keep this item's current value.
                if (source != null)
                {
                    this.showText = source.showText;
                }
            }
            finally
            {
                EndUpdate();
            }
        }
    }

    public class CustomTextColorEdit : ColorEdit
    {
        static CustomTextColorEdit()
        {
            RepositoryItemCustomTextColorEdit.Register();
        }

        public CustomTextColorEdit()
        {
        }

        public override string EditorTypeName
        {
            // This name must equal the repository item's EditorName so the control and its item
            // resolve to one registration.
            get { return RepositoryItemCustomTextColorEdit.EditorName; }
        }
    }
}
