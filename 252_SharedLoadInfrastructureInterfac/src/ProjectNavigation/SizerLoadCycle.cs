/*
 * Adds nothing to SizerDevice; its constructor passes the object id straight to the base.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.ProjectNavigation
{
    public class SizerLoadCycle : SizerDevice
    {
        public SizerLoadCycle(string objectId) : base(objectId)
        {
        }
    }
}
