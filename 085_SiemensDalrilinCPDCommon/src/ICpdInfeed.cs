namespace Siemens.Dalrilin.CPD.Common
{

    using Cyravex.Plugin.Product.LoadFeeder;

    using Cyravex.Shared.Units;


    using Siemens.Dalrilin.CPD.Common.Attributes;
    using Siemens.Dalrilin.CPD.Common.Models;

    /// <summary>
    /// Interface to handle CPD infeed.
    /// </summary>
    public interface ICpdInfeed
    {
        /// <summary>
        /// Gets the electrical net properties.
        /// </summary>
        ICpdElectricalNetProperties ElectricalNet { get; }

        /// <summary>
        /// Gets the prospective short-circuit current at the point of installation..
        /// </summary>
        [DeviceSelectionRelevant]
        ValueWithUnit IkMax { get; }

        /// <summary>
        /// Gets the minimum short-circuit current at the point of installation.
        /// </summary>
        ValueWithUnit IkMin { get; }

        /// <summary>
        /// Gets the electrical standard.
        /// </summary>
        [DeviceSelectionRelevant]
        ElectricalStandard Standard { get; }

        /// <summary>
        /// Gets the maximum installation altitude.
        /// </summary>
        [DeviceSelectionRelevant]
        ValueWithUnit MaximumInstallationAltitude { get; }
    }
}
