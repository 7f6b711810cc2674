using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Models;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Load group protector; it has settings similar to the main switch.
    /// </summary>
    public interface ILoadGroupCb : INavigable
    {
        /// <summary>
        /// Switch type of the load group protector.
        /// </summary>
        LoadGroupCbType SwitchTypeLoadGroup { get; }

        string DisplayName { get; }

        /// <summary>
        /// Device properties of the selected protector.
        /// </summary>
        LoadGroupCbDeviceProperties SelectedLoadGroupCbDeviceProperties { get; set; }

        /// <summary>
        /// Gets a value indicating whether the total current of all load feeders connected to the load group protector
        /// is calculated automatically.
        /// </summary>
        bool CalculateLoadGroupCbRatedCurrentAutomatically { get; }

        /// <summary>
        /// Sum of the currents of the connected load feeders.
        /// </summary>
        ValueWithUnit FeedersTotalCurrent { get; }

        /// <summary>
        /// Rated current of the load group protector.
        /// </summary>
        ValueWithUnit LoadGroupCbRatedCurrent { get; }

        ValueWithUnit BreakingCapacity { get; set; }

        ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Tells whether the load group is counted in the infeed's summed current.
        /// </summary>
        LoadGroupInInfeedSumCurrent IsInInfeedSumCurrent { get; set; }

        /// <summary>
        /// Temperature inside the cabinet.
        /// </summary>
        ValueWithUnit TemperatureInsideCabinet { get; set; }

        /// <summary>
        /// Cable properties inside the cabinet.
        /// </summary>
        IIecCableProperties CableCharactersticsInsideCabinet { get; set; }

        /// <summary>
        /// The group of the load group protector in the graph.
        /// </summary>
        IReadOnlyGroup Group { get; }
    }
}
