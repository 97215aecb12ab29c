/*
 * Tracks which visual currently supplies user-assistance context, choosing between the active
 * global-area visual and the active content-area visual. It also keeps a short log of the visuals
 * that became current. The global area wins; when both are null, the previous current visual is
 * kept.
 */
using System.Collections.Generic;

namespace Telvimex.LabCore.UI.Renderer.UserAssistance
{
    public class ContextVisual : IContextVisual
    {
        /// <summary>
        /// The log holds at most this many entries, newest last.
        /// </summary>
        private const int LogSize = 5;
        private readonly List<object> lastActiveContextVisualLog = new List<object>();

        private object activeGlobalAreaVisual;
        private object activeContentAreaVisual;
        private object currentContextVisual;

        private object CurrentContextVisual
        {
            get { return this.currentContextVisual; }
            set
            {
                // Reference comparison means a repeat of the same visual is not logged again. Null
                // is never logged, although the same visual can reappear later in the log.
                if (this.currentContextVisual != value)
                {
                    this.currentContextVisual = value;
                    if (value != null)
                    {
                        this.lastActiveContextVisualLog.Add(value);
                        // The oldest entries are dropped from the front once the count passes
                        // LogSize.
                        while (this.lastActiveContextVisualLog.Count > LogSize)
                        {
                            this.lastActiveContextVisualLog.RemoveAt(0);
                        }
                    }
                }
            }
        }

        public IEnumerable<object> LastActiveContextVisualLog
        {
            // Returns the internal list itself, so callers see later changes to it.
            get { return this.lastActiveContextVisualLog; }
        }

        public object ActiveGlobalAreaVisual
        {
            get { return this.activeGlobalAreaVisual; }
            internal set
            {
                if (this.activeGlobalAreaVisual != value)
                {
                    this.activeGlobalAreaVisual = value;
                    this.ActiveContextVisualUpdated();
                }
            }
        }

        public object ActiveContentAreaVisual
        {
            get { return this.activeContentAreaVisual; }
            internal set
            {
                if (this.activeContentAreaVisual != value)
                {
                    this.activeContentAreaVisual = value;
                    this.ActiveContextVisualUpdated();
                }
            }
        }

        private void ActiveContextVisualUpdated()
        {
            // For example, with global A and content B the current visual is A. Setting global to
            // null makes it B, and then setting content to null keeps B.
            this.CurrentContextVisual = this.ActiveGlobalAreaVisual ?? this.ActiveContentAreaVisual ?? this.CurrentContextVisual;
        }
    }
}
