/*
 * Runs exhaustive checks of IecUserLoad3NAFilter by building every input combination and judging
 * each returned device. CheckAllInputCombinations sets up the filter and a result template, clears
 * the template voltage, and passes the run to the base class under the reference name
 * "IecUserLoad3NA". CreateInputArgs nests four dimensions in loops: panel temperature, voltage,
 * rated current and short-circuit current. Any dimension already set in the template shrinks to
 * that single value. HasExpectedDeviceProperties then decides, for each input and result, whether
 * the result should have been accepted.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecUserLoad3NAFilterTest : BaseFilterTest
    {
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }


        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            DeviceFilter = new IecUserLoad3NAFilter
            {
                DoUnitTest = doUnitTest
            };
            DoUnitTest = doUnitTest;
            ResultTemplate = new Base3NAFilterResult(string.Empty, 40);

            if (inputArgsTemplate is FeederDeviceFilterInputArgs args)
            {
                // A zero voltage makes CreateInputArgs use its whole voltage list instead of one
                // template voltage.
                args.Voltage = new IecNetVoltage(0);
            }

            const string refFileName = "IecUserLoad3NA";

            CheckAllInputCombinations(services, inputArgsTemplate, refFileName);
        }


        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            boundaryFail = 0;
            boundaryOk = 0;
            IList<BaseInputArgs> allPossibleInputArgs = new List<BaseInputArgs>();

            // A null template is replaced by a default instance, so the type check below succeeds
            // and the loops run.
            inputArgsTemplate ??= new FeederDeviceFilterInputArgs();

            if (inputArgsTemplate is FeederDeviceFilterInputArgs userLoadInputArgs)
            {
                IList<int> temperatures = new[] { 30, 45, 60 };
                // Each dimension follows the same pattern: a positive template value is the only
                // case, otherwise every listed value is tried. With nothing set, this gives 3
                // temperatures × 3 voltages × (standard currents + 6) × 3 short-circuit currents
                // inputs.
                var applicableTemperatures = (userLoadInputArgs.TemperatureInsidePanel > 0) ? new[] { userLoadInputArgs.TemperatureInsidePanel } : temperatures;

                foreach (var temperature in applicableTemperatures)
                {
                    IList<int> lowVoltages = new[] { 400, 500, 690 };
                    var applicableLowVoltages = ((int)userLoadInputArgs.Voltage > 0) ? new[] { (int)userLoadInputArgs.Voltage } : lowVoltages;

                    foreach (var lowVoltage in applicableLowVoltages)
                    {
                        // The standard currents for the voltage are extended with 0.05 A at the
                        // front and 400 to 1200 A at the end, so each list gains six cases beyond
                        // the standard values.
                        IList<double> ratedCurrents = BaseFilterTest.GetIecStandardCurrents(lowVoltage);
                        ratedCurrents.Insert(0, 0.05);
                        ratedCurrents.Add(400);
                        ratedCurrents.Add(600);
                        ratedCurrents.Add(800);
                        ratedCurrents.Add(1000);
                        ratedCurrents.Add(1200);
                        var applicableRatedCurrents = userLoadInputArgs.RatedCurrent > 0 ? new[] { userLoadInputArgs.RatedCurrent } : ratedCurrents;

                        foreach (var ratedCurrent in applicableRatedCurrents)
                        {
                            // These values become Ikmax3Pole, the short-circuit current in A. A
                            // template Ikmax3Pole is truncated to int.
                            IList<int> breakingCapacities = new[] { 80000, 100000, 120000 };
                            var applicableBreakingCapacities = userLoadInputArgs.Ikmax3Pole > 0 ? new[] { (int)userLoadInputArgs.Ikmax3Pole } : breakingCapacities;

                            foreach (var breakingCapacity in applicableBreakingCapacities)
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
                                // Only the first ref result is kept, as the single-pole current
                                // Ikmax1Pole; the second ref value and both out values are
                                // discarded.
                                IkIec.CalculateIksAtInfeed((int)newInputArgs.Voltage, newInputArgs.Ikmax3Pole, ref ik1, ref ik2, out _, out _);
                                newInputArgs.Ikmax1Pole = ik1;
                                newInputArgs.TemperatureInsidePanel = temperature;
                                newInputArgs.Poles = Poles.Two; // other poles not cared
                                newInputArgs.Standard = NetStandard.IEC;
                                allPossibleInputArgs.Add(newInputArgs);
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

            // Starts as expected and is cleared by any failing check; a result of another type is
            // never expected.
            bool expectedFilterResult = true;
            if (result is not Base3NAFilterResult iecResult)
            {
                expectedFilterResult = false;
            }
            else
            {
                // Voltage, rated current and breaking capacity must each reach the input value;
                // for example, a device rated 63 A fails an input of 80 A.
                if (iecResult.Voltage < userLoadInputArgs.Voltage)
                {
                    expectedFilterResult = false;
                }

                if (iecResult.RatedCurrent < userLoadInputArgs.RatedCurrent)
                {
                    expectedFilterResult = false;
                }

                if (iecResult.BreakingCapacity < userLoadInputArgs.Ikmax3Pole)
                {
                    expectedFilterResult = false;
                }
            }

            // Protection is always expected here, so only the filter outcome and the result type
            // vary.
            return MapToFilterTestResult(true, expectedFilterResult, result is Base3NAFilterResult);
        }

    }
}
