/*
 * Supplies the generic ResourceWrapper base with a new Resources instance.
 */
namespace Telvimex.LabCore.UI.Renderer.MyWorkplace
{
    public class ResourcesWrapper : ResourceWrapper<Resources>
    {
        public ResourcesWrapper() : base(new Resources())
        {
        }
    }
}
