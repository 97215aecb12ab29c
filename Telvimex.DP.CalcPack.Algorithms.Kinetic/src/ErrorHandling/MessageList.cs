/*
 * Collects Message entries and is itself an exception, so ThrowIfSet raises the whole collection
 * at once, but only when it holds at least one entry.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.DP.CalcPack.Algorithms.Kinetic.ErrorHandling
{
    public class MessageList : Exception
    {
        internal readonly List<Message> ActualMessages;

        public MessageList()
        {
            ActualMessages = new List<Message>();
        }

        public void Add(ErrorCode id, string text)
        {
            ActualMessages.Add(new Message(id, text));
        }

        public void Add(int id, string text)
        {
            ActualMessages.Add(new Message(id, text));
        }

        /// <summary>
        /// This public method lets foreach walk the messages although the class does not implement
        /// IEnumerable.
        /// </summary>
        public IEnumerator<Message> GetEnumerator()
        {
            return ActualMessages.GetEnumerator();
        }

        /// <summary>
        /// Removes every entry with that id; no match leaves the list unchanged.
        /// </summary>
        public void Remove(ErrorCode id)
        {
            ActualMessages.RemoveAll(item => item.ErrorId == id);
        }

        public void ThrowIfSet()
        {
            if (ActualMessages.Count > 0)
            {
                throw this;
            }
        }

        /// <summary>
        /// Joins the texts with a semicolon and space; an empty list gives an empty string.
        /// </summary>
        public override string ToString()
        {
            var text = string.Empty;
            foreach (var item in ActualMessages)
            {
                if (text.Length > 0)
                {
                    text += "; ";
                }
                text += item.Text;
            }
            return text;
        }

        internal void AddRange(IList<Message> listOfMessages)
        {
            ActualMessages.AddRange(listOfMessages);
        }
    }
}
