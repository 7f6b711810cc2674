using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Interface for the MotionControl plugin.
/// Enables plugins to provide MotionControl capabilities.
/// The services provided by an implementation of this interface are used by the MotionControl plugin module to read
/// available motion controllers and the supported/configurable axis types.
/// </summary>
[PublicAPI]
public interface IMotionControl
{
    /// <summary>
    /// Returns all motion controllers from the currently loaded project.
    /// </summary>
    /// <returns>A list of <see cref="IReadOnlyDevice" /> representing the alle motion controllers from the project.</returns>
    IEnumerable<IReadOnlyDevice> GetControllers();

    /// <summary>
    /// Returns the available axis types for a given motion controller.
    /// </summary>
    /// <param name="device">The motion controller for which the available axis types should be returned.</param>
    /// <returns>A list of the supported axis types for the displayed motion controller.</returns>
    IEnumerable<MotionControl.AxisType> GetSupportedAxisTypes(IReadOnlyDevice device);
}
