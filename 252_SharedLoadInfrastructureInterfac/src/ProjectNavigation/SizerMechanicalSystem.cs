/*
 * A SizerDevice subtype whose only code forwards the object id to the base constructor unchanged.
 */
using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.Load.Infrastructure.Interfaces.ProjectNavigation
{
    public class SizerMechanicalSystem : SizerDevice
    {
        public SizerMechanicalSystem(string objectId) : base(objectId)
        {
        }
    }
}
