using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// IEC load data; members marked DeviceSelectionRelevant feed into device selection, so
    /// changing them can change the selected devices.
    /// </summary>
    public interface IElectricalLoadIec : ICpdElectricalLoad, INavigable
    {
        /// <summary>
        /// Gets the rated current of the load.
        /// </summary>
        [DeviceSelectionRelevant]
        ValueWithUnit Current { get; }

        /// <summary>
        /// The cable outside the cabinet, between the cabinet and the load.
        /// </summary>
        IIecCableProperties CableOutside { get; }

        /// <summary>
        /// The electrical net on the load side, with the net properties used for IEC loads.
        /// </summary>
        IIecElectricalNetProperties ElectricalNet { get; }

        /// <summary>
        /// Gets the utilization category of the load.
        /// </summary>
        IecUtilizationCategory IECUtilizationCategory { get; }

        /// <summary>
        /// Lower bound for the cross section of the outside cable.
        /// </summary>
        ValueWithUnit MinimumCableCrossSectionOutside { get; }

        /// <summary>
        /// Gets the class of the load's motor efficiency.
        /// </summary>
        [DeviceSelectionRelevant]
        MotorEfficiencyClass MotorEfficiencyClass { get; }

        /// <summary>
        /// Gets the starting current factor of the load.
        /// </summary>
        ValueWithUnit StartingCurrentFactor { get; }

        /// <summary>
        /// Gets the operating mode of the load.
        /// </summary>
        [DeviceSelectionRelevant]
        MotorOperatingMode OperatingMode { get; }

        /// <summary>
        /// Gets the periodic operation configuration of the load,
        /// e.g. periodic duration factors (PDFs) and switch-on factors,
        /// or only ED
        /// </summary>
        [DeviceSelectionRelevant]
        LoadPeriodicOperationConfiguration PeriodicOperationConfiguration { get; set; }
    }
}
