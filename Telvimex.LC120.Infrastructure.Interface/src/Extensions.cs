using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.CompositeUI;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using DomainCF = Telvimex.LC120.Infrastructure.Interface.DomainModel;
using System.Collections;

namespace Telvimex.LC120.Infrastructure.Interface
{
    /// <summary>
    /// Provides extensions to the framework and the LC120 classes.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Extension method for work item that fetches the collection Id of the passed work item.
        /// </summary>
        /// <param name="workItem">current work item</param>
        /// <returns>id of the work item collection</returns>
        public static string FindWorkItemCollectionId(this WorkItem workItem)
        {
            // A null work item yields an empty string rather than an exception; only a work item
            // without a parent throws.
            string collectionId = String.Empty;

            if (workItem != null)
            {
                if (workItem.Parent != null)
                {
                    var collection = workItem.Parent.WorkItems;

                    // Single() throws if the work item is found under no key, or under several
                    // keys, in its parent's collection.
                    collectionId = collection.Where(i => (i.Value == workItem)).Select(i => (i.Key)).Single();
                }
                else
                {
                    throw new InvalidOperationException("Cannot find collection id of root work item because it is not member of any work item's collection.");
                }
            }

            return collectionId;
        }

        /// <summary>
        /// Extension method for work item that fires an event on all descendants of the work item.
        /// </summary>
        /// <param name="workItem">current work item</param>
        /// <param name="eventTopic">event topic to be fired</param>
        /// <param name="sender">sender is current object</param>
        /// <param name="e">event args contains the list fo changed experiments</param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Method name is appropriate in SCSF context.")]
        public static void FireEventInDescendants(this WorkItem workItem, string eventTopic, object sender, EventArgs e)
        {
            if (workItem != null)
            {
                // A null work item is silently ignored. Descendants scope reaches subscribers in
                // this work item and all of its children.
                workItem.EventTopics[eventTopic].Fire(sender, e, workItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Descendants);
            }
        }

        /// <summary>
        /// Gets the description of the enumeration value.
        /// </summary>
        /// <param name="value">The enumeration.</param>
        /// <returns>Description for the value.</returns>
        public static string GetDescription(this Enum value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The member name serves as the fallback when no Description attribute is present.
            string description = value.ToString();

            FieldInfo fieldInfo = value.GetType().GetField(description);

            object[] tempAttributes = fieldInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            if (tempAttributes != null && tempAttributes.Length > 0)
            {
                // Only the first Description attribute is used.
                description = ((System.ComponentModel.DescriptionAttribute)tempAttributes[0]).Description;
            }
            return description;
        }

        /// <summary>
        /// Converts an enum-type to a IList containing the values and their description in a KeyValuePair.
        /// </summary>
        /// <param name="type">Type t.</param>
        /// <returns>A KeyValuePair of Enum and Description.</returns>
        public static System.Collections.IList ToList(this Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            ArrayList list = new ArrayList();

            // A type that is not an enum yields an empty list instead of an error.
            if (type.IsEnum == true)
            {
                Array enumValues = Enum.GetValues(type);

                // Members that share a value (other names for one member) are listed once.
                foreach (Enum value in enumValues.Cast<Enum>().Distinct())
                {
                    // Each entry pairs a value with its description, e.g. CallValues.NotAvailable
                    // with "N/A".
                    list.Add(new KeyValuePair<Enum, string>(value, value.GetDescription()));
                }
            }
            return list;
        }
    }
}
