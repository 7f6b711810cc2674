/*
 * Forwards every change notification from the change tracking manager to the update handler as an
 * external update. Notifications arrive only between Attach and Detach, so the owner has to pair
 * those calls.
 */
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;

namespace Cyravex.Talnedor.Product.Sinumerik.Core;

internal class UndoRedoListener : IObserver
{
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IUpdateHandler _updateHandler;

    public UndoRedoListener(IUpdateHandler updateHandler, IChangeTrackingService changeTrackingService)
    {
        _updateHandler = updateHandler;
        _changeTrackingService = changeTrackingService;
    }
    public void Attach() => _changeTrackingService.Manager.Attach(this);

    public void Detach() => _changeTrackingService.Manager.Detach(this);

    public void ObserverSubjectUpdated(object sender, object arg)
    {
        // The sender and argument are ignored, so every kind of change triggers the same update
        // path.
        _updateHandler.UpdatedExternally();
    }
}
