/*
 * Builds one ShortcutRegistrationHelper per shortcut and stores each in the service container
 * under its shortcut name. CreateAndRegister first binds Escape and Return to the shared global
 * manager. It then binds the built-in names back, refresh and editSelectedItem to invokers
 * resolved from the container, and finally binds every MEF-discovered invoker by its metadata
 * name. Any configured name still lacking an invoker afterwards causes an exception, so every name
 * in IApplicationShortcuts must have a matching invoker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;

using Telvimex.LabCore.Tracing;
using Telvimex.LabCore.UI.Renderer.ShortcutInvokers;
using Telvimex.LabCore.UI.Shortcuts;
using Telvimex.LabCore.IoC;
using Telvimex.LabCore;


namespace Telvimex.LabCore.UI.Renderer.Shortcuts
{
    public class ShortcutRegistrationFactory : IShortcutRegistrationFactory
    {
        private readonly IServiceContainer container;
        private readonly IApplicationShortcuts shortcuts;
        private readonly IShortcutKeyManager manager;
        private readonly ITracer tracer;
        private readonly IInvokingGlobalShortcutManager globalShortcutManager;


        public ShortcutRegistrationFactory(IServiceContainer container, IShortcutKeyManager manager, IApplicationShortcuts shortcuts, IInvokingGlobalShortcutManager globalShortcutManager)
        {
            Guard.ArgumentIsNotNull(container, () => container);
            Guard.ArgumentIsNotNull(manager, () => manager);
            Guard.ArgumentIsNotNull(shortcuts, () => shortcuts);
            Guard.ArgumentIsNotNull(globalShortcutManager, () => globalShortcutManager);

            this.container = container;
            this.manager = manager;
            this.shortcuts = shortcuts;
            this.globalShortcutManager = globalShortcutManager;

            tracer = Tracer.Create<ShortcutRegistrationFactory>();
        }

        /// <summary>
        /// Unknown names get a Key.None key, so their helper is created and stored but registers
        /// nothing with the key manager.
        /// </summary>
        private ShortcutKey GetShortcutOrDefault(string name)
        {
            ShortcutKey shortcut;
            if (!shortcuts.TryGetShortcut(name, out shortcut))
            {
                shortcut = new ShortcutKey(Key.None, ModifierKeys.None);
            }

            return shortcut;
        }

        public virtual void CreateAndRegister()
        {
            RegisterGlobalShortcuts();

            // The list is taken before any registration so that RegisterDiscoveredListeners can
            // cross off names. What remains is exactly the configured names that no invoker
            // claimed.
            List<string> remainingNames = shortcuts.ShortcutNames
                .Except(new[] { "back", "refresh", "editSelectedItem" })
                .ToList();

            CreateAndRegisterListener("back", CreateHistoryShortcutInvoker());
            CreateAndRegisterListener("refresh", CreateRefreshShortcutInvoker());
            CreateAndRegisterListener("editSelectedItem", CreateEditShortcutInvoker());

            // DiscoveredListeners must already be filled by composition here, because a foreach
            // over null throws.
            RegisterDiscoveredListeners(remainingNames);

            // Reaching this point with names left, for example a configured "print" that no
            // exported invoker declares, logs the names and aborts the whole registration.
            if (remainingNames.Count > 0)
            {
                var message = "No shortcut invoker(s) have been found for following shortcut(s): " + string.Join(", ", remainingNames);
                tracer.Error(message);
                throw new System.InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Both helpers share the global manager as invoker, so Escape and Return presses reach its
        /// InvokeShortcutAction and are split there by key.
        /// </summary>
        protected virtual void RegisterGlobalShortcuts()
        {
            var escapeHelper = new ShortcutRegistrationHelper(manager, globalShortcutManager)
            {
                Key = new ShortcutKey(Key.Escape, ModifierKeys.None)
            };

            var enterHelper = new ShortcutRegistrationHelper(manager, globalShortcutManager)
            {
                Key = new ShortcutKey(Key.Return, ModifierKeys.None)
            };

            // Storing the helpers keeps them available under fixed names apart from the configured
            // shortcut names.
            container.RegisterInstance(escapeHelper, "global.escape");
            container.RegisterInstance(enterHelper, "global.enter");
        }

        private void CreateAndRegisterListener(string name, IShortcutInvoker invoker)
        {
            ShortcutRegistrationHelper helper = new ShortcutRegistrationHelper(manager, invoker)
            {
                Key = GetShortcutOrDefault(name)
            };

            container.RegisterInstance(helper, name);
        }

        /// <summary>
        /// Each invoker's Lazy value is created here. A discovered name not in the configuration
        /// still gets a helper with a Key.None key, and removing that name from the list does
        /// nothing.
        /// </summary>
        private void RegisterDiscoveredListeners(List<string> remainingNames)
        {
            foreach (Lazy<IShortcutInvoker, IShortcutInvokerMetadata> lazy in DiscoveredListeners)
            {
                var invoker = lazy.Value;
                var name = lazy.Metadata.ShortcutName;
                var helper = new ShortcutRegistrationHelper(manager, invoker)
                {
                    Key = GetShortcutOrDefault(name)
                };

                container.RegisterInstance(helper, name);
                remainingNames.Remove(name);
            }
        }


        /// <summary>
        /// Filled by MEF from classes marked with ShortcutInvokerAttribute.
        /// </summary>
        [ImportMany]
        public IEnumerable<Lazy<IShortcutInvoker, IShortcutInvokerMetadata>> DiscoveredListeners { get; set; }


        protected virtual IShortcutInvoker CreateHistoryShortcutInvoker()
        {
            return container.Resolve<HistoryShortcutInvoker>();
        }

        protected virtual IShortcutInvoker CreateRefreshShortcutInvoker()
        {
            return container.Resolve<RefreshShortcutInvoker>();
        }

        protected virtual IShortcutInvoker CreateEditShortcutInvoker()
        {
            return container.Resolve<PanelEditShortcutInvoker>();
        }
    }
}
