using System;
using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Navigation.Journaling
{
    /// <summary>The direction in which the journal is moved.</summary>
    public enum JournalDirection
    {
        None = 0,
        Backward = 1,
        Forward = 2
    }

    /// <summary>Outcome of replaying a journal entry.</summary>
    public enum JournalExecutionStatus
    {
        Success = 0,
        Canceled = 1,
        Fail = 2,
        /// <summary>Same as <see cref="Fail"/>; callers name it both ways.</summary>
        Error = Fail,
        /// <summary>There was no entry to move to.</summary>
        NotPossible = 3
    }

    public interface IJournalExecutionResult
    {
        JournalExecutionStatus Status { get; }

        Exception CausingException { get; }
    }

    public class JournalExecutionResult : IJournalExecutionResult
    {
        public JournalExecutionResult(JournalExecutionStatus status)
        {
            Status = status;
        }

        public JournalExecutionStatus Status { get; private set; }

        public Exception CausingException { get; set; }
    }

    /// <summary>One state of the navigation history that can be restored.</summary>
    public interface IJournalEntry : IDisposable
    {
        /// <summary>Restores the state this entry stands for.</summary>
        IJournalExecutionResult Execute(JournalDirection direction);
    }

    /// <summary>A journal entry that restores its state through a delegate.</summary>
    public class DelegateJournalEntry : IJournalEntry
    {
        private readonly Func<JournalDirection, IJournalExecutionResult> execute;

        public DelegateJournalEntry(Func<JournalDirection, IJournalExecutionResult> execute)
        {
            Guard.ArgumentIsNotNull(execute, () => execute);
            this.execute = execute;
        }

        /// <summary>Text shown for this entry while debugging.</summary>
        public string DebuggerSummary { get; set; }

        public IJournalExecutionResult Execute(JournalDirection direction)
        {
            return execute(direction);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString()
        {
            return DebuggerSummary ?? base.ToString();
        }
    }

    /// <summary>A delegate journal entry that also releases what it holds through a delegate when disposed.</summary>
    public class DisposableDelegateJournalEntry : DelegateJournalEntry
    {
        private Action<bool> dispose;

        public DisposableDelegateJournalEntry(Func<JournalDirection, IJournalExecutionResult> execute, Action<bool> dispose)
            : base(execute)
        {
            this.dispose = dispose;
        }

        protected override void Dispose(bool disposing)
        {
            var action = dispose;
            dispose = null;
            if (action != null)
            {
                action(disposing);
            }
        }
    }

    /// <summary>Marks a position of the journal; see <see cref="INavigationJournal.RevertHistoryBeforeSavePoint"/>.</summary>
    public sealed class JournalSavePoint
    {
        internal JournalSavePoint(IJournalEntry entry)
        {
            Entry = entry;
        }

        internal IJournalEntry Entry { get; private set; }
    }

    /// <summary>The back/forward history of navigation.</summary>
    public interface INavigationJournal
    {
        bool CanGoBack { get; }

        bool CanGoForward { get; }

        IJournalEntry CurrentEntry { get; }

        event EventHandler JournalChanged;

        /// <summary>Adds an entry after the current one; entries ahead of the current one are dropped.</summary>
        void AddHistoryPoint(IJournalEntry entry);

        /// <summary>Replaces the current entry (adds one to an empty journal).</summary>
        void OverrideCurrentEntry(IJournalEntry entry);

        /// <summary>Makes the next history point take the place of the current entry instead of following it.</summary>
        void ForceOverwriteCurrentEntry();

        IJournalExecutionResult GoBack();

        IJournalExecutionResult GoForward();

        JournalSavePoint CreateSavePoint();

        /// <summary>Removes the history points added after the save point, keeping the current entry.</summary>
        void RevertHistoryBeforeSavePoint(JournalSavePoint savePoint);

        void Clear();
    }

    /// <summary>The navigation journal: a list of entries and the index of the current one.</summary>
    public class NavigationJournal : INavigationJournal
    {
        private readonly List<IJournalEntry> entries = new List<IJournalEntry>();
        private readonly object syncRoot = new object();
        private int currentIndex = -1;
        private bool overwriteCurrentEntry;

        public event EventHandler JournalChanged;

        public bool CanGoBack
        {
            get { lock (syncRoot) { return currentIndex > 0; } }
        }

        public bool CanGoForward
        {
            get { lock (syncRoot) { return currentIndex >= 0 && currentIndex < entries.Count - 1; } }
        }

        public IJournalEntry CurrentEntry
        {
            get { lock (syncRoot) { return currentIndex >= 0 ? entries[currentIndex] : null; } }
        }

        public void AddHistoryPoint(IJournalEntry entry)
        {
            Guard.ArgumentIsNotNull(entry, () => entry);
            var dropped = new List<IJournalEntry>();
            lock (syncRoot)
            {
                if (overwriteCurrentEntry)
                {
                    // Asked for by ForceOverwriteCurrentEntry: this point takes the current entry's place.
                    overwriteCurrentEntry = false;
                    dropped.Add(entries[currentIndex]);
                    entries.RemoveAt(currentIndex);
                    currentIndex--;
                }
                int firstAhead = currentIndex + 1;
                dropped.AddRange(entries.GetRange(firstAhead, entries.Count - firstAhead));
                entries.RemoveRange(firstAhead, entries.Count - firstAhead);
                entries.Add(entry);
                currentIndex = entries.Count - 1;
            }
            DisposeAll(dropped);
            OnJournalChanged();
        }

        public void OverrideCurrentEntry(IJournalEntry entry)
        {
            Guard.ArgumentIsNotNull(entry, () => entry);
            IJournalEntry dropped;
            lock (syncRoot)
            {
                dropped = Replace(entry);
            }
            DisposeAll(new[] { dropped });
            OnJournalChanged();
        }

        public void ForceOverwriteCurrentEntry()
        {
            lock (syncRoot)
            {
                overwriteCurrentEntry = currentIndex >= 0;
            }
        }

        public IJournalExecutionResult GoBack()
        {
            return Move(-1, JournalDirection.Backward);
        }

        public IJournalExecutionResult GoForward()
        {
            return Move(1, JournalDirection.Forward);
        }

        public JournalSavePoint CreateSavePoint()
        {
            return new JournalSavePoint(CurrentEntry);
        }

        public void RevertHistoryBeforeSavePoint(JournalSavePoint savePoint)
        {
            Guard.ArgumentIsNotNull(savePoint, () => savePoint);
            var dropped = new List<IJournalEntry>();
            lock (syncRoot)
            {
                int savedIndex = savePoint.Entry == null ? -1 : entries.IndexOf(savePoint.Entry);
                if (savePoint.Entry != null && savedIndex < 0)
                {
                    // The saved entry has left the journal already: nothing to revert.
                    return;
                }
                // Entries between the save point and the current one are dropped; the current
                // entry follows the save point directly.
                int first = savedIndex + 1;
                int count = currentIndex - first;
                if (count > 0)
                {
                    dropped.AddRange(entries.GetRange(first, count));
                    entries.RemoveRange(first, count);
                    currentIndex -= count;
                }
            }
            DisposeAll(dropped);
            OnJournalChanged();
        }

        public void Clear()
        {
            List<IJournalEntry> dropped;
            lock (syncRoot)
            {
                dropped = new List<IJournalEntry>(entries);
                entries.Clear();
                currentIndex = -1;
                overwriteCurrentEntry = false;
            }
            DisposeAll(dropped);
            OnJournalChanged();
        }

        private IJournalEntry Replace(IJournalEntry entry)
        {
            if (currentIndex < 0)
            {
                entries.Add(entry);
                currentIndex = 0;
                return null;
            }
            var old = entries[currentIndex];
            entries[currentIndex] = entry;
            return ReferenceEquals(old, entry) ? null : old;
        }

        private IJournalExecutionResult Move(int step, JournalDirection direction)
        {
            IJournalEntry target;
            int previousIndex;
            lock (syncRoot)
            {
                int index = currentIndex + step;
                if (currentIndex < 0 || index < 0 || index >= entries.Count)
                {
                    return new JournalExecutionResult(JournalExecutionStatus.NotPossible);
                }
                previousIndex = currentIndex;
                currentIndex = index;
                target = entries[index];
            }

            IJournalExecutionResult result;
            try
            {
                result = target.Execute(direction);
            }
            catch (Exception ex)
            {
                result = new JournalExecutionResult(JournalExecutionStatus.Fail) { CausingException = ex };
            }

            if (result == null || result.Status != JournalExecutionStatus.Success)
            {
                // A state that could not be restored leaves the journal where it was.
                lock (syncRoot)
                {
                    if (entries.Count > previousIndex)
                    {
                        currentIndex = previousIndex;
                    }
                }
            }
            OnJournalChanged();
            return result ?? new JournalExecutionResult(JournalExecutionStatus.Fail);
        }

        private static void DisposeAll(IEnumerable<IJournalEntry> dropped)
        {
            foreach (var entry in dropped)
            {
                if (entry != null)
                {
                    entry.Dispose();
                }
            }
        }

        protected virtual void OnJournalChanged()
        {
            var handler = JournalChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
