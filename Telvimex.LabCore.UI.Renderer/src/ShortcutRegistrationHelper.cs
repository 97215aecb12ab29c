/*
 * Binds one shortcut key to one invoker through an IShortcutKeyManager. Assigning Key moves the
 * registration from the old key to the new one.
 */
using Telvimex.LabCore.UI.Renderer.Shortcuts;
using Telvimex.LabCore.UI.Shortcuts;


namespace Telvimex.LabCore.UI.Renderer
{
    public class ShortcutRegistrationHelper
    {
        private IShortcutKeyManager shortcutKeyManager;
        private ShortcutKey key;
        private IShortcutInvoker invoker;


        public ShortcutRegistrationHelper(IShortcutKeyManager shortcutKeyManager, IShortcutInvoker invoker)
        {
            Guard.ArgumentIsNotNull(shortcutKeyManager, () => shortcutKeyManager);
            Guard.ArgumentIsNotNull(invoker, () => invoker);

            this.shortcutKeyManager = shortcutKeyManager;
            this.invoker = invoker;
        }


        public ShortcutKey Key
        {
            get
            {
                return key;
            }
            set
            {
                // The previous key is unregistered first, so reassigning never leaves two keys
                // bound to this invoker, and setting null only unregisters.
                if (key != null)
                {
                    shortcutKeyManager.Unregister(key);
                }

                key = value;

                if (key != null)
                {
                    // A Key.None key, which ShortcutRegistrationFactory produces for unconfigured
                    // names, is stored but never registered.
                    if (key.Key != System.Windows.Input.Key.None)
                    {
                        shortcutKeyManager.Register(key, invoker.InvokeShortcutAction);
                    }
                }
            }
        }
    }
}
