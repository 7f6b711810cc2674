/*
 * Exhaustive test harness for the UL 3VA main switch filter. CreateInputArgs builds the cross
 * product of panel temperatures, voltages, rated currents, breaking capacities, pole counts and
 * trip units, and fixes any dimension the template already sets. HasExpectedDeviceProperties
 * checks each selected result against the request and the variant's MLFB pattern. Do3VA5 chooses
 * between the thermal 3VA5 lists and the electronic 3VA6 lists; the two concrete subclasses set it
 * through CheckAllInputCombinations before the base harness runs.
 */
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public abstract class UlMainSwitch3VAFilterTest : MainSwitchFilterTest
    {
        /// <summary>
        /// Static single-entry list: a UL508, 240 V, one-pole request at 16 A and 20 kA with an
        /// ETU310M trip unit.
        /// </summary>
        public static IReadOnlyList<MainSwitch3VAFilterInputArgs> FailArgs { get; } = new List<MainSwitch3VAFilterInputArgs>()
        {
            new MainSwitch3VAFilterInputArgs()
            {
                Standard = NetStandard.UL508,
                Voltage = new UlNetVoltage(UlMainCircuitVoltage.AC240),
                Poles = Poles.One,
                Ikmax3Pole = 20000d,
                Ikmax1Pole = 10000d,
                RatedCurrent = 16d,
                TemperatureInsidePanel = 40,
                InstallationAltitude = 1000,
                TripUnit = TripUnit3VA.ETU310M
            }
        };

        /// <summary>
        /// Static single-entry list with the same values as FailArgs.
        /// </summary>
        public static IReadOnlyList<MainSwitch3VAFilterInputArgs> OkArgs { get; } = new List<MainSwitch3VAFilterInputArgs>()
        {
            new MainSwitch3VAFilterInputArgs()
            {
                Standard = NetStandard.UL508,
                Voltage = new UlNetVoltage(UlMainCircuitVoltage.AC240),
                Poles = Poles.One,
                Ikmax3Pole = 20000d,
                Ikmax1Pole = 10000d,
                RatedCurrent = 16d,
                TemperatureInsidePanel = 40,
                InstallationAltitude = 1000,
                TripUnit = TripUnit3VA.ETU310M
            }
        };

        private static readonly DeviceData3VA m_DeviceData = new DeviceData3VA();

        /// <summary>
        /// Read by CreateInputArgs and HasExpectedDeviceProperties, so it has to be set before
        /// either one runs.
        /// </summary>
        public bool Do3VA5 { get; set; }

        protected void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool do3VA5, bool doUnitTest)
        {
            Do3VA5 = do3VA5;
            DeviceFilter = new UlMainSwitch3VAFilter();
            DeviceFilter.DoUnitTest = doUnitTest;
            DoUnitTest = doUnitTest;
            // Result template with an empty MLFB, no voltage, 40 and false.
            ResultTemplate = new Ul3VAFilterResult("", UlMainCircuitVoltage.None, 40, false);
            if (inputArgsTemplate is MainSwitchFilterInputArgs args)
            {
                // The template voltage is cleared to None before enumeration.
                args.Voltage = new UlNetVoltage(UlMainCircuitVoltage.None); // wild guess for ampel
            }

            // The remark names the variant under test and is handed to the base harness.
            string remark = do3VA5 ? "MainSwitch3VA5" : "MainSwitch3VA6";
            CheckAllInputCombinations(services, inputArgsTemplate, remark);
        }

        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            // No boundary cases are counted; both counters stay zero.
            boundaryFail = 0;
            boundaryOk = 0;
            List<BaseInputArgs> inputArgs = new List<BaseInputArgs>();
            // A null template becomes a default MainSwitch3VAFilterInputArgs, so every dimension
            // is enumerated in full.
            if (inputArgsTemplate == null)
            {
                inputArgsTemplate = new MainSwitch3VAFilterInputArgs();
            }
            if (inputArgsTemplate is MainSwitch3VAFilterInputArgs templateArgs)
            {
                IList<int> temperatures = new List<int>() { 40, 60 };
                // A positive template temperature fixes this dimension; otherwise 40 and 60 are
                // used.
                IList<int> temperaturesArray = (templateArgs.TemperatureInsidePanel > 0) ?
                        new int[] { templateArgs.TemperatureInsidePanel } : temperatures;
                foreach (var temp in temperaturesArray)
                {
                    // The list holds two None entries, so None requests appear twice in the cross
                    // product.
                    IList<UlNetVoltage> voltages = new List<UlNetVoltage>()
                    {
                        new UlNetVoltage(UlMainCircuitVoltage.None), // ampel is generic
                        new UlNetVoltage(UlMainCircuitVoltage.None), // 120V-277V range
                        new UlNetVoltage(UlMainCircuitVoltage.AC600Y_347), // 600V group - ill-defined product range for non-Y transformer systems
                        new UlNetVoltage(UlMainCircuitVoltage.AC480Y_277)  // 277V-480V range
                    };
                    // A positive effective voltage in the template fixes the voltage to that
                    // single value.
                    IList<UlNetVoltage> voltageArray = (templateArgs.Voltage.EffectiveVoltage > 0) ?
                            new UlNetVoltage[] { new UlNetVoltage(templateArgs.Voltage.EffectiveVoltage) } : voltages;
                    foreach (var voltage in voltageArray)
                    {
                        IList<double> currents = new List<double>(Do3VA5 ? DeviceData3VA.AvailableRatedCurrentsMainSwitch3VA5 : DeviceData3VA.AvailableRatedCurrentsMainSwitch3VA6);
                        // 5 A below and 1100 A above the available currents test the edges; 1100 A
                        // exceeds the 1000 A limit that HasExpectedDeviceProperties treats as
                        // invalid arguments.
                        currents.Insert(0, 5);
                        currents.Add(1100);
                        IList<double> currentsArray = (templateArgs.RatedCurrent > 0) ?
                            new double[] { templateArgs.RatedCurrent } : currents;
                        foreach (var current in currentsArray)
                        {
                            // The available breaking capacities depend on the variant and on the
                            // current voltage cast to int, so they are fetched again inside the
                            // voltage loop.
                            IList<int> ratedBreakingCapacities = Do3VA5 ? m_DeviceData.GetAvailableUlBreakingCapacity3VA5((int) voltage) : m_DeviceData.GetAvailableUlBreakingCapacity3VA6((int) voltage);
                            IList<int> ratedBreakingCapacitiesArray = (templateArgs.Ikmax3Pole > 0) ?
                                new int[] { (int)templateArgs.Ikmax3Pole } : ratedBreakingCapacities;
                            foreach (var sccr in ratedBreakingCapacitiesArray)
                            {
                                IList<Poles> poles = new List<Poles>()
                                {
                                    Poles.One,
                                    Poles.Three
                                };
                                IList<Poles> polesArray = (templateArgs.Poles != Poles.None) ?
                                        new Poles[] { templateArgs.Poles } : poles;
                                foreach (var pole in polesArray)
                                {
                                    // The 3VA5 variant uses the thermal trip units from the IEC
                                    // GUI list; the 3VA6 variant uses the electronic trip units
                                    // from the UL GUI list.
                                    IList<TripUnit3VA> tripType  = Do3VA5 ? new List<TripUnit3VA>(AvailableInGui.ThermalTripUnitInGuiIec) : new List<TripUnit3VA>(AvailableInGui.ElectronicTripUnitInGuiUl);
                                    IList<TripUnit3VA> tripTypeArray = (templateArgs.TripUnit != TripUnit3VA.None) ?
                                            new List<TripUnit3VA>(){ templateArgs.TripUnit } : tripType;
                                    foreach (var trip in tripTypeArray)
                                    {
                                        // Combination count when nothing is fixed: 2 temperatures
                                        // × 4 voltages × (available currents + 2) × breaking
                                        // capacities × 2 pole counts × trip units.
                                        MainSwitch3VAFilterInputArgs inputArg = new MainSwitch3VAFilterInputArgs();
                                        // The int value 240 maps to a None voltage, 480 to
                                        // 480Y/277 and 600 to 600Y/347; for any other value this
                                        // code leaves Voltage unset.
                                        switch ((int) voltage)
                                        {
                                            case 240: inputArg.Voltage = new UlNetVoltage(UlMainCircuitVoltage.None);
                                                break;
                                            case 480: inputArg.Voltage = new UlNetVoltage(UlMainCircuitVoltage.AC480Y_277);
                                                break;
                                            case 600: inputArg.Voltage = new UlNetVoltage(UlMainCircuitVoltage.AC600Y_347);
                                                break;
                                        }
                                        inputArg.RatedCurrent = current;
                                        inputArg.Ikmax3Pole = sccr;
                                        inputArg.TemperatureInsidePanel = temp;
                                        inputArg.Poles = pole;
                                        inputArg.TripUnit = trip;
                                        // Every generated request uses the UL508 standard.
                                        inputArg.Standard = NetStandard.UL508;
                                        inputArgs.Add(inputArg);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return inputArgs;
        }

        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {
            // A wrong argument type throws ArgumentNullException, even when the argument is not
            // null.
            if (!(inputArgs is MainSwitch3VAFilterInputArgs args))
            {
                throw new System.ArgumentNullException(nameof(inputArgs));
            }
            // okArgs marks requests outside the technical limits: over 690 V, over 1000 A, more
            // than 70 °C, or a pole setting other than one or three.
            bool okArgs = true;
            // upper limits are technical boundaries, not in the guidelines
            if ((int)args.Voltage > 690 || args.RatedCurrent > 1000 || 
                (args.Poles != Poles.One && args.Poles != Poles.Three) || args.TemperatureInsidePanel > 70)
            {
                okArgs = false;
            }

            bool okResult = true;
            // Without a Ul3VAFilterResult the result is marked failed, and hasResult tells the
            // mapper that nothing was selected.
            bool hasResult = result is Ul3VAFilterResult;
            if (!hasResult)
            {
                okResult = false;
            }
            else
            {
                Ul3VAFilterResult resultItem = (Ul3VAFilterResult)result;
                if (resultItem.RatedCurrent < args.RatedCurrent)
                {
                    okResult = false;
                }

                // The device's Icu must reach the requested three-pole short-circuit current.
                if (resultItem.BreakingCapacityIcu < args.Ikmax3Pole)
                {
                    okResult = false;
                }

                // The test patterns are stricter than the filter's search patterns: both fix the
                // total length at 16 characters, 3VA5 with eight free characters before 0AA0 and
                // 3VA6 with nine before AA0.
                var regexMlfb = Do3VA5 ? new Regex(@"^3VA5........0AA0$") : new Regex(@"^3VA6.........AA0$");
                if (!regexMlfb.IsMatch(resultItem.Mlfb))
                {
                    okResult = false;
                }

                IList<TripUnit3VA> tripType = Do3VA5 ? new List<TripUnit3VA>(AvailableInGui.ThermalTripUnitInGuiIec) : new List<TripUnit3VA>(AvailableInGui.ElectronicTripUnitInGuiUl);
                // The trip unit must equal the requested one and must also be in the variant's GUI
                // list.
                if (resultItem.TripUnit != args.TripUnit || !tripType.Contains(resultItem.TripUnit))
                {
                    okResult = false;
                }
                // The number of poles must equal the count derived from the requested Poles value.
                if (resultItem.NumberOfPoles != BaseDeviceData.GetNumberOfPoles(args.Poles) || resultItem.NumberOfPoles < 3 && resultItem.NumberOfPoles > 4)
                {
                    okResult = false;
                }

                TripUnitFunction3VA function = resultItem.TripUnitFunction;
                // Only the LI, I, LSI and LSIG trip unit functions are accepted.
                if (function != TripUnitFunction3VA.LI && 
                    function != TripUnitFunction3VA.I && 
                    function != TripUnitFunction3VA.LSI && 
                    function != TripUnitFunction3VA.LSIG)
                {
                    okResult = false;
                }
            }
            // The three flags are combined into the test outcome by MapToFilterTestResult.
            return MapToFilterTestResult(okArgs, okResult, hasResult);
        }
    }

    /// <summary>
    /// Runs the harness for the thermal 3VA5 variant.
    /// </summary>
    public class UlMainSwitch3VA5FilterTest : UlMainSwitch3VAFilterTest
    {
        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            CheckAllInputCombinations(services, inputArgsTemplate, true, doUnitTest);
        }
    }

    /// <summary>
    /// Runs the harness for the electronic 3VA6 variant.
    /// </summary>
    public class UlMainSwitch3VA6FilterTest : UlMainSwitch3VAFilterTest
    {
        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            CheckAllInputCombinations(services, inputArgsTemplate, false, doUnitTest);
        }
    }
}
