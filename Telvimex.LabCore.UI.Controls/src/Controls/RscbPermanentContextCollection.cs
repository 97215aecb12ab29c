using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

using Telvimex.LabCore.UI.Controls.Controls.Contexts;

namespace Telvimex.LabCore.UI.Controls.Controls
{
    /// <summary>
    ///     A MS .NET collection with property change notification and special support for expressions like
    ///     permanentContexts["identifier"].
    /// </summary>
    public class RscbPermanentContextCollection : Collection<RscbPermanentContext>, INotifyPropertyChanged
    {
        #region Event handling

        /// <summary>
        ///     Defines event raised when property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Method you can use to raise the Property changed event on property.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        public void RaisePropertyChanged(string propertyName)
        {
            // create copy and work on it.
            var copy = PropertyChanged;

            // if somebody has registered with the event, raise event.
            if (copy != null)
            {
                // The local copy is invoked rather than the event itself, so a handler removed on
                // another thread after the null check cannot cause a NullReferenceException here.
                copy(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        ///     Implements a simplified access to the single elements by their identifier.
        /// </summary>
        /// <param name="identifier">The identifier of the desired item.</param>
        /// <returns>The item with the specified identifier.</returns>
        public RscbPermanentContext this[string identifier]
        {
            // Returns null when no context has this identifier, so callers must check the result.
            // If several contexts share an identifier, the first one in collection order wins.
            get { return this.FirstOrDefault(context => context.Identifier == identifier); }
        }
    }
}
