/*
 * Delegate signature for handlers receiving SizerDeviceChangedEventArgs.
 */
namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler;

public delegate void SizerDeviceChangedEventHandler(object sender, SizerDeviceChangedEventArgs e);
