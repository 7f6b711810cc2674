/*
 * Mechanical side of an axis: four optional device models, which GetMechanicsState classifies,
 * plus icon and container ids.
 */
namespace Desktop.DriveOverview.UI.Backend.DeviceModels
{
    public interface IMechanicsModel
    {
        DeviceModel Mechanics { get; }

        DeviceModel MotionProfile { get; }

        DeviceModel LoadCycleModel { get; }

        DeviceModel SpindleModel { get; }

        string DriveOverviewIconId { get; }

        string ContainerId { get; }
    }
}
