/*
 * Permanent context that carries a list of related links and tags itself with the identifier
 * defined on RscbRelatedLinksStyleMapper; the list starts empty and can be filled but not
 * replaced.
 */
using System.Collections.Generic;
using Telvimex.LabCore.UI.Controls.Controls.Contexts;

namespace Telvimex.LabCore.UI.Controls.Controls.StyleMappers
{
    public class RscbRelatedLinksPermanentContext : RscbPermanentContext
    {
        public RscbRelatedLinksPermanentContext()
        {
            Identifier = RscbRelatedLinksStyleMapper.RelatedLinksPermanentContextIdentifier;
            Links = new List<RscbRelatedLinkContext>();
        }

        public IList<RscbRelatedLinkContext> Links { get; private set; }
    }
}
