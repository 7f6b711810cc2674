/*
 * Exposes a control supply module's derated output current, with a DataChanged event for updates.
 */
using System;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule
{
    public interface ICsmLimitsController : IController
    {
        double DeratedOutputCurrent { get; }
        event EventHandler DataChanged;
    }
}
