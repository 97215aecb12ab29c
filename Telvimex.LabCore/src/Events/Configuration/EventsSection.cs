using System;
using System.Configuration;

using Telvimex.LabCore.Configuration;

namespace Telvimex.LabCore.Events.Configuration
{
    /// <summary>
    /// Configuration section <strong>telvimex.labcore.events</strong> configuring the <see cref="EventsModule"/>.
    /// </summary>
    [ConfigurationSection(SectionName)]
    public class EventsSection
    :
        SectionBase
    {
        #region DataMemebers

        /// <summary>
        /// Well known configuration section name.
        /// </summary>
        internal const String SectionName = "telvimex.labcore.events";

        /// <summary>
        /// Name of the <see cref="Dispatcher"/> property in configuration file.
        /// </summary>
        private const String DispatcherProperty = "dispatcher";
        #endregion

        #region Public Properties

        /// <summary>
        /// Configurates the <see cref="IDispatcher"/> resolution.
        /// </summary>
        /// <value>
        /// ConfigurationSectionProperty of <see cref="DispatcherElement"/> type.
        /// </value>
        [ConfigurationProperty(DispatcherProperty)]
        public DispatcherElement Dispatcher
        {
            get
            {
                // System.Configuration returns a default element when dispatcher is absent from
                // the file, so callers test ConfiguredType rather than null.
                return (DispatcherElement)this[DispatcherProperty];
            }
        }
        #endregion
    }
}
