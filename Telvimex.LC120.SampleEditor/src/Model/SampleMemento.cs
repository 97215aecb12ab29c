/*
 * Captures a sample's text fields, type id, position and per-dye reactions as read-only values so
 * they can be restored later. The constructor copies the given reaction dictionary into one of its
 * own. GetReaction looks up a reaction by dye id.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.LC120.SampleEditor.Model
{
    /// <summary>
    /// SampleMemento is a snopshot of Sample in order to undo/redo.
    /// </summary>
    public class SampleMemento
    {
        #region Private members
        private string name;
        private int type;
        private string notes;
        private string prepNotes;
        private string condition;
        private string position;
        /// <summary>
        /// Keyed by dye id and never null, because the constructor substitutes an empty dictionary
        /// when none is passed.
        /// </summary>
        private Dictionary<int, ReactionMemento> reactions;
        #endregion

        #region Properties
        public string Name { get { return this.name; } }
        public int Type { get { return this.type; } }
        public string Notes { get { return this.notes; } }
        public string PrepNotes { get { return this.prepNotes; } }
        public string Condition { get { return this.condition; } }

        /// <summary>
        /// Returns the live key collection of the internal dictionary, not a copy.
        /// </summary>
        public IEnumerable<int> DyeIds { get { return this.reactions.Keys; } }
        #endregion

        public string Position { get { return this.position; } }
        public ReactionMemento GetReaction(int dyeId)
        {
            ReactionMemento value = null;
            // A dye id that is not present yields null, so callers get null where the indexer
            // would throw KeyNotFoundException.
            if (this.reactions.ContainsKey(dyeId))
            {
                value = this.reactions[dyeId];
            }
            return value;
        }
        #region Constructor
        public SampleMemento(string position, string name, int typeId, string notes, string prepNotes, string condition, IDictionary<int, ReactionMemento> reactions)
        {
            this.position = position;
            this.name = name;
            this.type = typeId;
            this.notes = notes;
            this.prepNotes = prepNotes;
            this.condition = condition;
            if (reactions != null)
            {
                // The copy keeps the snapshot unaffected by later additions or removals in the
                // caller's dictionary; the ReactionMemento objects themselves are shared, not
                // copied.
                this.reactions = new Dictionary<int, ReactionMemento>(reactions);
            }
            else
            {
                this.reactions = new Dictionary<int, ReactionMemento>();
            }
        }
        #endregion
    }
}
