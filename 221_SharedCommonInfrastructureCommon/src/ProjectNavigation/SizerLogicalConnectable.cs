/*
 * Base for objects that can be the ends of a logical connection.
 */
namespace Shared.Common.Infrastructure.Commons.ProjectNavigation
{
    public class SizerLogicalConnectable : SizerObject
    {
        public SizerLogicalConnectable(string objectId) : base(objectId)
        {
        }
    }
}
