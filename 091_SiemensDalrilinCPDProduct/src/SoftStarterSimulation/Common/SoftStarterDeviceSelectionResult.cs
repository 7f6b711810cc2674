/*
 * Holds one outcome of soft starter device selection: the chosen soft starter and its accessories,
 * the short-circuit protector, semiconductor fuse and contactors, the connection type, the
 * capacity and current values, and whether a line contactor is needed.
 */
using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Interfaces;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;

public class SoftStarterDeviceSelectionResult
{
    public bool IsSoftStarterInsideDelta { get; set; }

    public ISoftStarterFeederComponent SoftStarter { get; set; }

    public IEnumerable<string> SoftStarterAccessories { get; set; }

    public IEnumerable<ISoftStarterFeederComponent> ShortCircuitProtectors { get; set; }

    public ISoftStarterFeederComponent SemiconductorFuse { get; set; }
    public IEnumerable<ISoftStarterFeederComponent> Contactors { get; set; }

    public bool IsLineContactorRequired { get; set; }

    public ConnectionType UsedConnectionType { get; set; }

    public double ShortCircuitCapacityInKa { get; set; }

    public double MaxCurrent { get; set; }

    /// <summary>
    /// SoftStarterDeviceSelector sets only this property on its failure results, so every other
    /// property there keeps its default value.
    /// </summary>
    public ReasonNoResult NoResultFailureReason { get; set; }
}
