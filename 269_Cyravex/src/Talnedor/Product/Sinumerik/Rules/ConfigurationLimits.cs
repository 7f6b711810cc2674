/*
 * Names ten kinds of configuration limit, covering axes and spindles, channels, mode groups, CNC
 * and PLC memory, and motion control credits.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Rules
{
    internal enum ConfigurationLimits
    {
        AllAxesAndSpindles,
        NcAxesAndSpindles,
        ExternalPlcAuxiliaryAxis,
        MachiningChannels,
        ModeGroups,
        HandlingChannels,
        CncRam,
        PlcRam,
        MotionControlCredits,
        MaximumAxes
    }
}
