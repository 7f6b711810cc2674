using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Enums;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CurveDataLib;
using System.Linq;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    /// <summary>
    /// IEC feeder settings on top of the devices read from the control devices group; defaults give
    /// Type 2 protection, a 3RV20 protector, Class 10 overload and a 24 V DC control supply.
    /// </summary>
    public class FeederIecModel : FeederModelBase, IFeederIec
    {
        public IElectricalLoadIec AssociatedLoad { get; set; }

        /// <summary>
        /// The explicit interface member exposes the IEC load through the general feeder interface
        /// without a second backing field.
        /// </summary>
        ICpdElectricalLoad ICpdFeeder.AssociatedLoad => AssociatedLoad;

        /// <inheritdoc />
        public ElectricalStandard Standard { get; } = ElectricalStandard.IEC;

        public StartType StartType { get; set; }

        /// <summary>
        /// Feeder switch device selected type. Insight: <see cref="FeederSwitchingDeviceModel.SwitchingTechnology"/> is deprecated and no longer written to CAS.
        /// </summary>
        public FeederSwitchingTechnology SwitchingTechnology { get; set; } = FeederSwitchingTechnology.ClassicControls;

        /// <inheritdoc />
        public ProtectionType ProtectionType { get; set; } = ProtectionType.TypeTwo;

        /// <inheritdoc cref="IFeederIec.ProtectionDeviceType"/>
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; } = ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20;

        public CpdOverloadProtection OverloadProtection { get; set; }

        public CpdOverloadClass OverloadClass { get; set; } = CpdOverloadClass.Class10;

        public CpdCoordinationType CoordinationType { get; set; }

        /// <inheritdoc />
        public ConnectionType ConnectionType { get; set; }

        public Voltage ControlSupplyVoltage { get; set; } = 24.As(Unit.Volt).AsVoltage(VoltageType.Dc);

        public ValueWithUnit AirTemperatureInsideCabinet { get; set; }

        /// <summary>
        /// The interface sees only IIecCableProperties, while the public property keeps the
        /// concrete model so it can be replaced or edited.
        /// </summary>
        IIecCableProperties IFeederIec.CableInside => CableInside;
        public IecCablePropertiesModel CableInside { get; set; } = new IecCablePropertiesModel();

        public ICpdAdditionalFeederInfo AdditionalInfo { get; set; }



        /// <summary>
        /// Feeder short circuit current rating. <see cref="ValueWithUnit"/>
        /// </summary>
        public ValueWithUnit LoadFeederShortCircuitCurrentRating { get; set; }

        /// <summary>
        /// Feeder soft starter device. Insight: <see cref="FeederDeviceType"/> is set to 
        /// <see cref="FeederDeviceType"/> not equal to <see cref="FeederDeviceType.None"/> when using copy paste of feeders.
        /// </summary>
        public ICpdFeederDeviceProperties SoftStarterDevice => CreateDeviceProperties(ControlDevicesGroup, Constants.SoftStarterFeederRole, FeederDeviceType.Softstarter)?.FirstOrDefault();

        /// <summary>
        /// Feeder semi conductor fuse device. Insight: <see cref="FeederDeviceType"/> is set to 
        /// <see cref="FeederDeviceType.SemiconductorFuse"/> when using copy paste of feeders.
        /// </summary>
        public IFeederFuseDeviceProperties SemiConductorFuseDevice => CreateFuseDeviceProperties(ControlDevicesGroup, TypeOfFuse.SemiconductorFuse.ToString()).FirstOrDefault();

        /// <summary>
        /// Feeder with fail safe support flag. CPD Checkbox
        /// </summary>
        public bool HasFailSafeSupport { get; set; }

        /// <inheritdoc />
        public bool AdditionalHardwareCannotBeConfigured { get; set; }


        /// <summary>
        /// Feeder cpd display config. CPD View Value
        /// </summary>
        public ICpdFeederUserDefinedConfig UserDefinedConfig { get; set; } = new CpdFeederUserDefinedConfigModel();

        /// <summary>
        /// Feeder cpd power socket config
        /// </summary>
        public ICpdFeederPowerSocketConfig PowerSocketConfig { get; set; } = new CpdFeederPowerSocketConfigModel();

        /// <summary>
        /// Feeder Softstarter position config
        /// </summary>
        public ISoftStarterConfig SoftStarterConfig { get; set; } = new SoftStarterConfig();

        #region Constructor
        public FeederIecModel() { }
        public FeederIecModel(IReadOnlyExtensibleGroup controlDevicesGroup) : base(controlDevicesGroup) { }
        #endregion

        #region UserDefinedValidation
        /// <summary>
        /// True only when both the user-defined maximum and the load current are present and the
        /// maximum is lower; a null on either side makes the lifted comparison false, so no warning
        /// shows.
        /// </summary>
        public  bool ShowUserDefinedRatedCurrentWarnMsg() =>
            UserDefinedConfig?.MaxRatedCurrentOfShortCircuitProtectionDevice < AssociatedLoad?.Current.AsDouble();
        #endregion
    }
}
