/*
 * Holds the electrical data of one load on a UL net. It mirrors the IEC load model, with
 * UL-specific values such as FLA and FLC currents, power, efficiency and service factors, and a UL
 * cable cross-section. The generic load interface sees CurrentFla as its Current. Power supply,
 * power socket and motion-controlled loads are not supported: their flags are fixed to false
 * whatever LoadType holds, and every read of the power supply and power socket models returns
 * fresh defaults. The STS app container is created with NEMA units on first access.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using STS_3RW.Model;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public sealed class ElectricalLoadUlModel : IElectricalLoadUl
    {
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

        public ValueWithUnit CurrentFla { get; set; }

        public ValueWithUnit CurrentFlc { get; set; }

        /// <summary>
        /// Callers going through ICpdElectricalLoad get the FLA value, never FLC.
        /// </summary>
        ValueWithUnit ICpdElectricalLoad.Current => CurrentFla;

        public ValueWithUnit Power { get; set; }

        public double PowerFactor { get; set; }

        public double EfficiencyFactor { get; set; }

        public double ServiceFactor { get; set; }

        /// <summary>
        /// Used for communication with the product shell.
        /// </summary>
        public IUlCableProperties CableOutside { get; set; } = new UlCablePropertiesModel();

        /// <summary>
        /// This property starts null, so the constructor passes null to InitDefaultSimulationState.
        /// A later set does not rebuild StsSimulationState.
        /// </summary>
        public IUlElectricalNetProperties ElectricalNet { get; set; }

        /// <summary>
        /// Used for communication with the CableDimensioning module
        /// </summary>
        ICpdElectricalNetProperties ICpdElectricalLoad.ElectricalNet => ElectricalNet;

        public CpdElectricalLoadType LoadType { get; set; }

        public ValueWithUnit Ikmin { get; set; } = ValueWithUnit.Create(0D, Unit.Ampere);

        public ValueWithUnit Ikmax { get; set; } = ValueWithUnit.Create(0D, Unit.Ampere);

        /// <summary>
        /// In the case of US, we need to store the minimum UL cross-section <br/>
        /// which we got with the last call to calculate the device status.
        /// </summary>
        public UlCrossSection MinimumCableCrossSectionOutside { get; set; }

        /// <summary>
        /// Defaults to 0 °C, while the IEC model's air temperature has no default.
        /// </summary>
        public ValueWithUnit AirTemperatureOutsideCabinet { get; set; } = ValueWithUnit.Create(0D, Unit.DegreeCentiGrade);

        public bool IsUserDefinedLoad => LoadType == CpdElectricalLoadType.UserDefinedLoad;

        public UserDefinedLoadModel UserDefinedLoad { get; set; } = new UserDefinedLoadModel();

        /// <summary>
        /// A new model is built on every read, so changes made to the returned object are lost.
        /// </summary>
        public PowerSupplyLoadModel PowerSupply => new PowerSupplyLoadModel();

        public PowerSocketLoadModel PowerSocket => new PowerSocketLoadModel();

        #endregion

        public SinamicsLoadModel SinamicsLoad { get; set; } = new SinamicsLoadModel();

        /// <summary>
        /// Always false, even when LoadType is PowerSupply or PowerSocket.
        /// </summary>
        public bool IsPowerSupplyLoad => false;

        public bool IsPowerSocketLoad => false;

        public ConcurrencyGroup ConcurrencyGroup { get; set; }

        public LoadLocation LoadLocation { get; set; }

        [DeviceSelectionRelevant]
        public Poles Pole { get; set; }

        public Phase Phase { get; set; }

        public bool IsMotionControlledLoad => false;

        public SimulationState StsSimulationState { get; set; }

        private StsAppContainer m_StsAppContainer;
        public StsAppContainer StsAppContainer
        {
            // The container is created lazily with the current UI culture name and NEMA as the
            // metric system.
            get => m_StsAppContainer ??= new StsAppContainer(CultureInfo.CurrentUICulture.Name, MetricSystem.Nema.ToString());
            set => m_StsAppContainer = value;
        }

        public ElectricalLoadUlModel()
        {
            // false is passed here, where the IEC model passes true.
            StsSimulationState = StsCommonHelper.InitDefaultSimulationState(ElectricalNet, false);
        }

        public void NavigateTo(INavigationService navigationService)
        {
            navigationService?.Navigate(DeviceId);
        }
    }
}
