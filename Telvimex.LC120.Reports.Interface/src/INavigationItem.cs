/*
 * Describes a navigation tree node with an id, title, URI, child nodes, a settable index and an
 * expandability flag.
 */
using System;
using System.Collections.Generic;

namespace Telvimex.LC120.Reports.Interface
{
    public interface INavigationItem
    {
        string Id { get; }
        string Title { get; }
        Uri Uri { get; }
        IEnumerable<INavigationItem> SubNodes { get; }
        int Index { get; set; }
        bool IsExpandable { get; }
    }
}
