using Cyravex.Business.SelectionTool.Model;
using System;
using System.Collections.Generic;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Interface for ISolutionPlugin plugins that support a specific DeviceType.
    /// If a plugin implements this interface, the plugin's IDeviceFactory instance can get used via the DevicesFactoryService
    /// </summary>
    public interface IDeviceFactoryPlugin
    {
        /// <summary>
        /// Gets the device types the plugin supports
        /// </summary>
        /// <returns>Supported device types</returns>
        IEnumerable<string> SupportedDeviceTypes { get; }

        /// <summary>
        /// Returns a instance of the IDeviceFactory according to the deviceTypeId
        /// </summary>
        /// <param name="solutionGraph">The current solution graphdate</param>
        /// <param name="deviceType">Type of device that is to be created.</param>
        /// <returns></returns>
        IDeviceFactory GetDeviceFactory(ISolutionGraph solutionGraph, String deviceType);
    }
}
