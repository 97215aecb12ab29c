/*
 * Checks that DelegateCommand reads its predicate at each CanExecute call and raises
 * CanExecuteChanged when asked. Also checks that ShortcutKeyManager runs a handler only when key
 * and modifiers both match, and no longer after Unregister.
 */
using System.Windows.Input;
using Telvimex.LabCore.UI.Shortcuts;
using Xunit;

namespace Telvimex.LabCore.UI.Tests
{
    public class CommandTests
    {
        [Fact]
        public void DelegateCommandCanExecuteFollowsItsPredicate()
        {
            bool allowed = false;
            var command = new DelegateCommand(() => { }, () => allowed);
            int changes = 0;
            // Ends at 1 because only the explicit RaiseCanExecuteChanged call fires the event.
            command.CanExecuteChanged += (s, e) => changes++;

            Assert.False(command.CanExecute(null));
            allowed = true;
            command.RaiseCanExecuteChanged();

            Assert.True(command.CanExecute(null));
            Assert.Equal(1, changes);
        }

        [Fact]
        public void AShortcutInvokesItsCommand()
        {
            var manager = new ShortcutKeyManager();
            int executed = 0;
            ICommand command = new DelegateCommand(() => executed++);
            manager.Register(ShortcutKey.Parse("Ctrl+F5"), (s, e) => command.Execute(null));

            // F5 without Control doesn't match and returns false; with Control it returns true and
            // runs the command once.
            Assert.False(manager.ProcessKey(Key.F5, ModifierKeys.None));
            Assert.True(manager.ProcessKey(Key.F5, ModifierKeys.Control));

            Assert.Equal(1, executed);
        }

        [Fact]
        public void AnUnregisteredShortcutNoLongerInvokes()
        {
            var manager = new ShortcutKeyManager();
            int executed = 0;
            var key = new ShortcutKey(Key.Escape, ModifierKeys.None);
            manager.Register(key, (s, e) => executed++);

            manager.Unregister(key);

            // False means no handler took the key.
            Assert.False(manager.ProcessKey(Key.Escape, ModifierKeys.None));
            Assert.Equal(0, executed);
        }
    }
}
