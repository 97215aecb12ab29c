namespace Telvimex.LC120.Analysis.Hrm.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A check box for one group: the group's colour as a small square before its name. The
    /// reference samples selector shows one per group to take all samples of a group as references.
    /// </summary>
    public class GroupCheckBox : UserControl
    {
        private const int ColorBoxSize = 12;

        private readonly CheckBox checkBox;
        private readonly Panel colorBox;
        private readonly string groupName;

        public GroupCheckBox(string groupName, Color groupColor, bool isChecked)
        {
            this.groupName = groupName;

            this.colorBox = new Panel
            {
                BackColor = groupColor,
                BorderStyle = BorderStyle.FixedSingle,
                Size = new Size(ColorBoxSize, ColorBoxSize)
            };
            this.checkBox = new CheckBox
            {
                Text = groupName,
                Checked = isChecked,
                AutoSize = false,
                BackColor = Color.Transparent
            };
            this.checkBox.CheckedChanged += (sender, e) => this.OnCheckedChanged(e);

            this.Controls.Add(this.colorBox);
            this.Controls.Add(this.checkBox);
            this.Height = 22;
            this.LayoutParts();
        }

        /// <summary>
        /// Occurs when the check box is checked or unchecked (by the user or in code).
        /// </summary>
        public event EventHandler CheckedChanged;

        public string GroupName
        {
            get { return this.groupName; }
        }

        public Color GroupColor
        {
            get { return this.colorBox.BackColor; }
        }

        public bool Checked
        {
            get { return this.checkBox.Checked; }
            set { this.checkBox.Checked = value; }
        }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            EventHandler handler = this.CheckedChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.LayoutParts();
        }

        private void LayoutParts()
        {
            if (this.colorBox == null || this.checkBox == null)
            {
                return;
            }
            this.colorBox.Location = new Point(2, (this.Height - ColorBoxSize) / 2);
            this.checkBox.Location = new Point(ColorBoxSize + 6, 0);
            this.checkBox.Size = new Size(Math.Max(0, this.Width - ColorBoxSize - 6), this.Height);
        }
    }
}
