using Shared.Common.Infrastructure.Commons.ProjectNavigation;

namespace Shared.CE.Infrastructure.Interfaces.ProjectNavigation
{
    /// <summary>
    /// A CE project (definition, Doku...) node.
    /// </summary>
    public class SizerControlElectronics : SizerGroup
    {
        /// <inheritdoc/>
        public SizerControlElectronics(string objectId) : base(objectId)
        {
        }
    }
}
