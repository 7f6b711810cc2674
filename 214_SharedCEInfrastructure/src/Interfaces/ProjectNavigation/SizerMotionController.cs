using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.ProjectNavigation
{
    /// <summary>
    /// Defines a Logical Connectable that maps to a MC object from CE.
    /// </summary>
    public class SizerMotionController : SizerLogicalConnectable
    {
        /// <inheritdoc/>
        public SizerMotionController(string objectId) : base(objectId)
        {
        }
    }
}
