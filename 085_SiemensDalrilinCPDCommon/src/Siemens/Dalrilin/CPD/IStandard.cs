using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD
{
    /// <summary>
    ///   Interface represents the methodes used to derive if a group can be extended by a gp.
    /// </summary>
    public interface IStandard
    {
        /// <summary>
        ///   Determines whether the device can extended the specified group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>
        ///   <c>true</c> if the device can extend the specified group; otherwise, <c>false</c>.
        /// </returns>
        bool IsInfeedGroup(IReadOnlyGroup group);

        /// <summary>
        ///   Determines whether the device can extended the specified group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>
        ///   <c>true</c> if the device can extend the specified group; otherwise, <c>false</c>.
        /// </returns>
        bool IsLoadFeederGroup(IReadOnlyGroup group);

        /// <summary>
        ///   Determines whether the device can extended the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>
        ///   <c>true</c> if the device can extend the specified group; otherwise, <c>false</c>.
        /// </returns>
        bool IsElectricalLoadDevice(IReadOnlyDevice device);

        /// <summary>
        ///   Determines whether the device can extended the specified device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>
        ///   <c>true</c> if the device can extend the specified group; otherwise, <c>false</c>.
        /// </returns>
        bool IsPowerSupplyLoadDevice(IReadOnlyDevice device);

        /// <summary>
        ///   Determines whether the device can extended the specified group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>
        ///   <c>true</c> if the device can extend the specified group; otherwise, <c>false</c>.
        /// </returns>
        bool IsFeederGroup(IReadOnlyGroup group);

        /// <summary>
        /// Determines whether the device can extended the specified group.
        /// </summary>
        /// <param name="group">The group.</param>
        /// <returns>
        /// True, if the specified group is a load group; otherwise, false.
        /// </returns>
        bool IsLoadGroupGroup(IReadOnlyGroup group);
    }
}
