// TriggeredAction: base of the network management and diagnostics configurator's rules (each rule holds its own
// service wrapper), as the other configurators of this part have one in their Core.
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core
{
    internal abstract class TriggeredAction : TriggeredActionBase
    {
        /// <summary>
        /// No value is preferred here: a selection falls to the first available value.
        /// </summary>
        protected override bool IsPrefered(string id)
        {
            return false;
        }
    }
}
