/*
 * Event data that tells handlers whether a configuration change was triggered by a selection. The
 * flag is fixed at construction.
 */
using System;

namespace Desktop.Common.Infrastructure.Commons.NewAdapterGeneration.EventHandler
{
    public class ConfigurationChangedEventArgs : EventArgs
    {
        public bool ConfigurationChangeTriggeredBySelection { get; }

        public ConfigurationChangedEventArgs(bool configurationChangeTriggeredBySelection)
        {
            ConfigurationChangeTriggeredBySelection = configurationChangeTriggeredBySelection;
        }
    }
}
