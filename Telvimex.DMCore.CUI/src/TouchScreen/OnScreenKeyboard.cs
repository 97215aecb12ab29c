/*
 * On-screen keyboard control made of two headers, of which only one is visible, and a grid of key
 * rows. Every key is a SimpleButton whose Tag holds a KeyInfo with the text it types and its width
 * in key units. Clicks go to KeyClick, which edits the Text of the visible header: "\b" deletes,
 * "\r" is Enter, and a null value toggles Shift. Shift lasts for a single typed character. Label
 * and PasswordMode are written to both headers, while Text lives only in the visible one, so
 * IsMultiLine copies it across when the mode changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Telvimex.DMCore.CUI.TouchScreen
{
    /// <summary>
    /// A keyboard drawn as buttons for touch screens, with a header that shows the field name and
    /// what was typed (one line, or several when IsMultiLine).
    /// </summary>
    [ToolboxItem(true)]
    public class OnScreenKeyboard : XtraUserControl
    {
        /// <summary>
        /// Unshifted characters of the four character rows, left to right.
        /// </summary>
        private static readonly string[] fRows = { "1234567890-=", "qwertyuiop[]", "asdfghjkl;'", "zxcvbnm,./" };
        /// <summary>
        /// Pairs of an unshifted character (even index) followed by its shifted partner (odd
        /// index), for example '1' then '!'.
        /// </summary>
        private const string fShiftedSymbols = "1!2@3#4$5%6^7&8*9(0)-_=+[{]}\\|;:'\",<.>/?";

        private readonly SingleLineHeader fSingleLineHeader = new SingleLineHeader();
        private readonly MultiLineHeader fMultiLineHeader = new MultiLineHeader();
        private readonly TableLayoutPanel fKeys = new TableLayoutPanel();
        private bool fMultiLine;
        private bool fShift;

        public OnScreenKeyboard()
        {
            fSingleLineHeader.Dock = DockStyle.Top;
            fMultiLineHeader.Dock = DockStyle.Top;
            fMultiLineHeader.Visible = false;
            fKeys.Dock = DockStyle.Fill;
            fKeys.ColumnCount = 1;
            // The four character rows plus a row for the space bar; each row gets an equal share
            // of the height, 20% for five rows.
            fKeys.RowCount = fRows.Length + 1;
            for (int i = 0; i < fKeys.RowCount; i++)
            {
                fKeys.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / fKeys.RowCount));
            }
            for (int i = 0; i < fRows.Length; i++)
            {
                FlowLayoutPanel row = NewRow();
                // Keys whose caption differs from the text they type: Tab before row 1, Shift
                // (null value) before row 2, backspace after row 0 and Enter after row 2.
                if (i == 1) row.Controls.Add(NewKey("Tab", "\t", 1.5f));
                if (i == 2) row.Controls.Add(NewKey("Shift", null, 1.8f));
                foreach (char c in fRows[i])
                {
                    row.Controls.Add(NewKey(c.ToString(), c.ToString(), 1f));
                }
                if (i == 0) row.Controls.Add(NewKey("\u2190", "\b", 2f));
                if (i == 2) row.Controls.Add(NewKey("Enter", "\r", 2f));
                fKeys.Controls.Add(row, 0, i);
            }
            FlowLayoutPanel last = NewRow();
            // The space bar is 8 units wide.
            last.Controls.Add(NewKey(" ", " ", 8f));
            fKeys.Controls.Add(last, 0, fRows.Length);
            // Key sizes are recalculated only when the grid is resized.
            fKeys.Resize += (s, e) => LayoutKeys();
            // The grid is added first so that the headers, added after it, dock to the top before
            // the grid fills what is left.
            Controls.Add(fKeys);
            Controls.Add(fMultiLineHeader);
            Controls.Add(fSingleLineHeader);
        }

        /// <summary>
        /// Raised when the Enter key is pressed (in multi-line mode after the line break is typed).
        /// </summary>
        public event EventHandler EnterPressed;

        private IKeyboardHeader Header
        {
            get { return fMultiLine ? (IKeyboardHeader)fMultiLineHeader : fSingleLineHeader; }
        }

        public string Label
        {
            get { return Header.Label; }
            // Written to both headers so the label is kept when IsMultiLine changes.
            set { fSingleLineHeader.Label = value; fMultiLineHeader.Label = value; }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return Header.Text; }
            set { Header.Text = value ?? string.Empty; }
        }

        public bool PasswordMode
        {
            get { return Header.PasswordMode; }
            set { fSingleLineHeader.PasswordMode = value; fMultiLineHeader.PasswordMode = value; }
        }

        public bool IsMultiLine
        {
            get { return fMultiLine; }
            set
            {
                if (fMultiLine == value) return;
                // Reads the text from the header in use before the switch and writes it into the
                // one that takes over.
                string text = Header.Text;
                fMultiLine = value;
                fSingleLineHeader.Visible = !value;
                fMultiLineHeader.Visible = value;
                Header.Text = text;
            }
        }

        private static FlowLayoutPanel NewRow()
        {
            return new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
        }

        private SimpleButton NewKey(string caption, string value, float width)
        {
            SimpleButton key = new SimpleButton { Text = caption, Tag = new KeyInfo(value, width), AllowFocus = false, Margin = new Padding(2) };
            key.Click += KeyClick;
            return key;
        }

        private void LayoutKeys()
        {
            // The widest row, 12 one-unit keys plus a two-unit backspace, spans 14 units, and 40
            // pixels are left for margins. A grid 740 wide gives units of 50, so a one-unit key is
            // 50 pixels and backspace is 100. Height: 300 / 5 rows - 6 = 54. Both values are at
            // least 20.
            int unit = Math.Max(20, (fKeys.ClientSize.Width - 40) / 14);
            int height = Math.Max(20, fKeys.ClientSize.Height / fKeys.RowCount - 6);
            foreach (Control row in fKeys.Controls)
            {
                foreach (Control key in row.Controls)
                {
                    key.Size = new Size((int)(unit * ((KeyInfo)key.Tag).Width), height);
                }
            }
        }

        private void KeyClick(object sender, EventArgs e)
        {
            SimpleButton key = (SimpleButton)sender;
            string value = ((KeyInfo)key.Tag).Value;
            // Only the Shift key has a null value.
            if (value == null)
            {
                fShift = !fShift;
                UpdateCaptions();
                return;
            }
            string text = Header.Text ?? string.Empty;
            switch (value)
            {
                case "\b":
                    // Removes one character; an empty text is left unchanged.
                    if (text.Length > 0) Header.Text = text.Substring(0, text.Length - 1);
                    return;
                case "\r":
                    // In multi-line mode a line break is typed before the event is raised; in
                    // single-line mode the text is left unchanged.
                    if (fMultiLine) Header.Text = text + Environment.NewLine;
                    if (EnterPressed != null) EnterPressed(this, EventArgs.Empty);
                    return;
            }
            // Shift applies to this character only and is released afterwards, which resets the
            // captions.
            Header.Text = text + (fShift ? Shifted(value) : value);
            if (fShift)
            {
                fShift = false;
                UpdateCaptions();
            }
        }

        private static string Shifted(string value)
        {
            // Values longer than one character are never shifted.
            if (value.Length != 1) return value;
            int i = fShiftedSymbols.IndexOf(value[0]);
            // Only a character at an even index is mapped to its partner, so '[' becomes '{';
            // characters not in the table are upper-cased, so 'q' becomes 'Q'.
            if (i >= 0 && i % 2 == 0) return fShiftedSymbols[i + 1].ToString();
            return value.ToUpperInvariant();
        }

        private void UpdateCaptions()
        {
            foreach (Control row in fKeys.Controls)
            {
                foreach (Control key in row.Controls)
                {
                    string value = ((KeyInfo)key.Tag).Value;
                    // Only keys that type a single visible character change their caption; Shift,
                    // Tab, Enter, space and backspace keep theirs.
                    if (value != null && value.Length == 1 && !char.IsWhiteSpace(value[0]) && value != "\b")
                    {
                        key.Text = fShift ? Shifted(value) : value;
                    }
                }
            }
        }

        private sealed class KeyInfo
        {
            public KeyInfo(string value, float width) { Value = value; Width = width; }
            public string Value { get; private set; }
            public float Width { get; private set; }
        }
    }
}
