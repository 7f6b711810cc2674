/*
 * Controller contract for control electronics properties, exposing its motion controllers and
 * assigned CPU id, assigning a CPU, and signalling data and start-configuration changes.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.CE.UI.Backend.ControlElectronicsControllers;

public interface ICePropertiesController : IController
{
    public event EventHandler? DataChange;

    public event EventHandler? StartConfigStateChanged;

    IEnumerable<MotionControlInfo> MotionControllers { get; }

    string AssignedCPUId { get; }

    void AssignCpu(string cpuId);
}
