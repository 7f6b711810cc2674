/*
 * Holds the electrical data of one load on an IEC net: identity, currents, power, cabling, load
 * type and the settings for each kind of load. Flags such as IsUserDefinedLoad are read from
 * LoadType. The per-kind models (user-defined, power supply, power socket, Sinamics) are all
 * created up front, whatever the type. The constructor sets up the STS simulation state, and the
 * STS app container is created with IEC units on first access.
 */
using System.Globalization;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Plugin.Product.LoadFeeder2;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using STS_3RW.Model;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    /// <summary>
    /// This model holds electrical load properties.
    /// </summary>
    public class ElectricalLoadIecModel : IElectricalLoadIec
    {
        /// <summary>
        /// Backing field for StsAppContainer; it stays null until the first read or an explicit
        /// set.
        /// </summary>
        private StsAppContainer m_StsAppContainer;

        #region Common Properties

        public string DeviceId { get; set; }

        public IReadOnlyDevice Device { get; set; }

        public string Id { get; set; }

        public string Manufacturer { get; set; }

        public string OrderNumber { get; set; }

        public string ReferenceDesignation { get; set; }

        /// <summary>
        /// Display name on the canvas
        /// </summary>
        public string DisplayName { get; set; }

        public IecUtilizationCategory IECUtilizationCategory { get; set; }

        /// <summary>
        /// Used for communication with the product shell.
        /// </summary>
        IIecCableProperties IElectricalLoadIec.CableOutside => CableOutside;

        /// <summary>
        /// Cable specification data.
        /// </summary>
        public IecCablePropertiesModel CableOutside { get; set; } = new IecCablePropertiesModel();

        /// <summary>
        /// This property starts null, so the constructor passes null to InitDefaultSimulationState.
        /// Setting a net later does not rebuild StsSimulationState.
        /// </summary>
        public IIecElectricalNetProperties ElectricalNet { get; set; }

        /// <summary>
        /// Used for communication with the CableDimensioning module
        /// </summary>
        ICpdElectricalNetProperties ICpdElectricalLoad.ElectricalNet => ElectricalNet;

        /// <summary>
        /// Drives the IsUserDefinedLoad, IsPowerSupplyLoad, IsPowerSocketLoad and
        /// IsMotionControlledLoad flags. For example, PowerSocket makes only IsPowerSocketLoad
        /// true.
        /// </summary>
        public CpdElectricalLoadType LoadType { get; set; }

        public ValueWithUnit AirTemperatureOutsideCabinet { get; set; }

        public ValueWithUnit MinimumCableCrossSectionOutside { get; set; }

        /// <summary>
        /// Current, power and both short-circuit currents start at 0 with their units, so they are
        /// not null on a fresh instance.
        /// </summary>
        public ValueWithUnit Current { get; set; } = ValueWithUnit.Create(0D, Unit.Ampere);

        public ValueWithUnit Power { get; set; } = ValueWithUnit.Create(0D, Unit.Watt);

        public MotorEfficiencyClass MotorEfficiencyClass { get; set; }

        public ValueWithUnit Ikmin { get; set; } = ValueWithUnit.Create(0D, Unit.Ampere);

        public ValueWithUnit Ikmax { get; set; } = ValueWithUnit.Create(0D, Unit.Ampere);

        public bool IsUserDefinedLoad => LoadType == CpdElectricalLoadType.UserDefinedLoad;

        public UserDefinedLoadModel UserDefinedLoad { get; set; } = new UserDefinedLoadModel();

        public bool IsPowerSupplyLoad => LoadType == CpdElectricalLoadType.PowerSupply;

        public PowerSupplyLoadModel PowerSupply { get; set; } = new PowerSupplyLoadModel();

        public bool IsPowerSocketLoad => LoadType == CpdElectricalLoadType.PowerSocket;

        public PowerSocketLoadModel PowerSocket { get; set; } = new PowerSocketLoadModel();

        /// <summary>
        /// Defaults to 8.5 and is stored with the ampere unit.
        /// </summary>
        public ValueWithUnit StartingCurrentFactor { get; set; } = ValueWithUnit.Create(8.5, Unit.Ampere);

        public MotorOperatingMode OperatingMode { get; set; } = MotorOperatingMode.Continuous;

        /// <summary>
        /// Object model that represents the periodic configuration data.
        /// </summary>
        public LoadPeriodicOperationConfiguration PeriodicOperationConfiguration { get; set; } = new LoadPeriodicOperationConfiguration();

        public bool IsMotionControlledLoad => LoadType == CpdElectricalLoadType.MotorSinamicsControlled;

        public ConcurrencyGroup ConcurrencyGroup { get; set; }

        public LoadLocation LoadLocation { get; set; }

        [DeviceSelectionRelevant]
        public Poles Pole { get; set; }

        public Phase Phase { get; set; }

        #endregion

        public SinamicsLoadModel SinamicsLoad { get; set; } = new SinamicsLoadModel();

        public SimulationState StsSimulationState { get; set; }

        public StsAppContainer StsAppContainer
        {
            // The container is created lazily with the current UI culture name and IEC as the
            // metric system. The culture used is the one in effect at the first read, not at
            // construction.
            get => m_StsAppContainer ??= new StsAppContainer(CultureInfo.CurrentUICulture.Name, MetricSystem.IEC.ToString());
            set => m_StsAppContainer = value;
        }

        public ElectricalLoadIecModel()
        {
            // ElectricalNet has no initializer, so it is always null here; the UL model passes
            // false in place of true.
            StsSimulationState = StsCommonHelper.InitDefaultSimulationState(ElectricalNet, true);
        }

        public void NavigateTo(INavigationService navigationService)
        {
            // Navigates by DeviceId; with a null service nothing happens.
            navigationService?.Navigate(DeviceId);
        }
    }
}
