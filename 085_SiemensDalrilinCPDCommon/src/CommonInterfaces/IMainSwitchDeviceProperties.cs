/*
 * Declares settable electrical and ordering data for a main switch: voltage, current and breaking
 * ratings, 3VA connection and frame size, 3LD handle mounting and design, and the data of an
 * associated fuse.
 */
using Siemens.Dalrilin.CPD.Common.Attributes;

namespace Siemens.Dalrilin.CPD.Common.CommonInterfaces;
public interface IMainSwitchDeviceProperties
{
    double Voltage { get; set; }

    string OrderNumber { get; set; }

    double RatedCurrent { get; set; }

    double ShortCircuitOrBreakingCapacity { get; set; }

    ConnectionTypeMainCircuit3VA ConnectionType3Va { get; set; }

    double FrameSize3Va { get; set; }

    MountingOfHandle3LD MountingOfHandle { get; set; }

    DesignOfHandle3LD DesignOfHandle { get; set; }

    string FuseSpec { get; set; }

    /// <summary>
    /// Unlike the double ratings around it, the fuse's rated current is an int, so fractional
    /// values cannot be stored.
    /// </summary>
    int RatedCurrentOfFuse  { get; set; }

    double LetThroughEnergyWithFuse { get; set; }

    double LetThroughCurrentWithFuse { get; set; }
}
