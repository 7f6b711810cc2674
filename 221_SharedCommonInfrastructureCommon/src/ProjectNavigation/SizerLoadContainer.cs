/*
 * Load container treated as a group, so every group lookup accepts it.
 */
namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class SizerLoadContainer : SizerGroup
    {
        public SizerLoadContainer(string objectId) : base(objectId)
        {
        }
    }
}
