/*
 * Describes a load group's protective switch: the group it belongs to, its selected device
 * properties, connection, currents, breaking capacity and inside-cabinet cable and temperature.
 * JSON serialization goes through the serializable type's converter, and NavigateTo passes the
 * group to a navigation service.
 */
namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Cyravex.Plugin;
    using Cyravex.Plugin.Product.LoadFeeder;
    using Cyravex.Plugin.Product.LoadFeeder2;
    using Cyravex.Shared.Units;
    using System.Text.Json.Serialization;
    using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;

    /// <summary>
    /// IEC specific implementation of a LoadGroup Switch model.
    /// </summary>
    [JsonConverter(typeof(SerializableLoadGroupCb.JsonConverter))]
    public class LoadGroupCbModel : ILoadGroupCb, INavigable
    {
        /// <summary>
        /// Always reports LoadGroupCbType.Iec3RV20 and has no setter, whatever device properties
        /// are selected.
        /// </summary>
        public LoadGroupCbType SwitchTypeLoadGroup
            => LoadGroupCbType.Iec3RV20;

        /// <summary>
        /// Derived from the group's name on each read; null while no group is set.
        /// </summary>
        public string DisplayName => Group?.GetName();
        public LoadGroupCbDeviceProperties SelectedLoadGroupCbDeviceProperties { get; set; }

        public bool CalculateLoadGroupCbRatedCurrentAutomatically { get; set; } = true;

        public IReadOnlyGroup Group { get; set; }

        public ConnectionType ConnectionType { get; set; }

        /// <inheritdoc />
        public ValueWithUnit FeedersTotalCurrent { get; set; } = ValueWithUnit.Create(0, Unit.Ampere);

        /// <inheritdoc />
        public ValueWithUnit LoadGroupCbRatedCurrent { get; set; } = ValueWithUnit.Create(0, Unit.Ampere);

        public IIecCableProperties CableCharactersticsInsideCabinet { get; set; } = new IecCablePropertiesModel();
        /// <summary>
        /// Starts at 0 kA, while the two currents above start at 0 A.
        /// </summary>
        public ValueWithUnit BreakingCapacity { get; set; } = ValueWithUnit.Create(0, Unit.KiloAmpere);

        public LoadGroupInInfeedSumCurrent IsInInfeedSumCurrent { get; set; }
        public ValueWithUnit TemperatureInsideCabinet { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadGroupCbModel" /> class.
        /// </summary>
        [JsonConstructor]
        public LoadGroupCbModel()
        {
        }

        public LoadGroupCbModel(IReadOnlyGroup group)
        {
            Group = group;
        }

        /// <inheritdoc />
        public void NavigateTo(INavigationService navigationService)
        {
            // With a null navigation service nothing happens.
            navigationService?.Navigate(Group);
        }
    }
}
