using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Telvimex.LabCore.UI.Shortcuts
{
    /// <summary>A key together with the modifier keys held with it.</summary>
    [Serializable]
    public sealed class ShortcutKey : IEquatable<ShortcutKey>
    {
        public ShortcutKey(Key key, ModifierKeys modifierKeys)
        {
            Key = key;
            ModifierKeys = modifierKeys;
        }

        public Key Key { get; private set; }

        public ModifierKeys ModifierKeys { get; private set; }

        public bool Equals(ShortcutKey other)
        {
            return other != null && other.Key == Key && other.ModifierKeys == ModifierKeys;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ShortcutKey);
        }

        public override int GetHashCode()
        {
            return ((int)Key * 397) ^ (int)ModifierKeys;
        }

        /// <summary>Reads "Ctrl+Shift+F5" style text (modifiers Ctrl/Control, Shift, Alt, Win/Windows).</summary>
        public static ShortcutKey Parse(string text)
        {
            Guard.ArgumentIsNotNull(text, () => text);
            var parts = text.Split('+').Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
            if (parts.Count == 0)
            {
                throw new FormatException("A shortcut names a key.");
            }
            var modifiers = ModifierKeys.None;
            foreach (var part in parts.Take(parts.Count - 1))
            {
                switch (part.ToUpperInvariant())
                {
                    case "CTRL":
                    case "CONTROL":
                        modifiers |= ModifierKeys.Control;
                        break;
                    case "SHIFT":
                        modifiers |= ModifierKeys.Shift;
                        break;
                    case "ALT":
                        modifiers |= ModifierKeys.Alt;
                        break;
                    case "WIN":
                    case "WINDOWS":
                        modifiers |= ModifierKeys.Windows;
                        break;
                    default:
                        throw new FormatException(string.Format("'{0}' is not a modifier key.", part));
                }
            }
            var key = (Key)Enum.Parse(typeof(Key), parts[parts.Count - 1], true);
            return new ShortcutKey(key, modifiers);
        }

        public override string ToString()
        {
            return ModifierKeys == ModifierKeys.None ? Key.ToString() : ModifierKeys.ToString().Replace(", ", "+") + "+" + Key;
        }
    }

    /// <summary>Data of a pressed shortcut; a handler clears <see cref="Handled"/> to let the key go on.</summary>
    public class ShortcutKeyEventArgs : EventArgs
    {
        public ShortcutKeyEventArgs(ShortcutKey key)
        {
            Key = key;
            Handled = true;
        }

        public ShortcutKey Key { get; private set; }

        public bool Handled { get; set; }
    }

    /// <summary>Binds shortcut keys to handlers and invokes them for the keys pressed.</summary>
    public interface IShortcutKeyManager
    {
        void Register(ShortcutKey key, EventHandler<ShortcutKeyEventArgs> handler);

        void Unregister(ShortcutKey key);

        bool IsRegistered(ShortcutKey key);

        /// <summary>Invokes the handler bound to the key; true when it handled the key.</summary>
        bool ProcessKey(Key key, ModifierKeys modifierKeys);
    }

    /// <summary>The shortcut key manager: one handler per key.</summary>
    public class ShortcutKeyManager : IShortcutKeyManager
    {
        private readonly Dictionary<ShortcutKey, EventHandler<ShortcutKeyEventArgs>> handlers = new Dictionary<ShortcutKey, EventHandler<ShortcutKeyEventArgs>>();
        private readonly object syncRoot = new object();

        public void Register(ShortcutKey key, EventHandler<ShortcutKeyEventArgs> handler)
        {
            Guard.ArgumentIsNotNull(key, () => key);
            Guard.ArgumentIsNotNull(handler, () => handler);
            lock (syncRoot)
            {
                if (handlers.ContainsKey(key))
                {
                    throw new InvalidOperationException(string.Format("The shortcut {0} is already bound.", key));
                }
                handlers.Add(key, handler);
            }
        }

        public void Unregister(ShortcutKey key)
        {
            Guard.ArgumentIsNotNull(key, () => key);
            lock (syncRoot)
            {
                handlers.Remove(key);
            }
        }

        public bool IsRegistered(ShortcutKey key)
        {
            lock (syncRoot)
            {
                return key != null && handlers.ContainsKey(key);
            }
        }

        public bool ProcessKey(Key key, ModifierKeys modifierKeys)
        {
            var shortcut = new ShortcutKey(key, modifierKeys);
            EventHandler<ShortcutKeyEventArgs> handler;
            lock (syncRoot)
            {
                if (!handlers.TryGetValue(shortcut, out handler))
                {
                    return false;
                }
            }
            var args = new ShortcutKeyEventArgs(shortcut);
            handler(this, args);
            return args.Handled;
        }
    }

    /// <summary>Feeds the keys pressed in a window to a shortcut key manager.</summary>
    public static class ShortcutKeyInput
    {
        public static void Attach(UIElement element, IShortcutKeyManager manager)
        {
            Guard.ArgumentIsNotNull(element, () => element);
            Guard.ArgumentIsNotNull(manager, () => manager);
            element.PreviewKeyDown += (sender, e) =>
            {
                var key = e.Key == Key.System ? e.SystemKey : e.Key;
                if (!e.Handled && manager.ProcessKey(key, Keyboard.Modifiers))
                {
                    e.Handled = true;
                }
            };
        }
    }

    /// <summary>The shortcuts the application defines, by name.</summary>
    public interface IApplicationShortcuts
    {
        IEnumerable<string> ShortcutNames { get; }

        bool TryGetShortcut(string name, out ShortcutKey shortcut);
    }

    /// <summary>Application shortcuts held in a dictionary.</summary>
    public class ApplicationShortcuts : IApplicationShortcuts
    {
        private readonly Dictionary<string, ShortcutKey> shortcuts = new Dictionary<string, ShortcutKey>(StringComparer.OrdinalIgnoreCase);

        public IEnumerable<string> ShortcutNames
        {
            get { return shortcuts.Keys.ToList(); }
        }

        public ApplicationShortcuts Define(string name, ShortcutKey shortcut)
        {
            Guard.ArgumentIsNotNull(name, () => name);
            shortcuts[name] = shortcut;
            return this;
        }

        public bool TryGetShortcut(string name, out ShortcutKey shortcut)
        {
            return shortcuts.TryGetValue(name, out shortcut);
        }
    }

    /// <summary>
    /// Which of the handlers registered for a global key run. All: always. Latest: unless a Single
    /// handler is registered. Single: only the last Single handler registered.
    /// </summary>
    public enum ShortcutInvocationStrategy
    {
        All = 0,
        Latest = 1,
        Single = 2,
        /// <summary>Runs after the others: same as <see cref="All"/>.</summary>
        CallLast = All,
        /// <summary>Runs only while no modal handler is registered: same as <see cref="Latest"/>.</summary>
        IfNoModalsOpen = Latest,
        /// <summary>The modal handler that alone handles the key: same as <see cref="Single"/>.</summary>
        CallFirst = Single
    }

    /// <summary>Handlers of the global Escape and Enter keys.</summary>
    public interface IGlobalShortcutManager
    {
        void RegisterEscapeHandler(Action action, ShortcutInvocationStrategy strategy);

        void RegisterEnterHandler(Action action, ShortcutInvocationStrategy strategy);

        void UnregisterEscapeHandler(Action action);

        void UnregisterEnterHandler(Action action);
    }
}
