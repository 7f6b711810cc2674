/*
 * Contract for forwarding lineside device change and removal events to listeners.
 */
using Siemens.CPD.LineSideDevices;

namespace Desktop.Plugin.Cpd
{
    interface ICpdNotifier
    {
        void NotifyChange(LinesideEventArgs eventArgs);
        void NotifyRemove(LinesideEventArgs eventArgs);
    }
}
