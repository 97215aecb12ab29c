namespace Telvimex.LabCore.UI.Renderer.PanelManagement
{
    using System.Collections.Generic;

    /// <summary>
    /// Treats two slots as the same panel when they hold the same contents instance, whatever their
    /// node or active state.
    /// </summary>
    public class PanelSlotContentComparer : IEqualityComparer<PanelSlot>
    {
        public bool Equals(PanelSlot x, PanelSlot y)
        {
            Guard.ArgumentIsNotNull(x, () => x);
            Guard.ArgumentIsNotNull(y, () => y);

            // If the contents are the same then it is the very same panel slot...
            //
            return ReferenceEquals(x.Contents, y.Contents);
        }

        public int GetHashCode(PanelSlot obj)
        {
            Guard.ArgumentIsNotNull(obj, () => obj);

            // Hashes the contents so that slots equal under the reference rule above hash alike;
            // slots without contents all hash to 0.
            return obj.Contents == null ? 0 : obj.Contents.GetHashCode();
        }
    }
}
