/*
 * Typed handle for an article container, identified by its object ID.
 */
namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class SizerArticleContainer : SizerLogicalConnectable
    {
        public SizerArticleContainer(string objectId) : base(objectId)
        {
        }
    }
}
