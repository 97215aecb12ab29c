namespace Telvimex.LC120.Analysis.Hrm.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using Telvimex.LC120.Analysis.Hrm.Properties;

    /// <summary>
    /// Settings of the group look-up editor: a look-up list of groups whose drop-down ends with an
    /// "add group" entry; choosing that entry raises <see cref="AddGroupClick"/> instead of
    /// selecting a value.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class RepositoryItemGroupLookUpEdit : RepositoryItemLookUpEdit
    {
        internal const string EditorName = "GroupLookUpEdit";

        private static readonly object addGroupClick = new object();

        static RepositoryItemGroupLookUpEdit()
        {
            Register();
        }

        public static void Register()
        {
            EditorClassInfo info = new EditorClassInfo(EditorName, typeof(GroupLookUpEdit), typeof(RepositoryItemGroupLookUpEdit), typeof(PopupBaseEditViewInfo), new ButtonEditPainter(), true, null);
            EditorRegistrationInfo.Default.Editors.Add(info);
        }

        public override string EditorTypeName
        {
            get { return EditorName; }
        }

        /// <summary>
        /// Occurs when the user chooses the "add group" entry of the drop-down (of this editor or of
        /// an editor a grid made from this item).
        /// </summary>
        public event EventHandler AddGroupClick
        {
            add { EventList.AddHandler(addGroupClick, value); }
            remove { EventList.RemoveHandler(addGroupClick, value); }
        }

        internal void RaiseAddGroupClick(object sender)
        {
            EventHandler handler = (EventHandler)GetHandler(addGroupClick);
            if (handler != null)
            {
                handler(sender, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A look-up editor of groups with an "add group" entry below the groups of its drop-down.
    /// </summary>
    public class GroupLookUpEdit : LookUpEdit
    {
        private const int AddGroupEntryHeight = 22;

        static GroupLookUpEdit()
        {
            RepositoryItemGroupLookUpEdit.Register();
        }

        public override string EditorTypeName
        {
            get { return RepositoryItemGroupLookUpEdit.EditorName; }
        }

        public new RepositoryItemGroupLookUpEdit Properties
        {
            get { return (RepositoryItemGroupLookUpEdit)base.Properties; }
        }

        protected override Control CreatePopupControl()
        {
            Control groups = base.CreatePopupControl();
            groups.Dock = DockStyle.Fill;

            LinkLabel addGroup = new LinkLabel
            {
                Text = Resources.AddGroupName,
                Dock = DockStyle.Bottom,
                Height = AddGroupEntryHeight,
                TextAlign = ContentAlignment.MiddleLeft,
                Padding = new Padding(4, 0, 0, 0),
                Font = Font
            };
            addGroup.LinkClicked += (sender, e) =>
            {
                ClosePopup();
                Properties.RaiseAddGroupClick(this);
            };

            Panel content = new Panel();
            content.Controls.Add(groups);
            content.Controls.Add(addGroup);
            return content;
        }

        protected override Size GetPopupSize(Control content)
        {
            Size size = base.GetPopupSize(content);
            return new Size(size.Width, size.Height + AddGroupEntryHeight);
        }
    }
}
