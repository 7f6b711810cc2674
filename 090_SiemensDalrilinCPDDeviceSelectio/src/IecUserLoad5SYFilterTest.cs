/*
 * Runs exhaustive checks of IecUserLoad5SYFilter. CheckAllInputCombinations sets up the filter and
 * a result template, clears the template voltage and runs the base check under the reference name
 * "IecUserLoad5SY". CreateInputArgs nests six dimensions: panel temperature, voltage, rated
 * current, short-circuit current, poles and tripping class. Any dimension set in the template
 * shrinks to that one value. HasExpectedDeviceProperties then forms two expectations per input.
 * One is whether protection is possible at all, from voltage, current and short-circuit limits;
 * the other is whether the returned result matches the input field by field.
 */
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecUserLoad5SYFilterTest : BaseFilterTest
    {
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }

        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            DeviceFilter = new IecUserLoad5SYFilter
            {
                DoUnitTest = doUnitTest
            };
            DoUnitTest = doUnitTest;
            ResultTemplate = new Base5SYFilterResult(string.Empty, 40, Poles.One);

            if (inputArgsTemplate is FeederDeviceFilterInputArgs args)
            {
                // A zero voltage lets CreateInputArgs try both of its voltages.
                args.Voltage = new IecNetVoltage(0);
            }
            const string refFileName = "IecUserLoad5SY";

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
                // With an empty template, this gives 2 temperatures × 2 voltages × (standard
                // currents + 2) × 4 short-circuit currents × 3 pole settings × 4 tripping classes.
                // For example, 10 standard currents give 2 × 2 × 12 × 4 × 3 × 4 = 2304 inputs.
                IList<int> temperatures = new[] { 40, 60 };
                var applicableTemperatures = (userLoadInputArgs.TemperatureInsidePanel > 0) ? new[] { userLoadInputArgs.TemperatureInsidePanel } : temperatures;

                foreach (var temperature in applicableTemperatures)
                {
                    IList<int> lowVoltages = new[] { 400, 500 };
                    var applicableLowVoltages = ((int)userLoadInputArgs.Voltage > 0) ? new[] { (int)userLoadInputArgs.Voltage } : lowVoltages;

                    foreach (var lowVoltage in applicableLowVoltages)
                    {
                        // 0.05 A goes to the front as the smallest case.
                        IList<double> ratedCurrents = BaseFilterTest.GetIecStandardCurrents(lowVoltage);
                        ratedCurrents.Insert(0, 0.05);
                        // The new last value is 1.5 times the old last value; for example, a list
                        // ending in 63 A gains 94.5 A.
                        ratedCurrents.Add(ratedCurrents[^1] * 1.5); // add value that is not in list
                        var applicableRatedCurrents = userLoadInputArgs.RatedCurrent > 0 ? new[] { userLoadInputArgs.RatedCurrent } : ratedCurrents;

                        foreach (var ratedCurrent in applicableRatedCurrents)
                        {
                            // 100000 exceeds the 70000 limit in HasExpectedDeviceProperties, so
                            // those cases expect no protection whenever the three-pole current is
                            // used.
                            IList<int> breakingCapacities = new[] { 10000, 30000, 70000, 100000 };
                            var applicableBreakingCapacities = userLoadInputArgs.Ikmax3Pole > 0 ? new[] { (int)userLoadInputArgs.Ikmax3Pole } : breakingCapacities;

                            foreach (var breakingCapacity in applicableBreakingCapacities)
                            {
                                // Poles.Three and Poles.Four are never generated here, but a
                                // template may supply them.
                                IList<Poles> allPoles = new List<Poles> { Poles.Two, Poles.One, Poles.ThreePlusNeutral };
                                var applicablePoles = userLoadInputArgs.Poles != Poles.None ? new[] { userLoadInputArgs.Poles } : allPoles;

                                foreach (var pole in applicablePoles)
                                {
                                    IList<TrippingCharacteristicClass> allTripClasses = new List<TrippingCharacteristicClass>
                                {
                                    TrippingCharacteristicClass.A,
                                    TrippingCharacteristicClass.B,
                                    TrippingCharacteristicClass.C,
                                    TrippingCharacteristicClass.D
                                    };
                                    // A template tripping class of None means all four classes A
                                    // to D are tried.
                                    var applicableClasses = ((TrippingCharacteristicClass)userLoadInputArgs.TrippingClass != TrippingCharacteristicClass.None) ? new[] { (TrippingCharacteristicClass)userLoadInputArgs.TrippingClass} : allTripClasses;

                                    foreach (var tripClass in applicableClasses)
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
                                        // Only the first ref result is kept, as Ikmax1Pole;
                                        // HasExpectedDeviceProperties uses it for Poles.Two and
                                        // Poles.Three and for one-pole results.
                                        IkIec.CalculateIksAtInfeed((int)newInputArgs.Voltage, newInputArgs.Ikmax3Pole, ref ik1, ref ik2, out _, out _);
                                        newInputArgs.Ikmax1Pole = ik1;
                                        newInputArgs.TemperatureInsidePanel = temperature;
                                        newInputArgs.Poles = pole;
                                        newInputArgs.TrippingClass = tripClass;
                                        newInputArgs.Standard = NetStandard.IEC;
                                        allPossibleInputArgs.Add(newInputArgs);
                                    }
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

            // The single-pole current is used only when a result exists and has one pole; a null
            // result or any other pole count uses the three-pole current.
            var ianzuMax = result != null && result.NumberOfPoles == 1 ? userLoadInputArgs.Ikmax1Pole : userLoadInputArgs.Ikmax3Pole;

            // Protection is expected only up to 400 V, 80 A and 70000 A. For example, every 500 V
            // input expects none, as does every 100000 A input judged on the three-pole current.
            bool expectedProtection = true;
            if (userLoadInputArgs.Voltage > 400 || userLoadInputArgs.RatedCurrent > 80 || ianzuMax > 70000)
            {
                expectedProtection = false;
            }

            // Starts as expected and is cleared by any failing check; a null result or a result of
            // another type is never expected.
            bool expectedFilterResult = true;
            if (result is not Base5SYFilterResult iecResult)
            {
                expectedFilterResult = false;
            }
            else
            {
                // Poles.Two and Poles.Three are judged on the reduced voltage and the single-pole
                // current; all other pole settings are judged on the full voltage and the
                // three-pole current.
                if (userLoadInputArgs.Poles == Poles.Two || userLoadInputArgs.Poles == Poles.Three)
                {
                // all 1 or 3 pole devices only have AC rating, so for 1 and 3 pole we need to check voltage / 1.74 and single pole.
                if (iecResult.Voltage < userLoadInputArgs.Voltage / 1.74)
                    {
                        expectedFilterResult = false;
                    }

                    // The breaking capacity is held in kA, the short-circuit currents in A.
                    if (iecResult.BreakingCapacityIcuIec60947 * 1000 < userLoadInputArgs.Ikmax1Pole)
                    {
                        expectedFilterResult = false;
                    }
                }
                else
                {
                    // all other devices have normal AC rating.
                    if (iecResult.Voltage < userLoadInputArgs.Voltage)
                    {
                        expectedFilterResult = false;
                    }
                    // For example, a 10 kA rating gives 10000 A and fails a 30000 A input.
                    if (iecResult.BreakingCapacityIcuIec60947 * 1000 < userLoadInputArgs.Ikmax3Pole)
                    {
                        expectedFilterResult = false;
                    }
                }
                // The rated current must reach the input for every pole setting.
                if (iecResult.RatedCurrent < userLoadInputArgs.RatedCurrent)
                {
                    expectedFilterResult = false;
                }

                // all values related to number of poles
                switch (userLoadInputArgs.Poles)
                {
                    // One, Two and Four compare directly with GetNumberOfPoles; Three and
                    // ThreePlusNeutral require 3 and 4 poles; any other value, such as None,
                    // fails.
                    case Poles.One:
                    case Poles.Two:
                    case Poles.Four:
                        if (iecResult.NumberOfPoles != BaseDeviceData.GetNumberOfPoles(userLoadInputArgs.Poles))
                        {
                            expectedFilterResult = false;
                        }
                        break;
                    case Poles.Three:
                        // always the full pole number for 3-pole
                        if (iecResult.NumberOfPoles != 3)
                        {
                            expectedFilterResult = false;
                        }
                        break;
                    case Poles.ThreePlusNeutral:
                        if (iecResult.NumberOfPoles != 4)
                        {
                            expectedFilterResult = false;
                        }
                        break;
                    default:
                        expectedFilterResult = false;
                        break;
                }

                // The class must match exactly; generated inputs always carry one of A to D.
                if (iecResult.TripClass != (TrippingCharacteristicClass)userLoadInputArgs.TrippingClass)
                {
                    expectedFilterResult = false;
                }

                // The device's maximum ambient temperature must reach the panel temperature; for
                // example, a device rated to 55 fails a 60 panel input.
                if (iecResult.AmbientTemperatureMax < userLoadInputArgs.TemperatureInsidePanel)
                {
                    expectedFilterResult = false;
                }
            }

            // Both expectations go to MapToFilterTestResult along with whether the result has the
            // 5SY result type.
            return MapToFilterTestResult(expectedProtection, expectedFilterResult, result is Base5SYFilterResult);
        }

    }
}
