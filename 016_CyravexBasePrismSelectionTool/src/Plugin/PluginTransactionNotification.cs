/*
 * Lets plugins subscribe to transaction notifications. Register wraps the plugin callback in a
 * handler. On each notification, that handler builds a GraphChangeSet from the recorded objects
 * and the current transaction's context name, creates a fresh write accessor over the graph, and
 * calls the plugin. UnRegister detaches by the same callback instance.
 */
using System.Collections;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

internal class PluginTransactionNotification : ITransactionNotification
{
    public PluginTransactionNotification(ITransactionNotificationService transactionNotificationService,
                                         IGraphAccessorFactory graphAccessorFactory,
                                         IGraphAccessorServices graphAccessorServices,
                                         IChangeTrackingService changeTracking)
    {
        _transactionNotificationService = transactionNotificationService;
        _graphAccessorFactory = graphAccessorFactory;
        _graphAccessorServices = graphAccessorServices;
        _changeTracking = changeTracking;
    }

    public void Register(Action<IGraph, GraphChangeSet> action)
    {
        ArgumentNullException.ThrowIfNull(action);

        // Exceptions from the plugin callback are logged and swallowed, so they do not reach the
        // notification service. Failures while building the change set or the accessor happen
        // outside the try and still propagate.
        void ActionPublishWithTstGraph(IList<IEnumerable<object>> recordedObjects)
        {
            string transactionContextName = _changeTracking.Manager.Transaction.ContextName;
            GraphChangeSet changeSet = GraphChangeSetHelper.GetChangeSet(recordedObjects, transactionContextName);
            IGraph graphAccessor = _graphAccessorFactory.CreateWriteAccessor(_graphAccessorServices);
            try
            {
                action(graphAccessor, changeSet);
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);
            }
        }

        // The plugin action serves as the key, so UnRegister must pass the same delegate instance
        // that was registered.
        _transactionNotificationService.Attach(action, ActionPublishWithTstGraph);
    }

    public void UnRegister(Action<IGraph, GraphChangeSet> action)
    {
        ArgumentNullException.ThrowIfNull(action);

        _transactionNotificationService.Detach(action);
    }

    private readonly IChangeTrackingService _changeTracking;
    private readonly IGraphAccessorFactory _graphAccessorFactory;
    private readonly IGraphAccessorServices _graphAccessorServices;
    private readonly ITransactionNotificationService _transactionNotificationService;
}
