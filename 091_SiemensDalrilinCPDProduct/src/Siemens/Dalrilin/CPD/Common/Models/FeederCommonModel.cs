/*
 * Holds a feeder's common properties, copied once in the constructor from an ICpdFeeder, and can
 * navigate back to that feeder. Values taken from the associated load fall back to 0 or None when
 * the load, its current or its net is null. Only SwitchingTechnology and OverloadProtection can be
 * changed after construction.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class FeederCommonModel : IFeederCommon, INavigable
    {
        /// <summary>
        /// The source feeder, kept so NavigateTo can pass it to the navigation service.
        /// </summary>
        private readonly INavigable m_FeederNavigable;

        public FeederSwitchingTechnology SwitchingTechnology { get; set; }

        public ElectricalStandard Standard { get; }

        public string DisplayName { get; }

        public StartType StartType { get; }

        public ProtectionType ProtectionType { get; }

        public ICpdFeederDeviceProperties ShortCircuitProtectionDevice { get; }

        public ICpdFeederDeviceProperties ShortCircuitLimiterDevice { get; }

        public IEnumerable<ICpdFeederDeviceProperties> SwitchingDevices { get; }

        public CpdOverloadProtection OverloadProtection { get; set; }

        public ICpdFeederDeviceProperties OverloadProtectionDevice { get; }

        public double LoadCurrent { get; }

        public CpdElectricalLoadType LoadType { get; }

        public double Voltage { get; }

        public IReadOnlyGroup LoadFeederGroup { get; }

        public FeederCommonModel([Required] ICpdFeeder feeder)
        {
            // Rejects a null feeder before any of its properties are read.
            ArgumentValidator.AssertNotNull(() => feeder);
            SwitchingTechnology = feeder.SwitchingTechnology;
            Standard = feeder.Standard;
            DisplayName = feeder.DisplayName;
            StartType = feeder.StartType;
            ProtectionType = feeder.ProtectionType;
            ShortCircuitProtectionDevice = feeder.ShortCircuitProtectionDevice;
            ShortCircuitLimiterDevice = feeder.ShortCircuitLimiterDevice;
            SwitchingDevices = feeder.SwitchingDevices;
            OverloadProtection = feeder.OverloadProtection;
            OverloadProtectionDevice = feeder.OverloadProtectionDevice;
            // Load current in amperes, or 0 when the load or its current is missing.
            LoadCurrent = feeder.AssociatedLoad?.Current?.GetDouble(Unit.Ampere) ?? 0;
            LoadType = feeder.AssociatedLoad?.LoadType ?? CpdElectricalLoadType.None;
            // Minimum of the net's nominal voltage range in volts, or 0 when the load or its net
            // is missing.
            Voltage = feeder.AssociatedLoad?.ElectricalNet?.NominalVoltage.Minimum.GetDouble(Unit.Volt) ?? 0;
            LoadFeederGroup = feeder.LoadFeederGroup;
            m_FeederNavigable = feeder;
        }

        /// <summary>
        /// Does nothing when the navigation service is null.
        /// </summary>
        public void NavigateTo(INavigationService navigationService)
        {
            if (m_FeederNavigable != null && navigationService != null)
            {
                navigationService.Navigate(m_FeederNavigable);
            }
        }
    }
}
