/*
 * Generates IEC feeder argument sets and checks each IecUserLoad3VAFilter result, as an
 * Iec3VAFilterResult, against the request. CheckAllInputCombinations sets the filter, the flags
 * and a result template, then calls the base overload with a name chosen from
 * ProtectionDeviceType. CreateInputArgs loops over temperature, voltage, rated current, breaking
 * capacity and pole count, and each set template value narrows its dimension.
 * HasExpectedDeviceProperties reports whether the case is supported and whether voltage, current
 * range, breaking capacity and pole count fit.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using Siemens.Dalrilin.CableDimensioning.Calculation;
    using Siemens.Dalrilin.CPD.Common;
    using PmdDataLib.Common;
    using System;
    using System.Collections.Generic;

    public class UlSoftstarter3VAFilterTest : BaseFilterTest
    {
        /// <summary>
        /// Static and shared across instances, and read only to list the breaking capacities for a
        /// voltage.
        /// </summary>
        private static readonly DeviceData3VA m_DeviceData = new DeviceData3VA();

        /// <summary>
        /// Copied into each generated argument set and used to pick the test-case name.
        /// </summary>
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }

        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            // The filter under test is IecUserLoad3VAFilter, and the template is an
            // Iec3VAFilterResult.
            DeviceFilter = new IecUserLoad3VAFilter();
            DeviceFilter.DoUnitTest = doUnitTest;
            DoUnitTest = doUnitTest;
            ResultTemplate = new Iec3VAFilterResult("", 0, Poles.Three, 40);

            // Zeroes the template voltage. CreateInputArgs treats a voltage of zero or less as
            // unset and falls back to 400 V.
            if (inputArgsTemplate is FeederDeviceFilterInputArgs feederArgs)
            { feederArgs.Voltage = new IecNetVoltage(0); }

            // CircuitBreaker_3RV23 maps to "IecUserLoad3VA_MSP". Every other type maps to
            // "IecUserLoad3VA_CB".
            string tcName = ProtectionDeviceType == ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23 ? "IecUserLoad3VA_MSP" : "IecUserLoad3VA_CB";
            CheckAllInputCombinations(services, inputArgsTemplate, tcName);
        }

        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            // No boundary cases are counted here.
            boundaryFail = 0;
            boundaryOk = 0;
            var allInputArgs = new List<BaseInputArgs>();

            if (inputArgsTemplate == null)
            {
                inputArgsTemplate = new FeederDeviceFilterInputArgs();
            }

            if (inputArgsTemplate is FeederDeviceFilterInputArgs feederInputArgs)
            {
                // Only 40 °C and 60 °C are tested unless the template sets a positive temperature.
                IList<int> temperatures = new int[] { 40, 60 };
                if (feederInputArgs.TemperatureInsidePanel > 0)
                {
                    temperatures = new int[] { feederInputArgs.TemperatureInsidePanel };
                }

                foreach (int temperature in temperatures)
                {
                    // 400 V is the only default voltage.
                    IList<int> voltages = new int[] { 400 };
                    if (feederInputArgs.Voltage > 0)
                    {
                        voltages = new int[] { (int)feederInputArgs.Voltage };
                    }

                    foreach (int voltage in voltages)
                    {
                        // Adds 1100 A to the 3VA1 currents. Because this exceeds 1000 A, those
                        // cases are expected to be unsupported.
                        var testCurrents = new List<double>(DeviceData3VA.AvailableRatedCurrentsAll3VA1);
                        testCurrents.Add(1100.0);
                        IList<double> testRatedCurrents = testCurrents;
                        if (feederInputArgs.RatedCurrent > 0)
                        {
                            testRatedCurrents = new double[] { feederInputArgs.RatedCurrent };
                        }

                        foreach (double ratedCurrent in testRatedCurrents)
                        {
                            // The breaking-capacity list comes from the 3VA2 IEC data for the
                            // current voltage. A positive template value replaces it, truncated to
                            // int.
                            var testIkmax3Polige = m_DeviceData.GetAvailableIecBreakingCapacity3VA2(voltage);

                            IList<int> testIkmax3Poles = testIkmax3Polige;
                            if (feederInputArgs.Ikmax3Pole > 0)
                            {
                                testIkmax3Poles = new int[] { (int)feederInputArgs.Ikmax3Pole };
                            }

                            foreach (int ikmax3Pole in testIkmax3Poles)
                            {
                                var testPoles = new List<Poles>()
                                {
                                    Poles.Three,
                                    Poles.Four
                                };

                                IList<Poles> poles = testPoles;
                                // Poles.Six counts as unset and tests three and four poles. Any
                                // other template pole value tests only that value.
                                if (feederInputArgs.Poles != Poles.Six)
                                {
                                    poles = new Poles[] { feederInputArgs.Poles };
                                }

                                foreach (Poles poleArg in poles)
                                {
                                    // No connection type is set, unlike the pole count, which is
                                    // checked below.
                                    var inputArgs = new FeederDeviceFilterInputArgs
                                    {
                                        ProtectionDeviceType = ProtectionDeviceType,
                                        Voltage = new IecNetVoltage(voltage),
                                        RatedCurrent = ratedCurrent,
                                        Ikmax3Pole = ikmax3Pole,
                                        Ikmax1Pole = 0
                                    };
                                    double ikmax1PoleConservative = 0;
                                    double dummy = 0;
                                    // The value written into the first ref argument becomes
                                    // Ikmax1Pole. The other outputs are discarded.
                                    IkIec.CalculateIksAtInfeed((int)inputArgs.Voltage,
                                                               inputArgs.Ikmax3Pole,
                                                               ref ikmax1PoleConservative,
                                                               ref dummy,
                                                               out var _,
                                                               out var _);
                                    inputArgs.Ikmax1Pole = ikmax1PoleConservative;

                                    inputArgs.TemperatureInsidePanel = temperature;
                                    inputArgs.Poles = poleArg;
                                    inputArgs.Standard = NetStandard.IEC;
                                    allInputArgs.Add(inputArgs);
                                }
                            }
                        }
                    }
                }
            }

            return allInputArgs;
        }

        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {
            bool hasDesignationSupport = true;

            // Arguments of any other type throw ArgumentNullException.
            var args = inputArgs as FeederDeviceFilterInputArgs;
            if (args == null)
            {
                throw new ArgumentNullException(nameof(inputArgs));
            }

            // Marks cases beyond 690 V, 1000 A or 70 °C as unsupported, but still checks the
            // values.
            if (args.Voltage > 690 || args.RatedCurrent > 1000 || args.TemperatureInsidePanel > 70)
            {
                // not supported in cpd
                hasDesignationSupport = false;
            }

            bool valuesAreCorrect = true;
            // A result of any other type counts as missing and as wrong values.
            bool hasCpdResult = result is Iec3VAFilterResult;
            if (!hasCpdResult)
            {
                valuesAreCorrect = false;
            }
            else
            {
                var filterResult = (Iec3VAFilterResult)result;

                if (filterResult.Voltage < args.Voltage)
                {
                    valuesAreCorrect = false;
                }

                // In fuse mode the overload current range is not set in the table list
                if (args.ProtectionDeviceType == ShortCircuitProtectionDeviceType.Fuse_gG)
                {
                    // In fuse mode the device's rated current must be at least the requested
                    // current.
                    if (filterResult.RatedCurrent < args.RatedCurrent)
                    {
                        valuesAreCorrect = false;
                    }
                }
                else if (filterResult.OverloadCurrentMin < filterResult.OverloadCurrentMax)
                {
                    // Checked only when the minimum is below the maximum. The requested current
                    // must lie inside the range, with both ends inclusive.
                    if (!(filterResult.OverloadCurrentMin <= args.RatedCurrent && args.RatedCurrent <= filterResult.OverloadCurrentMax))
                    {
                        valuesAreCorrect = false;
                    }
                }


                // The ultimate breaking capacity must reach the requested three-pole current.
                if (filterResult.BreakingCapacityIcu < args.Ikmax3Pole)
                {
                    valuesAreCorrect = false;
                }

                // The device's pole count must equal the number derived from the requested poles.
                if (filterResult.NumberOfPoles != BaseDeviceData.GetNumberOfPoles(args.Poles))
                {
                    valuesAreCorrect = false;
                }
            }

            return MapToFilterTestResult(hasDesignationSupport, valuesAreCorrect, hasCpdResult);
        }
    }
}
