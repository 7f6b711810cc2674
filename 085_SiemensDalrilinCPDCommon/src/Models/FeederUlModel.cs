namespace Siemens.Dalrilin.CPD.Common.Models
{
    using System.Diagnostics;
    using System.Linq;
    using Cyravex.Plugin;
    using Cyravex.Plugin.Product;
    using Cyravex.Plugin.Product.LoadFeeder;
    using Cyravex.Shared.Units;
    using Siemens.Dalrilin.CableDimensioning.Common.Ul;
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
    using Siemens.Dalrilin.CPD.Common.Enums;
    using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
    using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;

    /// <summary>
    /// UL specific implementation of a feeder object.
    /// </summary>
    [DebuggerDisplay("{LoadFeederGroup.GetFullGroupPath()}")]
    public class FeederUlModel : FeederModelBase, IFeederUl
    {
        /// <summary>
        /// Parameterless constructor for callers that set the properties afterwards. It passes
        /// nothing to the base class, so any state the base sets up from a control-devices group is
        /// left at its defaults.
        /// </summary>
        public FeederUlModel()
        {
        }

        /// <summary>
        /// The group is handed to the base class. The SoftStarterDevice and SemiConductorFuseDevice
        /// lookups read it through ControlDevicesGroup on every access.
        /// </summary>
        public FeederUlModel(IReadOnlyExtensibleGroup controlDevicesGroup)
            : base(controlDevicesGroup)
        {
        }

        /// <summary>
        /// Gets or sets the associated load.
        /// </summary>
        /// <value>
        /// The electrical associated load.
        /// </value>
        public IElectricalLoadUl AssociatedLoad { get; set; }

        /// <inheritdoc cref="ICpdFeeder" />
        ICpdElectricalLoad ICpdFeeder.AssociatedLoad => AssociatedLoad;

        /// <summary>
        /// Gets or sets the type of the load feeder procudt.
        /// </summary>
        /// <value>
        /// The type of the load feeder procudt.
        /// </value>
        public StartType StartType { get; set; }

        /// <summary>
        /// Gets or sets whether it is a combination starter or a MSC.
        /// </summary>
        /// <value>
        /// The type of the Ul device.
        /// </value>
        public UlConstructionType ConstructionType { get; set; }

        /// <summary>
        /// Gets or sets the overload protection.
        /// </summary>
        /// <value>
        /// The overload protection.
        /// </value>
        public CpdOverloadProtection OverloadProtection { get; set; }

        /// <summary>
        /// Gets or sets the coordination Type
        /// </summary>
        /// <value>
        /// The Coordination between motor starter and other devicess
        /// </value>
        public CpdCoordinationType CoordinationType { get; set; }

        /// <summary>
        /// Gets or sets the load feeder connection type.
        /// </summary>
        /// <value>
        /// The load feeder connection type.
        /// </value>
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the air temperature inside the cabinet.
        /// </summary>
        /// <value>
        /// The air temperature inside the cabinet.
        /// </value>
        public ValueWithUnit AirTemperatureInsideCabinet { get; set; }

        /// <summary>
        /// Gets or sets the fuse.
        /// </summary>
        /// <value>
        /// The fuse.
        /// </value>
        public ICpdFuse Fuse { get; set; }

        /// <summary>
        /// Gets the soft starter device with the softstarter properties.
        /// </summary>
        /// <value>
        /// The soft starter device.
        /// </value>
        public ICpdFeederDeviceProperties SoftStarterDevice => CreateDeviceProperties(
            ControlDevicesGroup,
            Constants.SoftStarterFeederRole,
            FeederDeviceType.Softstarter)?.FirstOrDefault();

        /// <summary>
        /// Gets the semi conductor fuse device with the fuse properties.
        /// </summary>
        /// <value>
        /// The semi conductor fuse device.
        /// </value>
        public IFeederFuseDeviceProperties SemiConductorFuseDevice => CreateFuseDeviceProperties(
                ControlDevicesGroup,
                TypeOfFuse.SemiconductorFuse.ToString()).
                FirstOrDefault();

        /// <inheritdoc />
        IUlCableProperties IFeederUl.CableInside => CableInside;

        /// <summary>
        /// Gets or sets the short circuit current rating.
        /// </summary>
        /// <value>
        /// The short circuit current rating in ampere.
        /// </value>
        public ValueWithUnit LoadFeederShortCircuitCurrentRating { get; set; }

        /// <inheritdoc />
        IUlMasterTableElement IFeederUl.MastertableElement
        {
            // The interface getter returns the concrete model as it is stored.
            get => MastertableElement;
            // The interface setter never stores the caller's instance. It always wraps the value
            // in a new UlMasterTableElementModel, so later changes to the passed object do not
            // reach this feeder.
            set => MastertableElement = new UlMasterTableElementModel(value);
        }

        /// <summary>
        /// Gets a value indicating whether this load feeder has fail safe support.
        /// </summary>
        /// <value>
        /// <c>true</c> if this load feeder has fail safe support; otherwise, <c>false</c>.
        /// </value>
        public bool HasFailSafeSupport { get; set; }

        /// <inheritdoc />
        public ElectricalStandard Standard => ElectricalStandard.UL;

        /// <inheritdoc />
        public FeederSwitchingTechnology SwitchingTechnology { get; set; } = FeederSwitchingTechnology.ClassicControls;

        /// <summary>
        /// Defaults below apply to every new feeder until a caller overwrites them.
        /// </summary>
        public ProtectionType ProtectionType { get; set; } = ProtectionType.LivingHazardous;

        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; } = ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20;

        /// <summary>
        /// The default control supply voltage is 24 V.
        /// </summary>
        public Voltage ControlSupplyVoltage { get; set; } = 24.As(Unit.Volt).AsVoltage();

        public ISoftStarterConfig SoftStarterConfig { get; set; } = new SoftStarterConfig();

        /// <summary>
        /// Default inside-cabinet cable: copper conductors, 75 °C terminal rating and three loaded
        /// conductors in the duct.
        /// </summary>
        public UlCablePropertiesModel CableInside { get; set; } = new()
        {
            MaximumTerminalTemperature = UlTerminalTemperature.Celsius75,
            ConductorType = UlConductorType.UncoatedCopper,
            NoOfLoadedConductorsInDuct = 3,
        };

        /// <summary>
        /// Every fuse rated current starts at zero, so no fuse class carries a rating until one is
        /// assigned.
        /// </summary>
        public UlMasterTableElementModel MastertableElement { get; set; } = new()
        {
            FuseCCRatedCurrent = 0,
            FuseJRatedCurrent = 0,
            FuseK5RatedCurrent = 0,
            FuseLRatedCurrent = 0,
            FuseRK1RatedCurrent = 0,
            FuseRK5RatedCurrent = 0,
        };

        /// <summary>
        /// Both configs start as fresh instances, so these properties are non-null on any new
        /// feeder.
        /// </summary>
        public ICpdFeederUserDefinedConfig UserDefinedConfig { get; set; } = new CpdFeederUserDefinedConfigModel();

        public ICpdFeederPowerSocketConfig PowerSocketConfig { get; set; } = new CpdFeederPowerSocketConfigModel();
    }
}
