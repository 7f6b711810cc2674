using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.Navigators
{
    /// <summary>
    /// Defines a SizerGroup node that maps to a "CE Network" folder object from CE.
    /// </summary>
    public sealed class SizerControlElectronicsGroup : SizerGroup
    {
        /// <inheritdoc/>
        public SizerControlElectronicsGroup(string objectId) : base(objectId)
        {
        }
    }
}
