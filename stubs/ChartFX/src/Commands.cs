// Stand-in for ChartFX for WinForms (ChartFX.WinForms), written for this project:
// commands (toolbar buttons and context menu entries), the toolbar and the command events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ChartFX.WinForms
{
    public class SubCommandCollection : Collection<int>
    {
        public void Add(CommandId id) { Add((int)id); }

        public bool Contains(CommandId id) { return Contains((int)id); }

        public int IndexOf(CommandId id) { return IndexOf((int)id); }
    }

    public class Command
    {
        private string text;
        private bool enabled = true;
        private bool isChecked;
        private CommandStyles style;
        private int imageIndex = -1;

        public Command(int id)
        {
            ID = id;
            SubCommands = new SubCommandCollection();
        }

        public Command(CommandId id) : this((int)id)
        {
        }

        internal event EventHandler Changed;

        public int ID { get; private set; }

        public string Text { get { return text; } set { text = value; OnChanged(); } }

        public CommandStyles Style { get { return style; } set { style = value; OnChanged(); } }

        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; OnChanged(); } }

        public bool Enabled { get { return enabled; } set { if (enabled != value) { enabled = value; OnChanged(); } } }

        public bool Checked { get { return isChecked; } set { if (isChecked != value) { isChecked = value; OnChanged(); } } }

        public SubCommandCollection SubCommands { get; private set; }

        internal bool IsCheckable
        {
            get { return (style & (CommandStyles.AutoCheck | CommandStyles.CheckBox | CommandStyles.Check | CommandStyles.Checkable)) != 0; }
        }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>Commands by id, with the images their buttons show.</summary>
    public class CommandCollection : IEnumerable<Command>
    {
        private readonly Dictionary<int, Command> commands = new Dictionary<int, Command>();
        internal readonly List<Image> Images = new List<Image>();

        internal event EventHandler Changed;

        internal CommandCollection(params int[] builtIn)
        {
            foreach (int id in builtIn)
            {
                Add(new Command(id));
            }
        }

        /// <summary>Gets a command; an id not added yet gets a new, empty command.</summary>
        public Command this[int id]
        {
            get
            {
                Command command;

                if (!commands.TryGetValue(id, out command))
                {
                    command = new Command(id);
                    Add(command);
                }

                return command;
            }
        }

        public Command this[CommandId id]
        {
            get { return this[(int)id]; }
        }

        public void Add(Command command)
        {
            commands[command.ID] = command;
            command.Changed += (s, e) => OnChanged();
            OnChanged();
        }

        public int AppendImage(Image image)
        {
            Images.Add(image);
            return Images.Count - 1;
        }

        internal Command Find(int id)
        {
            Command command;
            commands.TryGetValue(id, out command);
            return command;
        }

        internal Image ImageOf(Command command)
        {
            return command != null && command.ImageIndex >= 0 && command.ImageIndex < Images.Count ? Images[command.ImageIndex] : null;
        }

        public IEnumerator<Command> GetEnumerator() { return commands.Values.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        private void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }

    public class ToolBarItem
    {
        /// <summary>An item for a command; id -1 is a separator.</summary>
        public ToolBarItem(int commandId) { CommandId = commandId; }

        public ToolBarItem(CommandId commandId) : this((int)commandId) { }

        public int CommandId { get; private set; }
    }

    /// <summary>A row of command buttons shown at the top of the chart.</summary>
    public class ToolBar
    {
        private readonly List<ToolBarItem> items = new List<ToolBarItem>();
        private readonly CommandCollection commands;
        private readonly Action<int> execute;
        private readonly List<ToolStripItem> built = new List<ToolStripItem>();
        private readonly List<int> builtIds = new List<int>();
        internal readonly ToolStrip Strip;

        internal ToolBar(CommandCollection commands, Action<int> execute)
        {
            this.commands = commands;
            this.execute = execute;
            Strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Visible = false, RenderMode = ToolStripRenderMode.System };
            commands.Changed += (s, e) => Rebuild();
        }

        private bool visible;

        /// <summary>Whether the toolbar is shown (kept here, as the strip reports false while the chart is hidden).</summary>
        public bool Visible { get { return visible; } set { visible = value; Strip.Visible = value; } }

        public int Height { get { return Strip.Height; } }

        public int Length { get { return items.Count; } }

        public ToolBarItem this[int index] { get { return items[index]; } }

        public void Clear()
        {
            items.Clear();
            Rebuild();
        }

        public void Insert(int index, ToolBarItem item)
        {
            items.Insert(index, item);
            Rebuild();
        }

        private void Rebuild()
        {
            var shown = items.Where(i => i.CommandId < 0 || commands.Find(i.CommandId) != null).Select(i => i.CommandId).ToList();

            if (shown.SequenceEqual(builtIds) && Strip.Items.Count == built.Count && built.Select((b, i) => Strip.Items[i] == b).All(same => same))
            {
                // The same buttons: a changed command updates its button in place.
                for (int i = 0; i < built.Count; i++)
                {
                    var button = built[i] as ToolStripButton;

                    if (button != null)
                    {
                        Update(button, commands.Find(builtIds[i]));
                    }
                }

                return;
            }

            Strip.Items.Clear();
            built.Clear();
            builtIds.Clear();

            foreach (int id in shown)
            {
                ToolStripItem item;

                if (id < 0)
                {
                    item = new ToolStripSeparator();
                }
                else
                {
                    var button = new ToolStripButton();
                    Update(button, commands.Find(id));
                    button.Click += (s, e) => execute(id);
                    item = button;
                }

                Strip.Items.Add(item);
                built.Add(item);
                builtIds.Add(id);
            }
        }

        private void Update(ToolStripButton button, Command command)
        {
            var image = commands.ImageOf(command);
            var displayStyle = image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;

            if (button.Text != command.Text)
            {
                button.Text = command.Text;
            }

            if (button.Image != image)
            {
                button.Image = image;
            }

            button.ToolTipText = command.Text;
            button.Enabled = command.Enabled;
            button.Checked = command.Checked;

            if (button.DisplayStyle != displayStyle)
            {
                button.DisplayStyle = displayStyle;
            }
        }
    }

    public class CommandUIEventArgs : EventArgs
    {
        public CommandUIEventArgs(int commandId) { CommandId = commandId; }

        public int CommandId { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void CommandUIEventHandler(object sender, CommandUIEventArgs e);
}
