// Stand-in for Microsoft.Practices.CompositeUI.UIElements (Composite UI Application Block),
// written for this project: adapters that add UI elements to a host element, and the catalog of
// their factories.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI.UIElements
{
    /// <summary>Adds elements to (and removes them from) one host UI element.</summary>
    public interface IUIElementAdapter
    {
        object Add(object uiElement);

        void Remove(object uiElement);
    }

    public interface IUIElementAdapterFactory
    {
        bool Supports(object uiElement);

        IUIElementAdapter GetAdapter(object uiElement);
    }

    public interface IUIElementAdapterFactoryCatalog
    {
        void RegisterFactory(IUIElementAdapterFactory factory);
    }

    public class UIElementAdapterFactoryCatalog : IUIElementAdapterFactoryCatalog
    {
        private readonly List<IUIElementAdapterFactory> factories = new List<IUIElementAdapterFactory>();

        public void RegisterFactory(IUIElementAdapterFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }
            factories.Add(factory);
        }
    }
}
