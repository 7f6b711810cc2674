/*
 * Base class for this program's triggered actions. It holds the service wrapper passed in by
 * subclasses and marks only the import-with-replace conflict choice as preferred.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core;

internal abstract class TriggeredAction(ServiceWrapper serviceWrapper) : TriggeredActionBase
{
    protected ServiceWrapper ServiceWrapper { get; private set; } = serviceWrapper;

    protected override bool IsPrefered(string id)
    {
        return id == "TiaPortal.ImportConfigurator.ConflictPage.ImportWithReplace";
    }
}
