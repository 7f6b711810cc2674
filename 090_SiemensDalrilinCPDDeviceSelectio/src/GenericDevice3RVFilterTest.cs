/*
 * Drives tests of the IEC user-load 3RV filter. CheckAllInputCombinations installs a new filter
 * and result template, clears the template voltage, and delegates using a device name chosen from
 * ProtectionDeviceType. CreateInputArgs builds every combination of temperature, voltage, rated
 * current, breaking capacity and connection type. Any positive value in the template fixes its
 * dimension to that single value. HasExpectedDeviceProperties decides whether a result was
 * expected and whether the returned device meets the inputs, and MapToFilterTestResult combines
 * the two answers.
 */
using System;
using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class GenericDevice3RVFilterTest : BaseFilterTest
    {
        /// <summary>
        /// Chooses the device name passed to the base run, and is copied into every generated
        /// input.
        /// </summary>
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }

        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            // Set specific filter in CpdServiceContainer to be called in CheckAllinputCombinations with the correct filter settings
            DeviceFilter = new IecUserLoad3RVFilter();
            DeviceFilter.DoUnitTest = doUnitTest;
            DoUnitTest = doUnitTest;

            ResultTemplate = new Base3RVFilterResult("", 0, Poles.One, 40);

            // Zero is the value CreateInputArgs treats as unset. A template that reaches it with
            // this voltage therefore generates all five test voltages instead of a single one.
            if (inputArgsTemplate as FeederDeviceFilterInputArgs != null)
            {
                ((FeederDeviceFilterInputArgs)inputArgsTemplate).Voltage = new IecNetVoltage(0);
            }

            // Every type other than MotorStarterProtector_3RV20, including an unset one, uses the
            // 3RV23 circuit breaker name.
            var deviceName = ProtectionDeviceType == ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20 ? "IecUserLoad3RV20_MSP" : "IecUserLoad3RV23_CB";

            CheckAllInputCombinations(services, inputArgsTemplate, deviceName);
        }

        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            // Both counters are only initialised here and are returned as 0.
            boundaryFail = 0;
            boundaryOk = 0;

            IList<BaseInputArgs> allInputArgsToGenerate = new List<BaseInputArgs>();

            // A null template behaves like an empty one, so every dimension uses its default list.
            if (inputArgsTemplate == null)
            {
                inputArgsTemplate = new FeederDeviceFilterInputArgs();
            }

            // Get Iec Device
            if (inputArgsTemplate is FeederDeviceFilterInputArgs)
            {
                FeederDeviceFilterInputArgs thisInputArs = (FeederDeviceFilterInputArgs)inputArgsTemplate;

                IList<int> temperaturesToTest = new[] { 40, 50, 60 };


                // Temperature
                if (thisInputArs.TemperatureInsidePanel > 0)
                {
                    temperaturesToTest = new[] { thisInputArs.TemperatureInsidePanel };
                }
                foreach (int temperature in temperaturesToTest)
                {

                    // Voltage
                    IList<int> voltagesToTest  = new []{ 230, 400, 500, 690, 1000 };
                    if ((int)thisInputArs.Voltage > 0)
                    {
                        voltagesToTest = new[] { (int)thisInputArs.Voltage };
                    }
                    foreach (int voltage in voltagesToTest)
                    {
                    
                        // Rated Current
                            IList<double> ratedCurrentToTest = new List<double>(new[] { 0.1, 0.16, 0.24, 1, 5, 10, 11, 16, 25, 38, 45, 50, 65, 70, 81, 99, 100, 101 });
                        // The template rated current fixes this dimension only when positive;
                        // otherwise all 18 listed currents are tested.
                        if (thisInputArs.RatedCurrent > 0)
                        {
                            ratedCurrentToTest = new[] { thisInputArs.RatedCurrent };
                        }
                        foreach (var ratedCurrent in ratedCurrentToTest)
                        {

                            IList<int> bcsToTest;
                            // The breaking capacity list depends on the voltage, and 230 uses the
                            // 240 V table. Any other voltage, such as 1000 or a fixed template
                            // value, gets only 2000.
                            switch (voltage)
                            {
                                case 230:
                                    bcsToTest = DeviceData3RV.AvailableBreakingCapacitiesAt240V;
                                    break;
                                case 400:
                                    bcsToTest = DeviceData3RV.AvailableBreakingCapacitiesAt400V;
                                    break;
                                case 500:
                                    bcsToTest = DeviceData3RV.AvailableBreakingCapacitiesAt500V;
                                    break;
                                case 690:
                                    bcsToTest = DeviceData3RV.AvailableBreakingCapacitiesAt690V;
                                    break;
                                default:
                                    bcsToTest = new List<int>() { 2000 };
                                    break;
                            }


                            // Ikmax3Pole
                            IList<int> ikmax3PolesToTest = bcsToTest;

                            // The cast truncates, so a template Ikmax3Pole of 2.7 is tested as 2.
                            if (thisInputArs.Ikmax3Pole > 0)
                            {
                                ikmax3PolesToTest = new List<int>() { (int)thisInputArs.Ikmax3Pole };
                            }

                            foreach (int ikmax3Pole in ikmax3PolesToTest)
                            {

                                // Connection Type
                                IList<ConnectionType> connectionTypes = new List<ConnectionType> {ConnectionType.ScrewTerminal, ConnectionType.SpringTypeTerminal};
                                // A ConnectionType of 0 counts as unset, and both screw and
                                // spring-type terminals are tested.
                                if (thisInputArs.ConnectionType != 0)
                                {
                                    connectionTypes = new[] { thisInputArs.ConnectionType };
                                }
                                foreach (var connectionType in connectionTypes)
                                {
                                    FeederDeviceFilterInputArgs inputArgs = new FeederDeviceFilterInputArgs {ProtectionDeviceType = ProtectionDeviceType};

                                    inputArgs.Voltage = new IecNetVoltage(voltage);
                                    inputArgs.RatedCurrent = ratedCurrent;

                                    inputArgs.Ikmax3Pole = ikmax3Pole;
                                    // ikmax1Pole and ikmin1Pole are passed by ref, so they must be
                                    // initialised. Only ikmax1Pole is used afterwards.
                                    double ikmax1Pole = 0;
                                    double ikmin1Pole = 0;
                                    double ikmaxL2L3N1Pole;
                                    double ikmaxL3L1N1Pole;                                   

                                    IkIec.CalculateIksAtInfeed (
                                        (int)inputArgs.Voltage,
                                        inputArgs.Ikmax3Pole,
                                        ref ikmax1Pole,
                                        ref ikmin1Pole,
                                        out ikmaxL2L3N1Pole,
                                        out ikmaxL3L1N1Pole,
                                        null
                                    );
                                    inputArgs.Ikmax1Pole = ikmax1Pole;

                                    inputArgs.TemperatureInsidePanel = temperature;
                                    // Every generated input is single-pole IEC, whatever the
                                    // template says.
                                    inputArgs.Poles = Poles.One;

                                    inputArgs.Standard = NetStandard.IEC;
                                    inputArgs.ConnectionType = connectionType;
                                    allInputArgsToGenerate.Add(inputArgs);
                                }
                            }
                        }
                    }
                }
            }

            return allInputArgsToGenerate;
        }

        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {
            // Calculate whether there should be a result
            var shouldHaveValidResult = true;
            var feederArgs = inputArgs as FeederDeviceFilterInputArgs;

            // Any argument that is not a FeederDeviceFilterInputArgs, null included, throws here.
            if (feederArgs == null)
            {
                throw new ArgumentNullException(nameof(inputArgs));
            }

            // A result is expected unless voltage is above 690, current above 1000 or temperature
            // above 70. With the default grid, only the 1000 V combinations are expected to fail.
            if ((int)feederArgs.Voltage > 690 ||
                feederArgs.RatedCurrent > 1000 ||
                feederArgs.TemperatureInsidePanel > 70)
            {
                shouldHaveValidResult = false;
            }

            // Calculate whether there is a result
            var hasValidResult = true;
            var validFilterResult = result as Base3RVFilterResult;

            // A result of any other type counts as no result.
            if (validFilterResult == null)
            {
                hasValidResult = false;
            }
            else
            {
                // Check the properties of the result and the input args

                // Voltage
                if (validFilterResult.Voltage < (int)feederArgs.Voltage)
                {
                    hasValidResult = false;
                
                }

                // RatedCurrent
                if (feederArgs.ProtectionDeviceType == ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23)
                {
                    if (validFilterResult.RatedCurrent < feederArgs.RatedCurrent)
                        {
                            hasValidResult = false;
                            
                        }
                }
                else if (validFilterResult.OverloadCurrentMin < validFilterResult.OverloadCurrentMax)
                {                 

                    if (!(validFilterResult.OverloadCurrentMin <= feederArgs.RatedCurrent && feederArgs.RatedCurrent <= validFilterResult.OverloadCurrentMax))
                    {
                        hasValidResult = false;
                    }
                }

                // Ikmax3Pole
                if (validFilterResult.BreakingCapacityIcu < feederArgs.Ikmax3Pole)
                {
                    hasValidResult = false;
                }

                // ConnectionType
                ConnectionTypeMainCircuit3VA connectionType = 
                    feederArgs.ConnectionType == ConnectionType.SpringTypeTerminal
                        ? ConnectionTypeMainCircuit3VA.SpringTypeTerminal
                        : ConnectionTypeMainCircuit3VA.ScrewConnection;
                if (validFilterResult.ConnectionTypeMainCircuit != connectionType)
                {
                    hasValidResult = false;
                }
            }

            // The third argument records whether any result object came back, separately from
            // whether it was valid.
            return MapToFilterTestResult(shouldHaveValidResult, hasValidResult, validFilterResult != null);
        }



    }
}
