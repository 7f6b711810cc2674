/*
 * Kinds of axis technology with explicit values; NotSpecified is 0, so it is a default field's
 * value.
 */
namespace Desktop.DriveOverview.UI.Backend.DeviceModels
{
    public enum AxisTechnology
    {
        NotSpecified = 0,

        Unknown = 1,

        SpeedAxis = 2,

        PositioningAxis = 3,

        SynchronousAxis = 4,

        FeedAxis = 5,

        ExternalPlcAuxiliaryAxis = 6,

        MainAxis = 7,

        NcPositionAxis = 8,

        NcAuxiliarySpindle = 9,

        DriveControlledAxis = 10,
    }
}
