using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    /// <summary>
    /// Analyzes the given <see cref="SolutionGraph"/> or <see cref="Device"/> to distinguish plugin devices on unknown plugin devices
    /// </summary>
    public interface IPluginDeviceAnalyzer
    {
        /// <summary>
        /// Checks if the given SolutionGraph contains unknown plugin devices. If yes, true is returned, otherwise false.
        /// </summary>
        bool ContainsUnknownPluginDevices(ISolutionGraph solutionGraph);

        /// <summary>
        /// Checks if the given SolutionGraph contains plugin devices
        /// </summary>
        bool ContainsAnyPluginDevices(ISolutionGraph solutionGraph);

        /// <summary>
        /// Returns true if the given device is a plugin device, including the type UNKNOWNPLUGINDEVICE.
        /// </summary>
        bool IsPluginDevice(Device device);
    }
}
