/*
 * Routes unmodified Escape and Return presses to handlers kept in one ordered list per key.
 * Callers add a handler together with an invocation strategy and remove it by delegate. The Escape
 * and Return registrations point at InvokeShortcutAction, which picks the handlers to run and
 * marks the event handled only when that key has at least one handler. The class is exported as a
 * single shared instance under both interfaces, so every importer sees the same lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;

using Telvimex.LabCore.UI.Shortcuts;


namespace Telvimex.LabCore.UI.Renderer.Shortcuts
{
    [Export(typeof(IGlobalShortcutManager))]
    [Export(typeof(IInvokingGlobalShortcutManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class InvokingGlobalShortcutManager : IInvokingGlobalShortcutManager
    {
        /// <summary>
        /// Entries stay in registration order, and the same action may be added more than once.
        /// </summary>
        private readonly List<Tuple<Action, ShortcutInvocationStrategy>> escapeActionStack = new List<Tuple<Action, ShortcutInvocationStrategy>>();
        private readonly List<Tuple<Action, ShortcutInvocationStrategy>> enterActionStack = new List<Tuple<Action, ShortcutInvocationStrategy>>();


        public void InvokeShortcutAction(object sender, ShortcutKeyEventArgs e)
        {
            Guard.ArgumentIsNotNull(e, () => e);
            Guard.ArgumentIsNotNull(e.Key, "e.Key");

            // Escape with any modifier held does not match. With no handlers registered, Handled
            // is explicitly set to false.
            if (e.Key.Key == Key.Escape && e.Key.ModifierKeys == ModifierKeys.None)
            {
                if (escapeActionStack.Any())
                {
                    Invoke(escapeActionStack);
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }

            // The Return branch mirrors the Escape branch. A key can match at most one of the two.
            if (e.Key.Key == Key.Return && e.Key.ModifierKeys == ModifierKeys.None)
            {
                if (enterActionStack.Any())
                {
                    Invoke(enterActionStack);
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
            }
        }

        /// <summary>
        /// All entries run in list order. Latest entries run only when no Single entry exists. The
        /// last Single entry runs after the loop, and earlier Single entries never run. For
        /// example, with [A:All, B:Latest, C:Single, D:Single], A runs, B and C are skipped, and D
        /// runs last.
        /// </summary>
        private static void Invoke(IEnumerable<Tuple<Action, ShortcutInvocationStrategy>> stack)
        {
            // The snapshot lets a handler register or unregister during the loop without
            // disturbing the enumeration.
            var actions = stack.ToList();
            var single = actions.LastOrDefault(a => a.Item2 == ShortcutInvocationStrategy.Single);

            foreach (var tuple in actions)
            {
                switch (tuple.Item2)
                {
                    case ShortcutInvocationStrategy.All:
                        tuple.Item1();
                        break;

                    case ShortcutInvocationStrategy.Latest:
                        if (single == null) tuple.Item1();
                        break;
                }
            }

            if (single != null)
            {
                single.Item1();
            }
        }

        private static void Remove(Action action, List<Tuple<Action, ShortcutInvocationStrategy>> stack)
        {
            // Walking backwards keeps RemoveAt from shifting entries that have not been visited
            // yet. Every entry holding an equal delegate is removed, not just the first.
            for (int i = stack.Count - 1; i >= 0; i--)
            {
                if (stack[i].Item1 == action)
                {
                    stack.RemoveAt(i);
                }
            }
        }

        public void RegisterEscapeHandler(Action action, ShortcutInvocationStrategy strategy)
        {
            escapeActionStack.Add(new Tuple<Action, ShortcutInvocationStrategy>(action, strategy));
        }

        public void RegisterEnterHandler(Action action, ShortcutInvocationStrategy strategy)
        {
            enterActionStack.Add(new Tuple<Action, ShortcutInvocationStrategy>(action, strategy));
        }

        public void UnregisterEscapeHandler(Action action)
        {
            Remove(action, escapeActionStack);
        }

        public void UnregisterEnterHandler(Action action)
        {
            Remove(action, enterActionStack);
        }
    }
}
