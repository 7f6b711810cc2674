/*
 * Inherits everything from SizerDevice; the constructor just hands its object id on to the base.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.ProjectNavigation
{
    public class SizerMotionProfile : SizerDevice
    {
        public SizerMotionProfile(string objectId) : base(objectId)
        {
        }
    }
}
