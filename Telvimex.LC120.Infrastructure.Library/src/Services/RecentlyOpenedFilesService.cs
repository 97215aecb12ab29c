/*
 * Keeps an in-memory list of file paths that the constructor seeds from the stored settings and
 * that Add and Remove then edit. Each change that alters the list raises RecentlyOpenFilesChanged.
 * Nothing reaches the settings until Save replaces the stored collection and saves it. Add and
 * Remove compare paths ignoring case, so after Add a path has exactly one entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.Services;
using Telvimex.LC120.Infrastructure.Library.Properties;

namespace Telvimex.LC120.Infrastructure.Library.Services
{
    /// <summary>
    /// The files last opened or saved, most recent first, at most RecentlyOpenedFilesMaxCount of
    /// them; read from the user settings when created, written back by Save.
    /// </summary>
    public class RecentlyOpenedFilesService : IRecentlyOpenedFilesService
    {
        /// <summary>
        /// Working list with the newest entry at index 0; readers only get a read-only wrapper over
        /// it.
        /// </summary>
        private readonly List<string> files = new List<string>();

        public RecentlyOpenedFilesService()
        {
            if (Settings.Default.RecentlyOpenedFiles != null)
            {
                // Null or empty stored entries are dropped first, then only the first entries up
                // to the maximum are kept; these are the newest, because Save stores the list in
                // order. Duplicates in the stored list are not removed here.
                this.files.AddRange(Settings.Default.RecentlyOpenedFiles.Cast<string>().Where(f => !string.IsNullOrEmpty(f)).Take(Settings.Default.RecentlyOpenedFilesMaxCount));
            }
        }

        public event EventHandler RecentlyOpenFilesChanged;

        public ReadOnlyCollection<string> RecentlyOpenedFiles
        {
            // The wrapper reads the live list, so a caller holding it sees later Add and Remove
            // changes.
            get { return this.files.AsReadOnly(); }
        }

        /// <summary>
        /// Puts the file at the top of the list (a path already listed, in any case, moves up).
        /// </summary>
        public void Add(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("The file path must be given.", "filePath");
            }
            // Removing every case-insensitive match before inserting moves an existing path to the
            // top, e.g. [b, A] followed by Add("a") gives [a, b], with the new casing.
            this.files.RemoveAll(f => string.Equals(f, filePath, StringComparison.OrdinalIgnoreCase));
            this.files.Insert(0, filePath);
            // Trims the oldest entries, e.g. with a maximum of 4 and 5 entries after the insert,
            // RemoveRange(4, 1) drops the last one.
            if (this.files.Count > Settings.Default.RecentlyOpenedFilesMaxCount)
            {
                this.files.RemoveRange(Settings.Default.RecentlyOpenedFilesMaxCount, this.files.Count - Settings.Default.RecentlyOpenedFilesMaxCount);
            }
            this.OnRecentlyOpenFilesChanged();
        }

        public void Remove(string filePath)
        {
            // RemoveAll returns how many entries matched; the event fires only when at least one
            // was removed.
            if (this.files.RemoveAll(f => string.Equals(f, filePath, StringComparison.OrdinalIgnoreCase)) > 0)
            {
                this.OnRecentlyOpenFilesChanged();
            }
        }

        public void Save()
        {
            // A new collection built from a copy of the list replaces the stored one, keeping
            // newest-first order.
            StringCollection stored = new StringCollection();
            stored.AddRange(this.files.ToArray());
            Settings.Default.RecentlyOpenedFiles = stored;
            Settings.Default.Save();
        }

        private void OnRecentlyOpenFilesChanged()
        {
            // Copying the delegate to a local first means a handler unsubscribing between the
            // check and the call cannot cause a null invocation.
            EventHandler handler = this.RecentlyOpenFilesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
