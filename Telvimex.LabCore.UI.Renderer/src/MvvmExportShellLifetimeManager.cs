/*
 * Keeps the export lifetime contexts whose exported value's runtime type carries
 * MvvmShellLifetimeAttribute, so they can later be released together. A single shared instance
 * serves both exports, so every caller adds to the same list. Register filters and stores
 * contexts; DisposeExports releases and empties the list. Dispose runs DisposeExports once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Telvimex.LabCore.UI.Services;

namespace Telvimex.LabCore.UI.Renderer
{
    [Export("Telvimex.LabCore.UI.Renderer.Internal", typeof(MvvmExportShellLifetimeManager))]
    [Export(typeof(IMvvmLookupServiceExportLifetimeManager))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MvvmExportShellLifetimeManager : IMvvmLookupServiceExportLifetimeManager, IDisposable
    {
        #region Constructors

        /// <summary>
        /// Create a manager to manage all the ViewModels in the Shell creation pipeline.
        /// </summary>
        public MvvmExportShellLifetimeManager()
        {
        }

        #endregion

        #region IMvvmLookupServiceExportLifetimeManager implementation

        /// <summary>
        /// <see cref="IMvvmLookupServiceExportLifetimeManager.Register"/>
        /// </summary>
        public bool Register(ExportLifetimeContext<object> context)
        {
            Guard.ArgumentIsNotNull(context, (() => context));

            // The check uses the runtime type of the exported value, not the export's contract
            // type. A false result tells the caller that this manager did not take the context.
            MvvmShellLifetimeAttribute attribute = context.Value.GetType().GetCustomAttribute<MvvmShellLifetimeAttribute>(true);
            if (attribute != null)
            {
                lock (syncObject)
                {
                    // The lock keeps concurrent Register calls on the shared instance from racing
                    // with DisposeExports.
                    list.Add(context);
                }
                return true;
            }


            return false;
        }

        #endregion

        #region IDispose implementation

        /// <summary>
        /// <see cref="IDisposable.Dispose()"/>
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the storage object.
        /// </summary>
        /// <param name="disposing"><c>True</c> if dispose method has been called bye the user.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The flag turns repeat Dispose calls into no-ops, so stored contexts are released at
            // most once through this path.
            if (!this.disposed)
            {
                if (disposing)
                {
                    DisposeExports();
                }

                this.disposed = true;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Dispose all stored exports.
        /// </summary>
        internal void DisposeExports()
        {
            lock (syncObject)
            {
                // Contexts are disposed in registration order. Clearing the list afterwards stops
                // a later call from disposing them again, and a Register that waited on the lock
                // lands in the emptied list.
                foreach (var item in list)
                    item.Dispose();

                list.Clear();
            }
        }

        #endregion

        #region Fields

        private readonly object syncObject = new object();
        private readonly List<ExportLifetimeContext<object>> list = new List<ExportLifetimeContext<object>>();
        private bool disposed;

        #endregion
    }
}
