/*
 * Exposes a control supply module's name, its nullable total 24 V consumption and its output
 * current, with DataChanged signalling updates.
 */
using System;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule
{
    public interface ICsmConfiguratorController : IController
    {
        string CsmName { get; }
        double? Total24vConsumption { get; }
        double OutputCurrent { get; }
        event EventHandler DataChanged;
    }
}
