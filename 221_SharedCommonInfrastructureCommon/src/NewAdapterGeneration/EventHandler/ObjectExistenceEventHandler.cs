/*
 * Event handler signature that carries ObjectExistenceEventArgs for object existence changes.
 */
namespace Shared.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

public delegate void ObjectExistenceEventHandler(object sender, ObjectExistenceEventArgs e);
