using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.ProjectNavigation
{
    /// <summary>
    /// Defines a Device that maps to a CU object from CE.
    /// </summary>
    public class SizerControlUnit : SizerDevice
    {
        /// <inheritdoc/>
        public SizerControlUnit(string objectId) : base(objectId)
        {
        }
    }
}
