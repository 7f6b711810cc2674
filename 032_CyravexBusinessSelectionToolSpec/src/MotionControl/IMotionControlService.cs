using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.MotionControl;

/// <summary>
///     Service to analyze parts and order of the motion control specific domain of the SelectionTool.
/// </summary>
/// <remarks>The service is provided in this assembly, because it is not product specific</remarks>
public interface IMotionControlService : IMotionControlDeviceAnalyzer
{
    /// <summary>
    ///     Analyze one group of the device.
    /// </summary>
    /// <param name="device">The SelectDrives Device node.</param>
    /// <returns>Return the number of camdisc1ks configured.</returns>
    ValueWithUnit GetCamDisc1KNumber(Device device);

    /// <summary>
    ///     Analyze one group of the device.
    /// </summary>
    /// <param name="device">The SelectDrives Device node.</param>
    /// <returns>Return the number of camdisc10ks configured.</returns>
    ValueWithUnit GetCamDisc10KNumber(Device device);

    /// <summary>
    ///     Analyze one group of the device.
    /// </summary>
    /// <param name="device">The SelectDrives Device node.</param>
    /// <returns>Return the number of leadaxisproxies configured.</returns>
    ValueWithUnit GetLeadAxisProxyNumber(Device device);

    /// <summary>
    ///     Analyze one group of the device.
    /// </summary>
    /// <param name="device">The SelectDrives Device node.</param>
    /// <returns>Total number of configured technologies using an axis.</returns>
    ValueWithUnit TotalConfiguredTechnologiesWithAxisUse(Device device);

    /// <summary>
    ///     Analyze one group of the device.
    /// </summary>
    /// <param name="device">The SelectDrives Device node.</param>
    /// <returns>Total number of configured Kinematics.</returns>
    ValueWithUnit TotalConfiguredKinematics(Device device);

    /// <summary>
    ///     Analyze one group of the device.
    /// </summary>
    /// <param name="device">The SelectDrives Device node.</param>
    /// <returns>The number of configured MotionInterpreter.</returns>
    int ConfiguredMotionInterpreters(Device device);

    /// <summary>
    ///     Get configured axis from Technologies
    /// </summary>
    /// <param name="inDevice">Device containing the technology groups.</param>
    /// <param name="ofTechnologyType">Type of technologies to get axis from.</param>
    /// <returns>ValueWithUnit</returns>
    ValueWithUnit ConfiguredAxis(Device? inDevice, string ofTechnologyType);

    /// <summary>
    ///     Determine if the target device has any user-defined kinematics value set.
    /// </summary>
    /// <param name="device">The device containing the user defined kinematics groups.</param>
    /// <returns>True if there is one value set which is not equal to ''NoUDK'', otherwise False.</returns>
    bool HasAnyUserDefinedKinematicsValue(Device device);

    /// <summary>
    ///     Processes the device and determines the highest requested kinematic level.
    /// </summary>
    /// <param name="device">The device to analyze.</param>
    /// <returns>True if the highest kinematics file is 4D or lower, otherwise False.</returns>
    /// <remarks>Order from lowest to highest kinematics: 2D,3D,4D and more than 4D</remarks>
    bool HasKinematicsUpTo4D(Device device);

    /// <summary>
    ///     Processes the device and determines the highest requested kinematic level.
    /// </summary>
    /// <param name="device">The device to analyze.</param>
    /// <returns>True if the highest kinematics file has one or more kinematics with higher than 4D.</returns>
    /// <remarks>Order from lowest to highest kinematics: 2D,3D,4D and more than 4D</remarks>
    bool HasKinematicsMoreThan4D(Device device);
}
