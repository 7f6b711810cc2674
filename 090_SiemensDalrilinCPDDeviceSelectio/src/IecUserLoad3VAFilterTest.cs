/*
 * Runs exhaustive checks of IecUserLoad3VAFilter for one protection device type, which must be set
 * through ProtectionDeviceType before the run. CheckAllInputCombinations sets up the filter and a
 * result template and clears the template voltage. It chooses the reference name
 * "IecUserLoad3VA_MSP" for MotorStarterProtector_3VA and "IecUserLoad3VA_CB" for any other type.
 * CreateInputArgs combines panel temperature, voltage, rated current, short-circuit current and
 * poles, taking each from the template when set and otherwise from a fixed or device-data list.
 * HasExpectedDeviceProperties decides whether protection and acceptance were expected for each
 * input and result.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecUserLoad3VAFilterTest : BaseFilterTest
    {
        /// <summary>
        /// Shared by all instances; it supplies the short-circuit current list for each voltage in
        /// CreateInputArgs.
        /// </summary>
        private static readonly DeviceData3VA m_DeviceData = new DeviceData3VA();
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }

        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            DeviceFilter = new IecUserLoad3VAFilter
            {
                DoUnitTest = doUnitTest
            };
            DoUnitTest = doUnitTest;
            ResultTemplate = new Iec3VAFilterResult(string.Empty, 0, Poles.One, 40);

            if (inputArgsTemplate is FeederDeviceFilterInputArgs args)
            {
                // A zero voltage makes CreateInputArgs use its own voltage list.
                args.Voltage = new IecNetVoltage(0);
            }

            var refFileName = ProtectionDeviceType == ShortCircuitProtectionDeviceType.MotorStarterProtector_3VA ? "IecUserLoad3VA_MSP" : "IecUserLoad3VA_CB";

            CheckAllInputCombinations(services, inputArgsTemplate, refFileName);
        }

        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            boundaryFail = 0;
            boundaryOk = 0;
            IList<BaseInputArgs> allPossibleInputArgs = new List<BaseInputArgs>();

            inputArgsTemplate ??= new FeederDeviceFilterInputArgs();

            if (inputArgsTemplate is FeederDeviceFilterInputArgs userLoadInputArgs)
            {
                // With an empty template, this gives 2 temperatures × 1 voltage × (3VA1 rated
                // currents + 1) × the short-circuit currents for 400 V × 2 pole settings.
                IList<int> temperatures = new[] { 40, 60 };
                var applicableTemperatures = (userLoadInputArgs.TemperatureInsidePanel > 0) ? new[] { userLoadInputArgs.TemperatureInsidePanel } : temperatures;

                foreach (var temperature in applicableTemperatures)
                {
                    IList<int> lowVoltages = new[] { 400 };
                    var applicableLowVoltages = ((int)userLoadInputArgs.Voltage > 0) ? new[] { (int)userLoadInputArgs.Voltage } : lowVoltages;

                    foreach (var lowVoltage in applicableLowVoltages)
                    {
                        // 1100 A is appended after the 3VA1 currents. It exceeds the 1000 A limit
                        // in HasExpectedDeviceProperties, so every such case expects no
                        // protection.
                        IList<double> ratedCurrents = new List<double>(DeviceData3VA.AvailableRatedCurrentsAll3VA1) { 1100 };
                        var applicableRatedCurrents = userLoadInputArgs.RatedCurrent > 0 ? new[] { userLoadInputArgs.RatedCurrent } : ratedCurrents;

                        foreach (var ratedCurrent in applicableRatedCurrents)
                        {
                            // The list depends on the voltage, so it is fetched inside the voltage
                            // loop. A template Ikmax3Pole is truncated to int.
                            var breakingCapacities = m_DeviceData.GetAvailableIecBreakingCapacity3VA2(lowVoltage);
                            var applicableBreakingCapacities = userLoadInputArgs.Ikmax3Pole > 0 ? new[] { (int)userLoadInputArgs.Ikmax3Pole } : breakingCapacities;

                            foreach (var breakingCapacity in applicableBreakingCapacities)
                            {
                                IList<Poles> allPoles = new List<Poles> { Poles.One, Poles.ThreePlusNeutral }; // 3VA has only 1 or 3.5 poles    
                                var applicablePoles = userLoadInputArgs.Poles != Poles.None ? new[] { userLoadInputArgs.Poles } : allPoles;

                                foreach (var pole in applicablePoles)
                                {
                                    var newInputArgs = new FeederDeviceFilterInputArgs
                                    {
                                        ProtectionDeviceType = ProtectionDeviceType,
                                        Voltage = new IecNetVoltage(lowVoltage),
                                        RatedCurrent = ratedCurrent,
                                        Ikmax3Pole = breakingCapacity
                                    };
                                    var ik1 = 0d;
                                    var ik2 = 0d;
                                    // Only the first ref result is kept, as Ikmax1Pole; the filter
                                    // compares it only for Poles.Two and Poles.Three.
                                    IkIec.CalculateIksAtInfeed((int)newInputArgs.Voltage, newInputArgs.Ikmax3Pole, ref ik1, ref ik2, out _, out _);
                                    newInputArgs.Ikmax1Pole = ik1;
                                    newInputArgs.TemperatureInsidePanel = temperature;
                                    newInputArgs.Poles = pole;
                                    newInputArgs.Standard = NetStandard.IEC;
                                    allPossibleInputArgs.Add(newInputArgs);
                                }
                            }
                        }
                    }
                }
            }
            return allPossibleInputArgs;
        }

        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {
            if (inputArgs is not FeederDeviceFilterInputArgs userLoadInputArgs)
            {
                throw new System.ArgumentNullException(nameof(inputArgs));
            }
            // Protection is expected unless the voltage exceeds 690 V, the rated current 1000 A or
            // the panel temperature 70; for example, the appended 1100 A case crosses the current
            // limit.
            bool expectedProtection = true;
            // 3VA has internal temperature compensation that affect tripping current, this is not modified by user.
            if (userLoadInputArgs.Voltage > 690 || userLoadInputArgs.RatedCurrent > 1000 || userLoadInputArgs.TemperatureInsidePanel > 70)
            {
                expectedProtection = false;
            }

            // Starts as expected and is cleared by any failing check; a result of another type is
            // never expected.
            bool expectedFilterResult = true;
            if (result is not Iec3VAFilterResult iecResult)
            {
                expectedFilterResult = false;
            }
            else
            {
                if (iecResult.Voltage < userLoadInputArgs.Voltage)
                {
                    expectedFilterResult = false;
                }

                // Only StarterCombinationProtector_3VA checks the rated current directly; every
                // other type checks the overload range instead.
                if (userLoadInputArgs.ProtectionDeviceType == ShortCircuitProtectionDeviceType.StarterCombinationProtector_3VA)
                {
                    if (iecResult.RatedCurrent < userLoadInputArgs.RatedCurrent)
                    {
                        expectedFilterResult = false;
                    }
                }
                else
                {
                    // overload is between min and max.
                    if (iecResult.OverloadCurrentMin < iecResult.OverloadCurrentMax)
                    {
                        // This check runs only when min is below max, so a result whose min equals
                        // or exceeds max passes this step. For example, a range of 8 to 12 A
                        // rejects an input of 15 A.
                        if (iecResult.OverloadCurrentMin > userLoadInputArgs.RatedCurrent || userLoadInputArgs.RatedCurrent > iecResult.OverloadCurrentMax)
                        {
                            expectedFilterResult = false;
                        }
                    }
                }

                // Icu is compared with Ikmax3Pole whatever the pole setting.
                if (iecResult.BreakingCapacityIcu < userLoadInputArgs.Ikmax3Pole)
                {
                    expectedFilterResult = false;
                }

                if (iecResult.NumberOfPoles != BaseDeviceData.GetNumberOfPoles(userLoadInputArgs.Poles))
                {
                    expectedFilterResult = false;
                }
            }

            // Both expectations are passed on together with whether the result has the 3VA result
            // type.
            return MapToFilterTestResult(expectedProtection, expectedFilterResult, result is Iec3VAFilterResult);
        }
    }
}
