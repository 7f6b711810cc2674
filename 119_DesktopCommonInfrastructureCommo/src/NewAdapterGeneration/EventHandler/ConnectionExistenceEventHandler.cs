/*
 * Delegate signature for handlers receiving ConnectionExistenceEventArgs.
 */
namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

public delegate void ConnectionExistenceEventHandler(object sender, ConnectionExistenceEventArgs eventArgs);
