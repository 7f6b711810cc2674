/*
 * Typed handle for an article, identified only by its object ID.
 */
namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class SizerArticle : SizerLogicalConnectable
    {
        public SizerArticle(string objectId) : base(objectId)
        {
        }
    }
}
