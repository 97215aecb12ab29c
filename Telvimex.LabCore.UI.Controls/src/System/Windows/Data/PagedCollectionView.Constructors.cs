using System.Collections;

namespace System.Windows.Data
{
    public partial class PagedCollectionView
    {
        /// <summary>A view of the given list.</summary>
        public PagedCollectionView(IList list)
            : base(list)
        {
        }
    }
}
