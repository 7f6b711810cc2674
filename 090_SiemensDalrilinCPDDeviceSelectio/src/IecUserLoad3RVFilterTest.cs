/*
 * Generates a grid of IEC feeder argument sets and checks each device returned by
 * IecUserLoad3RVFilter against them. CheckAllInputCombinations sets the filter, the unit-test
 * flags and a result template, then hands control to the base overload with a test-case name
 * chosen from ProtectionDeviceType. CreateInputArgs nests loops over temperature, voltage, rated
 * current, three-pole short-circuit current and connection type. Each positive or non-None value
 * in the template narrows its dimension to that single value. HasExpectedDeviceProperties reports
 * whether the case is supported and whether the result's voltage, current range, breaking capacity
 * and terminal type fit the request.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using Cyravex.Plugin.Product.LoadFeeder;
    using Siemens.Dalrilin.CPD.Common;
    using PmdDataLib.Common;
    using Siemens.Dalrilin.CableDimensioning.Calculation;
    using System;
    using System.Collections.Generic;

    public class IecUserLoad3RVFilterTest : BaseFilterTest
    {
        /// <summary>
        /// Copied into every generated argument set and used to pick the test-case name.
        /// </summary>
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }

        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            // Filter, flags and template are all set before the base overload runs, because that
            // overload works on the state left here.
            DeviceFilter = new IecUserLoad3RVFilter();
            DeviceFilter.DoUnitTest = doUnitTest;
            DoUnitTest = doUnitTest;
            ResultTemplate = new Base3RVFilterResult("", 0, Poles.Three, 40);

            // Zeroes the template voltage. CreateInputArgs treats a voltage of zero or less as
            // unset and uses its full voltage list.
            if (inputArgsTemplate is FeederDeviceFilterInputArgs feederArgs)
            { feederArgs.Voltage = new IecNetVoltage(0); }

            // MotorStarterProtector_3RV20 maps to "IecUserLoad3RV20_MSP". Every other device type,
            // including Fuse_gG, maps to "IecUserLoad3RV23_CB".
            string tcName = ProtectionDeviceType == ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20 ? "IecUserLoad3RV20_MSP" : "IecUserLoad3RV23_CB";
            CheckAllInputCombinations(services, inputArgsTemplate, tcName);
        }

        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            // No boundary cases are counted here, so both counts always stay zero.
            boundaryFail = 0;
            boundaryOk = 0;
            var allInputArgs = new List<BaseInputArgs>();

            // A null template acts like a blank feeder template, so every dimension takes its full
            // default list.
            if (inputArgsTemplate == null)
            {
                inputArgsTemplate = new FeederDeviceFilterInputArgs();
            }

            // A template of any other type skips every loop and yields an empty list.
            if (inputArgsTemplate is FeederDeviceFilterInputArgs feederInputArgs)
            {
                // Example: with no template values, 1000 V alone gives 3 temperatures × 18
                // currents × 1 current value of 2000 × 2 terminals = 108 argument sets.
                IList<int> temperatures = new int[] { 40, 50, 60 };
                if (feederInputArgs.TemperatureInsidePanel > 0)
                {
                    temperatures = new int[] { feederInputArgs.TemperatureInsidePanel };
                }

                foreach (int temperature in temperatures)
                {
                    // Includes 1000 V, which lies above the 690 V limit in
                    // HasExpectedDeviceProperties, so those cases are expected to be unsupported.
                    IList<int> voltages = new int[] { 230, 400, 500, 690, 1000 };
                    if (feederInputArgs.Voltage > 0)
                    {
                        voltages = new int[] { (int)feederInputArgs.Voltage };
                    }

                    foreach (int voltage in voltages)
                    {
                        // The values straddle device limits such as 100 and 101. A positive
                        // template current replaces the whole list.
                        IList<double> testRatedCurrents = new List<double>() { 0.1, 0.16, 0.24, 1, 5, 10, 11, 16, 25, 38, 45, 50, 65, 70, 81, 99, 100, 101 };
                        if (feederInputArgs.RatedCurrent > 0)
                        {
                            testRatedCurrents = new double[] { feederInputArgs.RatedCurrent };
                        }

                        foreach (double ratedCurrent in testRatedCurrents)
                        {
                            IList<int> testIkmax3Polige;
                            // 230 V reads the 240 V breaking-capacity table. 1000 V, and any
                            // template voltage not listed, gets the single value 2000.
                            switch (voltage)
                            {
                                case 230:
                                    testIkmax3Polige = DeviceData3RV.AvailableBreakingCapacitiesAt240V;
                                    break;

                                case 400:
                                    testIkmax3Polige = DeviceData3RV.AvailableBreakingCapacitiesAt400V;
                                    break;

                                case 500:
                                    testIkmax3Polige = DeviceData3RV.AvailableBreakingCapacitiesAt500V;
                                    break;

                                case 690:
                                    testIkmax3Polige = DeviceData3RV.AvailableBreakingCapacitiesAt690V;
                                    break;

                                default:
                                    testIkmax3Polige = new List<int>() { 2000 };
                                    break;
                            }

                            IList<int> testIkmax3Poles = testIkmax3Polige;
                            // A positive template value replaces the voltage-dependent list and is
                            // truncated to int.
                            if (feederInputArgs.Ikmax3Pole > 0)
                            {
                                testIkmax3Poles = new List<int>() { (int)feederInputArgs.Ikmax3Pole };
                            }

                            foreach (int ikmax3Pole in testIkmax3Poles)
                            {
                                var testConnectionTypes = new List<ConnectionType>()
                                {
                                    ConnectionType.ScrewTerminal,
                                    ConnectionType.SpringTypeTerminal
                                };
                                IList<ConnectionType> connections = testConnectionTypes;
                                // ConnectionType.None counts as unset. Any other template value
                                // tests only that terminal type.
                                if (feederInputArgs.ConnectionType != ConnectionType.None)
                                {
                                    connections = new ConnectionType[] { feederInputArgs.ConnectionType };
                                }

                                foreach (ConnectionType connection in connections)
                                {
                                    // Ikmax1Pole starts at zero and is filled in from the infeed
                                    // calculation below.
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
                                    // The single-pole current is the value written into the first
                                    // ref argument. The second ref value and both out values are
                                    // discarded.
                                    IkIec.CalculateIksAtInfeed((int)inputArgs.Voltage,
                                                               inputArgs.Ikmax3Pole,
                                                               ref ikmax1PoleConservative,
                                                               ref dummy,
                                                               out var _,
                                                               out var _);
                                    inputArgs.Ikmax1Pole = ikmax1PoleConservative;

                                    inputArgs.TemperatureInsidePanel = temperature;
                                    inputArgs.Poles = Poles.Three;
                                    inputArgs.Standard = NetStandard.IEC;
                                    inputArgs.ConnectionType = connection;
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

            // Any argument that is not FeederDeviceFilterInputArgs throws ArgumentNullException,
            // including a non-null argument of another type.
            var args = inputArgs as FeederDeviceFilterInputArgs;
            if (args == null)
            {
                throw new ArgumentNullException(nameof(inputArgs));
            }

            // Marks the case as unsupported when the request lies beyond 690 V, 1000 A or 70 °C.
            // The values below are still checked.
            if (args.Voltage > 690 || args.RatedCurrent > 1000 || args.TemperatureInsidePanel > 70)
            {
                // not supported in cpd
                hasDesignationSupport = false;
            }

            bool valuesAreCorrect = true;
            // A result of any other type counts as a missing CPD result and as wrong values.
            bool hasCpdResult = result is Base3RVFilterResult;
            if (!hasCpdResult)
            {
                valuesAreCorrect = false;
            }
            else
            {
                var filterResult = (Base3RVFilterResult)result;

                // The device voltage must be at least the requested voltage.
                if (filterResult.Voltage < args.Voltage)
                {
                    valuesAreCorrect = false;
                }

                // In fuse mode the overload current range is not set in the table list
                if (args.ProtectionDeviceType == ShortCircuitProtectionDeviceType.Fuse_gG)
                {
                    // In fuse mode the device's rated current must be at least the requested
                    // current.
                    double minRatedCurrent = filterResult.RatedCurrent;
                    if (minRatedCurrent < args.RatedCurrent)
                    {
                        valuesAreCorrect = false;
                    }
                }
                else if (filterResult.OverloadCurrentMin < filterResult.OverloadCurrentMax)
                {
                    // Reached only when the minimum is below the maximum, so an empty or inverted
                    // range skips the check. Example: with a range of 9 to 12.5, a request of 10
                    // passes and 16 fails. Both ends are inclusive.
                    if (!(filterResult.OverloadCurrentMin <= args.RatedCurrent && args.RatedCurrent <= filterResult.OverloadCurrentMax))
                    {
                        valuesAreCorrect = false;
                    }
                }

                // The ultimate breaking capacity must reach the requested three-pole short-circuit
                // current.
                if (filterResult.BreakingCapacityIcu < args.Ikmax3Pole)
                {
                    valuesAreCorrect = false;
                }

                // Spring-type terminal requests expect SpringTypeTerminal. Every other request,
                // including ScrewTerminal, expects BoxTerminal.
                ConnectionTypeMainCircuit3VA connectionType = args.ConnectionType == ConnectionType.SpringTypeTerminal ? ConnectionTypeMainCircuit3VA.SpringTypeTerminal : ConnectionTypeMainCircuit3VA.BoxTerminal;

                if (filterResult.ConnectionTypeMainCircuit != connectionType)
                {
                    valuesAreCorrect = false;
                }
            }

            // All three findings are combined into the final verdict.
            return MapToFilterTestResult(hasDesignationSupport, valuesAreCorrect, hasCpdResult);
        }
    }
}
