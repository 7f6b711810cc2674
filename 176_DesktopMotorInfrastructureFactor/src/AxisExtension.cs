/*
 * Classifies an axis into a DeviceType by testing the axis kind and then its motor in a fixed
 * order, so the first matching test decides the result.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories;

public static class AxisExtension
{
    public static DeviceType DeviceType(this IReadOnlyAxis? instance)
    {
        // A null axis and an axis without a motor both map to None.
        if (instance is null)
        {
            return Infrastructure.Factories.DeviceType.None;
        }

        var motor = instance.GetMotor();
        if (instance.GetMotor() is null)
        {
            return Infrastructure.Factories.DeviceType.None;
        }

        // This test comes before the motor tests, so a drive-system axis whose motor is also a
        // drive train still reports DriveSystem.
        if (instance.IsAxis4DriveSystem())
        {
            return Infrastructure.Factories.DeviceType.DriveSystem;
        }

        if (motor.IsDriveTrain())
        {
            return Infrastructure.Factories.DeviceType.DriveTrain;
        }

        if (motor.IsGearedMotor() && !motor.IsDriveTrain())
        {
            return Infrastructure.Factories.DeviceType.GearedMotor;
        }

        return Infrastructure.Factories.DeviceType.Motor;
    }
}
