/*
 * Event data for a settings change: the settings before and after, plus an IGraph accessor. The
 * constructor sets all three without null checks, and they are read-only afterwards.
 */
using Cyravex.Plugin;
using System;

namespace Siemens.Dalrilin.CPD.Common
{
    public class SettingsChangedEventArgs<TSettings> : EventArgs
    {
        public TSettings OldSettings { get; }
        public TSettings NewSettings { get; }
        public IGraph GraphAccessor { get; }
        public SettingsChangedEventArgs(TSettings oldSettings, TSettings newSettings, IGraph graphAccessor)
        {
            OldSettings = oldSettings;
            NewSettings = newSettings;
            GraphAccessor = graphAccessor;
        }
    }
}
