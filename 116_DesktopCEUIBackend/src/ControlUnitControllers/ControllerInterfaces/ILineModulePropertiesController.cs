/*
 * Controller contract exposing a line module's performance text id and a change event.
 */
using System;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;

public interface ILineModulePropertiesController : IController
{
    string? PerformanceTextId{ get; }

    event EventHandler DevicePropertiesChanged;
}
