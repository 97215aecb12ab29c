// Stand-in for Microsoft.Practices.CompositeUI.State (Composite UI Application Block), written
// for this project: named values kept by a work item.
using System.Collections.Generic;

namespace Microsoft.Practices.CompositeUI
{
    public class State
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>The value stored under the key, or null when there is none.</summary>
        public object this[string key]
        {
            get
            {
                object value;
                return values.TryGetValue(key, out value) ? value : null;
            }
            set { values[key] = value; }
        }
    }
}
