using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// The interface for the IDeviceFactoryService. It is used to call the IDeviceFactory interface of a plugin
    /// </summary>
    public interface IDeviceFactoryService
    {
        /// <summary>
        /// Returns the device factory.
        /// </summary>
        /// <param name="deviceTypeId">The device type id.</param>
        /// <param name="solutionGraph">The solution the device factory belongs to.</param>
        /// <returns>The device factory</returns>
        IDeviceFactory GetFactory(string deviceTypeId, ISolutionGraph solutionGraph);

        /// <summary>
        /// Returns the device factory.
        /// </summary>
        /// <param name="solutionGraph">The solution the device factory belongs to.</param>
        /// <param name="device">The device, that will be modified.</param>
        /// <returns>The device factory</returns>
        IDeviceModifier GetDeviceModifier(ISolutionGraph solutionGraph, Device device);
    }
}
