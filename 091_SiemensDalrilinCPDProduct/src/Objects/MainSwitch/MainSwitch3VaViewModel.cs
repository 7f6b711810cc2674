/*
 * Holds the settings of a 3VA molded-case main switch for the UI and turns them into
 * MainSwitchDeviceProperties. Init copies the order number and the catalogue values of an IEC or
 * UL 3VA filter result into the properties, and reads the voltage from the net at that moment.
 * DisplayValue is rebuilt by MainSwitchHelpers on each read, and CreateMainSwitchDeviceProperties
 * copies the stored values out.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using System;
using Siemens.Dalrilin.CPD.Common.Helpers;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitch3VaViewModel : MainSwitchViewModel
    {
        public double BreakingCapacity3Va { get; set; }

        public int Voltage { get; set; }

        public TripUnit3VA TripUnit3Va { get; set; }

        public string TripUnitFunction { get; set; }

        public ConnectionTypeMainCircuit3VA ConnectionType3Va { get; set; }

        public double FrameSize3Va { get; set; }

        public int TemperatureInsidePanel { get; }

        public override string DisplayValue => MainSwitchHelpers.Get3VaDisplayValue(
            CpdTextProvider,
            OrderNumber,
            RatedCurrent,
            BreakingCapacity3Va,
            FrameSize3Va,
            ConnectionType3Va
        );

        public MainSwitch3VaViewModel(ITextProvider cpdServiceTextProvider, IPluginPopupService popupService, ICpdElectricalNetProperties electricalNet, int temperatureInsidePanel)
            : base(cpdServiceTextProvider, popupService, electricalNet)
        {
            TemperatureInsidePanel = temperatureInsidePanel;
        }

        public void Init(IDeviceFilterResult baseResult)
        {
            // A null result leaves all properties unchanged.
            if (baseResult == null)
            {
                return;
            }
            // Assigned before the type check, so an unknown result type still changes OrderNumber
            // before the exception below is thrown.
            OrderNumber = (Mlfb)baseResult.Mlfb;

            // ReSharper disable once InconsistentNaming
            if (baseResult is Iec3VAFilterResult IecFilterResult)
            {
                NumberOfPoles = IecFilterResult.NumberOfPoles;
                RatedCurrent = IecFilterResult.RatedCurrent;
                // The net's minimum nominal voltage as whole volts, fixed at Init; later changes
                // to the net appear only after another Init.
                Voltage = NetProperties.NominalVoltage.Minimum.GetInt(Unit.Volt);
                BreakingCapacity3Va = IecFilterResult.BreakingCapacityIcu;
                TripUnit3Va = IecFilterResult.TripUnit;
                // The trip unit function is kept only as its string form.
                TripUnitFunction = IecFilterResult.TripUnitFunction.ToString();
                ConnectionType3Va = IecFilterResult.ConnectionType;
                FrameSize3Va = IecFilterResult.FrameSize;
            }
            // ReSharper disable once InconsistentNaming
            else if (baseResult is Ul3VAFilterResult UlFilterResult)
            {
                NumberOfPoles = UlFilterResult.NumberOfPoles;
                RatedCurrent = UlFilterResult.RatedCurrent;
                BreakingCapacity3Va = UlFilterResult.BreakingCapacityIcu;
                Voltage = NetProperties.NominalVoltage.Minimum.GetInt(Unit.Volt);
                TripUnit3Va = UlFilterResult.TripUnit;
                TripUnitFunction = UlFilterResult.TripUnitFunction.ToString();
                ConnectionType3Va = UlFilterResult.ConnectionType;
                FrameSize3Va = UlFilterResult.FrameSize;
            }
            else
            {
                // Any other filter result type, a 3LD result included, throws here.
                throw new InvalidOperationException("unknown FilterResult Type");
            }
        }

        public override MainSwitchDeviceProperties CreateMainSwitchDeviceProperties()
        {
            // The breaking capacity Icu fills the short-circuit or breaking capacity field; trip
            // unit, trip unit function and number of poles stay on the view model only.
            return new MainSwitchDeviceProperties
            {
                OrderNumber = (string)OrderNumber,
                RatedCurrent = RatedCurrent,
                TemperatureInsidePanel = TemperatureInsidePanel,
                Voltage = Voltage,
                ShortCircuitOrBreakingCapacity = BreakingCapacity3Va,
                ConnectionType3Va = ConnectionType3Va,
                FrameSize3Va = FrameSize3Va
            };
        }
    }
}
