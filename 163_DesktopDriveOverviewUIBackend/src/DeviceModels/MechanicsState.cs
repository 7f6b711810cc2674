/*
 * Mechanics categories that StateBuilder.GetMechanicsState picks from an IMechanicsModel's parts.
 */
namespace Desktop.DriveOverview.UI.Backend.DeviceModels
{
    public enum MechanicsState
    {
        NoMechanics,

        LoadCycle,

        SpindleWithLoadPoints,

        MechanicsWithMotionProfile,

        MechanicsOnly,

        MotionProfileOnly
    }
}
