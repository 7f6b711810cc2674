/*
 * Subclasses SizerDevice with no added state, passing the constructor's object id directly to the
 * base constructor.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.ProjectNavigation
{
    public class SizerSpindleWithLoadPoints : SizerDevice
    {
        public SizerSpindleWithLoadPoints(string objectId) : base(objectId)
        {
        }
    }
}
