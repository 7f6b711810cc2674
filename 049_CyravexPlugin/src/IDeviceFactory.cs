using Cyravex.Plugin.DeviceCreation;
using JetBrains.Annotations;
using System.Collections.Generic;
using PropertyInfo = Cyravex.Plugin.DeviceCreation.PropertyInfo;

namespace Cyravex.Plugin
{
    /// <summary>
    /// A Factory Class to create Device. This class is only used for plugins to create Device, internal
    /// Device creation are done using the IGraph.AddDevice. This class does offers more functionality.
    /// </summary>
    [PublicAPI]
    [System.Obsolete("Use IDeviceBuilderFactory instead.", false)]
    public interface IDeviceFactory
    {
        /// <summary>
        /// Creates a new <see cref="IDevice"/> to configure the given article.
        /// </summary>
        /// <param name="deviceType">The type of the device to create.</param>
        /// <param name="name">The name of the new device.</param>
        /// <param name="group">The parent of the new device.</param>
        /// <param name="articles">article numbers to configure.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">Thrown when the given device type can only configured more than one article at a time.</exception>
        /// <exception cref="System.NotImplementedException">Thrown when no No Factory found to create the given device type.</exception>
        IDevice CreateDevice(DeviceType deviceType, string name, IGroup group, IEnumerable<string> articles);

        /// <summary>
        /// Creates a new <see cref="IDevice"/> or <see cref="IGroup"/> to configure the given article with accessories and opt
        /// </summary>
        /// <param name="deviceType">The type of the device to create.</param>
        /// <param name="name">The name of the new device.</param>
        /// <param name="group">The parent of the new device.</param>
        /// <param name="articles">article numbers of the device to configure.</param>
        /// <param name="propertyInfos">Options default to configure.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">Thrown when the given device type can only configured more than one article at a time.</exception>
        /// <exception cref="System.NotImplementedException">Thrown when no No Factory found to create the given device type.</exception>
        IDevice CreateDeviceWithDefaultAccessoriesForArticles(DeviceType deviceType, string name, IGroup group, IEnumerable<string> articles, IEnumerable<PropertyInfo> propertyInfos);

        /// <summary>
        /// Creates a new <see cref="IDevice"/> or <see cref="IGroup"/> to configure the given article with default accessories.
        /// </summary>
        /// <param name="deviceType">The type of the device to create.</param>
        /// <param name="name">The name of the new device.</param>
        /// <param name="group">The parent of the new device.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">Thrown when the given device type can only configured more than one article at a time.</exception>
        /// <exception cref="System.NotImplementedException">Thrown when no No Factory found to create the given device type.</exception>
        IDevice CreateDevice(DeviceType deviceType, string name, IGroup group);

        /// <summary>
        /// Creates a new <see cref="IDevice"/> to configure the given article.
        /// </summary>
        /// <param name="deviceType">The type of the device to create.</param>
        /// <param name="name">The name of the new device.</param>
        /// <param name="group">The parent of the new device.</param>
        /// <param name="articles">article numbers of the device to configure.</param>
        /// <param name="propertyInfos">Options default to configure.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">Thrown when the given device type can only configured more than one article at a time.</exception>
        /// <exception cref="System.NotImplementedException">Thrown when no Factory found to create the given device type.</exception>
        public IDevice CreateDevice(DeviceType deviceType, string name, IGroup group, IEnumerable<string> articles, IEnumerable<PropertyInfo> propertyInfos) => default;

        /// <summary>
        /// Marks each listed property as locked or unlocked for the device being built. This is the
        /// same as calling LockProperty once for each entry.
        /// </summary>
        void LockProperties(IEnumerable<PropertyInfo> propertyInfos, bool locked);
        void LockProperty(PropertyInfo propertyInfo, bool locked);
        /// <summary>
        /// Applies the given property values to the device being built. This is the bulk form of
        /// SetProperty.
        /// </summary>
        void SetProperties(IEnumerable<Cyravex.Plugin.DeviceCreation.PropertyInfo> propertyInfos);
        void SetProperty(Cyravex.Plugin.DeviceCreation.PropertyInfo propertyInfo);
    }
}
