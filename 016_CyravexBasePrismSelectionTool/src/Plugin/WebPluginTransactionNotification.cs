using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Plugin.Transactions;
using Cyravex.Transaction;
using Microsoft.Extensions.DependencyInjection;
using CyravexComponentModelInterfaces = Cyravex.ComponentModel;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// A class needed for initializing plugins which listen to transaction changes.
/// </summary>
internal class WebPluginTransactionNotification : IWebTransactionNotification, IDisposable
{
  /// <summary>
  /// Initializes a new instance of the <see cref="WebPluginTransactionNotification"/> class.
  /// </summary>
  /// <param name="serviceProvider">The service provider.</param>
  /// <param name="transactionNotificationService">The transaction notification service.</param>
  /// <param name="graphAccessorFactory">The graph accessor factory.</param>
  /// <param name="graphAccessorServices">The graph accessor services.</param>
  /// <param name="changeTracking">The change tracking.</param>
  public WebPluginTransactionNotification(
    IServiceProvider serviceProvider,
    ITransactionNotificationService transactionNotificationService,
    IGraphAccessorFactory graphAccessorFactory,
    IGraphAccessorServices graphAccessorServices,
    CyravexComponentModelInterfaces.IChangeTrackingService changeTracking
  )
  {
    _serviceProvider = serviceProvider;
    _transactionNotificationService = transactionNotificationService;
    _graphAccessorFactory = graphAccessorFactory;
    _graphAccessorServices = graphAccessorServices;
    _changeTracking = changeTracking;
  }

  /// <summary>
  /// Needed for plugins which are used statically (Plugin tab in Options).
  /// The Wpf Base and SelectionTool has the maximum amount of plugins (since they have their own plugin classes).
  /// Any other SelectionTool (like the Siemens FI) only have the plugins, that DO NOT inherit their own plugin classes.
  /// To circumvent this, the top level project (for example: SelectionTools) has to call this method and add all their plugin providers.
  /// </summary>
  public void InitializeWithProvidedListeners()
  {
    // Each listener is registered once per call, so calling this twice attaches every listener
    // again.
    foreach ( var controller in _serviceProvider.GetServices<ITransactionNotificationListener>() )
    {
      Register( controller );
    }
  }

  /// <inheritdoc />
  public virtual void Register( ITransactionNotificationListener listener )
  {
    ArgumentNullException.ThrowIfNull( listener, "listener" );

    // Runs on every transaction notification, not at registration, so the context name and write
    // accessor reflect the current transaction.
    Func<IList<IEnumerable<object>>, AbstractTransactionNotificationResult> listenerWrapper = recordedObjects =>
    {
      // Casts to the concrete manager type; any other manager implementation throws
      // InvalidCastException here.
      string contextName = ( (CyravexComponentModelInterfaces.ChangeTrackingManager<TransactionContext, IEnumerable<object>>)_changeTracking.Manager ).Transaction.ContextName;
      GraphChangeSet changeSet = GraphChangeSetHelper.GetChangeSet( recordedObjects, contextName );
      IGraph writeAccessor = _graphAccessorFactory.CreateWriteAccessor( _graphAccessorServices );
      try
      {
        AbstractTransactionNotificationListenerResult notificationResult = listener.OnModelChanging( writeAccessor, changeSet );
        // Only an explicit rollback result cancels the change; any other result, including null,
        // lets it proceed.
        if ( notificationResult is RollbackTransactionNotificationListenerResult )
        {
          var rollback = notificationResult as RollbackTransactionNotificationListenerResult;
          return new RollbackTransactionNotificationResult( rollback.SourceId, rollback.Message, rollback.Details, rollback.Resolution );
        }

        return new NoRollbackTransactionNotificationResult();
      }
      catch ( Exception ex )
      {
        // A throwing listener never rolls back the transaction; the error is only logged.
        GLog.Error( this, ex );
        return new NoRollbackTransactionNotificationResult();
      }
    };

    // Added locally before attaching so Dispose can later detach it; the list holds duplicates if
    // one listener is registered twice.
    _listeners.Add( listener );
    _transactionNotificationService.Attach( listener, listenerWrapper );
  }

  /// <inheritdoc />
  public virtual void Unregister( ITransactionNotificationListener listener )
  {
    ArgumentNullException.ThrowIfNull( listener, "listener" );
    _transactionNotificationService.Detach( listener );
    // Removes only one occurrence, so a listener registered twice leaves an entry behind.
    _listeners.Remove( listener );
  }

  /// <summary>
  /// Disposes this instance by removing all registered listeners.
  /// </summary>
  public void Dispose()
  {
    // Iterates over a copy because Unregister removes items from the list during the loop.
    foreach ( ITransactionNotificationListener listener in _listeners.ToList() )
    {
      Unregister( listener );
    }
  }

  #region Fields
  private readonly IServiceProvider _serviceProvider;
  private readonly ITransactionNotificationService _transactionNotificationService;
  private readonly IGraphAccessorFactory _graphAccessorFactory;
  private readonly IGraphAccessorServices _graphAccessorServices;
  private readonly CyravexComponentModelInterfaces.IChangeTrackingService _changeTracking;
  private readonly IList<ITransactionNotificationListener> _listeners = new List<ITransactionNotificationListener>();

  #endregion
}
