/*
 * Holds the settings of a 3LD main switch for the UI and turns them into
 * MainSwitchDeviceProperties. Init takes an article number or a device filter result and copies
 * the catalogue values into the properties; only an IEC result also brings let-through values. The
 * display text and the required line-side fuse text are rebuilt by MainSwitchHelpers on each read.
 * CreateMainSwitchDeviceProperties copies the values out together with the net voltage and the
 * panel temperature given to the constructor.
 */
using System;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.Sts;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Common.Helpers;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitch3LdViewModel : MainSwitchViewModel
    {
        #region Properties

        public Color3LD Color { get; set; }

        public int Size { get; set; }

        public double ShortCircuitCurrentWithFuse { get; set; }

        public string FuseSpec { get; set; }

        public int RatedCurrentOfFuse { get; set; }

        /// <summary>
        /// Set only by the constructor and passed unchanged into the device properties.
        /// </summary>
        public int TemperatureInsidePanel { get; }

        public double LetThroughEnergyWithFuse { get; set; }

        public double LetThroughCurrentWithFuse { get; set; }

        public MountingOfHandle3LD MountingOfHandle { get; set; }
        public DesignOfHandle3LD DesignOfHandle { get; set; }

        /// <summary>
        /// Rebuilt from the fuse data on each read; after a UL result the let-through values keep
        /// what they held before, 0 on a new instance.
        /// </summary>
        public string RequiredMaximumLineSideFuse =>
            MainSwitchHelpers.Get3LdRequiredMaximumLineSideFuse(CpdTextProvider, FuseSpec, RatedCurrentOfFuse, LetThroughEnergyWithFuse, LetThroughCurrentWithFuse);

        public override string DisplayValue => MainSwitchHelpers.Get3LdDisplayValue(
            CpdTextProvider,
            OrderNumber,
            RatedCurrent,
            ShortCircuitCurrentWithFuse,
            MountingOfHandle,
            DesignOfHandle
            );

        #endregion

        public MainSwitch3LdViewModel(ITextProvider cpdServiceTextProvider, IPluginPopupService popupService, ICpdElectricalNetProperties electricalNet, int temperatureInsidePanel)
            : base(cpdServiceTextProvider, popupService, electricalNet)
        {
            TemperatureInsidePanel = temperatureInsidePanel;
        }

        /// <summary>
        /// Picks the result type by article prefix, ignoring case: "3LD2..." gives an IEC result
        /// and "3LD5..." a UL result. Null or empty leaves the view model unchanged, and any other
        /// prefix throws.
        /// </summary>
        public void Init(string articleNumber)
        {
            if (string.IsNullOrEmpty(articleNumber))
                return;

            IDeviceFilterResult result;

            if (articleNumber.StartsWith("3LD2", StringComparison.InvariantCultureIgnoreCase))
            {
                result = new Iec3LDFilterResult(articleNumber);
            }
            else if (articleNumber.StartsWith("3LD5", StringComparison.InvariantCultureIgnoreCase))
            {
                result = new Ul3LDFilterResult(articleNumber);
            }
            else
            {
                throw new InvalidOperationException($"Migration of {articleNumber}main switches not supported");
            }

            Init(result);
        }

        /// <summary>
        /// Null and any result that is not a 3LD result are ignored without error, so for example a
        /// 3VA result leaves every property as it was.
        /// </summary>
        public void Init(IDeviceFilterResult baseResult)
        {
            if (baseResult is not Base3LDFilterResult filterResult)
            {
                return;
            }

            OrderNumber = (Mlfb)filterResult.Mlfb;
            RatedCurrent = filterResult.RatedCurrent;
            Color = filterResult.Color;
            MountingOfHandle = filterResult.MountingOfHandle;
            DesignOfHandle = filterResult.DesignOfHandle;
            Size = filterResult.Size;
            ShortCircuitCurrentWithFuse = filterResult.ConditionalShortCircuitCurrentWithFuse;
            NumberOfPoles = filterResult.NumberOfPoles;
            FuseSpec = filterResult.FuseSpec;
            RatedCurrentOfFuse = filterResult.RatedCurrentOfFuse;

            // Only the IEC result carries let-through energy and current; for a UL result these
            // two properties are not touched.
            if (baseResult is Iec3LDFilterResult iecFilterResult)
            {
                LetThroughEnergyWithFuse = iecFilterResult.LetThroughEnergyWithFuse;
                LetThroughCurrentWithFuse = iecFilterResult.LetThroughCurrentWithFuse;
            }
        }

        public override MainSwitchDeviceProperties CreateMainSwitchDeviceProperties()
        {
            // Voltage is read from the net's minimum nominal voltage in volts at the time of this
            // call, and the conditional short-circuit current with fuse fills the short-circuit or
            // breaking capacity field.
            return new MainSwitchDeviceProperties
            {
                OrderNumber = (string)OrderNumber,
                RatedCurrent = RatedCurrent,
                Voltage = NetProperties.NominalVoltage.Minimum.GetDouble(Unit.Volt),
                TemperatureInsidePanel = TemperatureInsidePanel,
                ShortCircuitOrBreakingCapacity = ShortCircuitCurrentWithFuse,
                MountingOfHandle = MountingOfHandle,
                DesignOfHandle = DesignOfHandle,
                FuseSpec = FuseSpec,
                RatedCurrentOfFuse = RatedCurrentOfFuse,
                LetThroughEnergyWithFuse = LetThroughEnergyWithFuse,
                LetThroughCurrentWithFuse = LetThroughCurrentWithFuse,

            };
        }
    }
}
