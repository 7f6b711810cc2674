/*
 * Delegate signature for handlers receiving ProductExistenceEventArgs.
 */
namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

public delegate void ProductExistenceEventHandler(object sender, ProductExistenceEventArgs e);
