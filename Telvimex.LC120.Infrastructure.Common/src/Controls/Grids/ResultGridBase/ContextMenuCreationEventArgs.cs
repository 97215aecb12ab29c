/*
 * Carries the list of links for the popup menu. ContextMenuCreating subscribers may edit this
 * list, but they cannot replace it.
 */
namespace Telvimex.LC120.Infrastructure.Common.Controls.Grids.ResultGridBase
{
    using System;
    using System.Collections.Generic;

    using DevExpress.XtraBars;

    public class ContextMenuCreationEventArgs : EventArgs
    {
        private List<LinkPersistInfo> contextMenuLinks = new List<LinkPersistInfo>();

        public IList<LinkPersistInfo> ContextMenuLinks
        {
            get { return this.contextMenuLinks; }
        }
    }
}
