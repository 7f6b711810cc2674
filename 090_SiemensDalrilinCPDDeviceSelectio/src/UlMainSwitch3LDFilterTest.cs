/*
 * Runs an exhaustive test of the UL main-switch filter for 3LD5 devices. CheckAllInputCombinations
 * sets up the filter, the unit-test flag and an empty Ul3LDFilterResult template, then calls the
 * base overload under the "MainSwitch3LD5" label. CreateInputArgs builds the input grid from UL
 * defaults or from values the template fixes, mapping numeric voltages to UL voltage enum values.
 * HasExpectedDeviceProperties predicts from the UL limits whether a device should be found, checks
 * the returned result, and passes both verdicts with a type check to MapToFilterTestResult.
 */
using System;
using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class UlMainSwitch3LDFilterTest : MainSwitchFilterTest
    {
        #region Overrides of BaseFilterTest

        /// <summary>
        /// Sets up the UL 3LD filter and result template, then runs the shared combination check
        /// labelled "MainSwitch3LD5".
        /// </summary>
        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            DeviceFilter = new UlMainSwitch3LDFilter();
            DeviceFilter.DoUnitTest = DoUnitTest = doUnitTest;
            ResultTemplate = new Ul3LDFilterResult(string.Empty);
            CheckAllInputCombinations(services, inputArgsTemplate, "MainSwitch3LD5");
        }

        /// <summary>
        /// A dimension fixed by the template shrinks to one value, and both boundary counters
        /// always stay zero. With nothing set there are 2 × (n + 2) × 4 × 2 × 3 × 3 × 2 = 288 × (n
        /// + 2) inputs, where n is the length of AvailableRatedCurrentsUl.
        /// </summary>
        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail,
            out int boundaryOk)
        {
            boundaryFail = 0;
            boundaryOk = 0;

            IList<BaseInputArgs> inputArgs = new List<BaseInputArgs>();
            // A null template is treated as an empty one; a template of another type yields an
            // empty list.
            if (inputArgsTemplate == null)
            {
                inputArgsTemplate = new MainSwitch3LDFilterInputArgs();
            }

            if (inputArgsTemplate is MainSwitch3LDFilterInputArgs template)
            {
                //test of boundaries only for combinations that makes sense in PSD Tool
                IList<int> voltageValues = new[] { 480, 600 };
                // A positive template voltage replaces the defaults, but only 240, 480 and 600 are
                // mapped in the loop below.
                if ((int)template.Voltage > 0)
                {
                    voltageValues = new[] { (int)template.Voltage };
                }

                //test of boundaries only for combinations that makes sense in PSD Tool
                IList<double> normalRatedCurrentValues = new List<double>(DeviceData3LD.AvailableRatedCurrentsUl);
                normalRatedCurrentValues.Insert(0, 5.0); //test lower boundary
                normalRatedCurrentValues.Add(DeviceData3LD.MaximumRatedCurrentUl + 1.0); //test upper boundary
                IList<double> ratedCurrentValues;
                if (template.RatedCurrent > 0)
                {
                    ratedCurrentValues = new[] { template.RatedCurrent };
                }
                else
                {
                    ratedCurrentValues = normalRatedCurrentValues;
                }

                // 60000 and 60001 A differ by one ampere. 50000 A equals the threshold of the
                // combined current rule in HasExpectedDeviceProperties, which applies only above
                // it.
                IList<double> shortCircuitCurrentValues = new List<double>() { 6000.0, 50000.0, 60000.0, 60001.0 };
                if (template.Ikmax3Pole > 0)
                {
                    shortCircuitCurrentValues = new[] { template.Ikmax3Pole };
                }

                IList<int> temperatureValues = new List<int>() { 55, 56 }; // temperature for UL
                if (template.TemperatureInsidePanel > 0)
                {
                    temperatureValues = new[] { template.TemperatureInsidePanel };
                }

                IList<Poles> polesValues = new List<Poles>() { Poles.Two, Poles.One, Poles.OnePlusNeutral };
                if (template.Poles != Poles.None)
                {
                    polesValues = new[] { template.Poles };
                }

                IList<SwitchType3LD> switchValues = new List<SwitchType3LD>() { SwitchType3LD.FrontMounted, SwitchType3LD.FloorMountingDoorCoupling, SwitchType3LD.FloorMountingDirectDrive };
                if (template.SwitchType != SwitchType3LD.None)
                {
                    switchValues = new[] { template.SwitchType };
                }

                // Color3LD.Standard means unset. The defaults try RedYellow, which the filter
                // treats as any non-grey color, and Grey.
                IList<Color3LD> colorValues = new List<Color3LD> { Color3LD.RedYellow, Color3LD.Grey };
                if (template.Color != Color3LD.Standard)
                {
                    colorValues = new[] { template.Color };
                }

                foreach (var voltageValue in voltageValues)
                {
                foreach (var ratedCurrent in ratedCurrentValues)
                {
                    foreach (var current in shortCircuitCurrentValues)
                    {
                        foreach (var temperature in temperatureValues)
                        {
                            foreach (var poles in polesValues)
                            {
                                foreach (var switchValue in switchValues)
                                {
                                    foreach (var color in colorValues)
                                    {
                                        var args = new MainSwitch3LDFilterInputArgs();
                                        // 240 maps to UlMainCircuitVoltage.None, 480 and 600 map
                                        // to their wye voltages, and any other template voltage
                                        // leaves args.Voltage at its default.
                                        switch (voltageValue)
                                        {
                                            case 240:
                                                args.Voltage = new UlNetVoltage(UlMainCircuitVoltage.None);
                                                break;
                                            case 480:
                                                args.Voltage = new UlNetVoltage(UlMainCircuitVoltage.AC480Y_277);
                                                break;
                                            case 600:
                                                args.Voltage = new UlNetVoltage(UlMainCircuitVoltage.AC600Y_347);
                                                break;
                                        }
                                        args.RatedCurrent = ratedCurrent;
                                        args.Ikmax3Pole = current;
                                        args.TemperatureInsidePanel = temperature;
                                        args.Poles = poles;
                                        args.SwitchType = switchValue;
                                        args.Color = color;
                                        // Every generated input is marked UL508, whatever standard
                                        // the template carried.
                                        args.Standard = NetStandard.UL508;
                                        inputArgs.Add(args);
                                    }
                                }
                            }
                        }
                    }
                }
                }
            }

            return inputArgs;
        }

        /// <summary>
        /// Returns MapToFilterTestResult over the same three flags as the IEC test, using UL limits
        /// and UL checks.
        /// </summary>
        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {
            // Any input that is not MainSwitch3LDFilterInputArgs throws, null included.
            if (!(inputArgs is MainSwitch3LDFilterInputArgs args))
            {
                throw new ArgumentNullException(nameof(inputArgs));
            }

            var expectedResult = true;
            // A device is expected only within the UL limits and with poles One or OnePlusNeutral.
            // It is also not expected when Ikmax3Pole exceeds 50000 A while the rated current
            // exceeds 125 A: 60000 A with 160 A is expected to fail, but 50000 A with 160 A is not
            // excluded by that term.
            if ((int)args.Voltage > DeviceData3LD.MaximumVoltageUl ||
                args.RatedCurrent > DeviceData3LD.MaximumRatedCurrentUl ||
                (args.Ikmax3Pole > 50000 && args.RatedCurrent > 125) ||
                (args.Poles != Poles.One && args.Poles != Poles.OnePlusNeutral) ||
                args.Ikmax3Pole > DeviceData3LD.MaximumShortCircuitCurrentUl ||
                args.TemperatureInsidePanel > DeviceData3LD.MaximumAmbientTemperature)
            {
                expectedResult = false;
            }

            var testResult = true;
            // A result of the wrong type fails without any of its properties being inspected.
            var resultCorrectType = result is Ul3LDFilterResult;
            if (!resultCorrectType)
            {
                testResult = false;
            }
            else
            {
                // Each check below can only clear testResult, so any failed property fails the
                // whole result.
                var filterResult = (Ul3LDFilterResult)result;

                //mustHaves
                if (filterResult.RatedCurrent < args.RatedCurrent)
                {
                    testResult = false;
                }
                if (filterResult.ConditionalShortCircuitCurrentWithFuse < args.Ikmax3Pole)
                {
                    testResult = false;
                }
                if (filterResult.RatedCurrentOfFuse < args.RatedCurrent)
                {
                    testResult = false;
                }

                // The order number must start with 3LD5 in any letter case, and the device must be
                // a fixed-mounted main switch.
                if (!filterResult.Mlfb.StartsWith("3LD5", StringComparison.InvariantCultureIgnoreCase) ||
                    (filterResult.Application != Application3LD.MainSwitch && filterResult.Application != Application3LD.MainSwitch) ||
                    !filterResult.SuitableForMainSwitch || filterResult.MountingType != MountingType3LD.FixedMounted)
                {
                    testResult = false;
                }
                // The switch type must equal the input and be one of the three UL types that
                // CreateInputArgs tries.
                if (filterResult.SwitchType != args.SwitchType ||
                    filterResult.SwitchType != SwitchType3LD.FrontMounted && filterResult.SwitchType != SwitchType3LD.FloorMountingDoorCoupling && filterResult.SwitchType != SwitchType3LD.FloorMountingDirectDrive)
                {
                    testResult = false;
                }
                // The pole count must equal the one GetNumberOfPoles derives from the input poles.
                if (filterResult.NumberOfPoles != BaseDeviceData.GetNumberOfPoles(args.Poles) ||
                    filterResult.NumberOfPoles < 3 && filterResult.NumberOfPoles > 4)
                {
                    testResult = false;
                }
                // Color follows the filter's rule: a Grey request needs a grey result, and any
                // other request accepts Black or None. A RedYellow input therefore passes with a
                // Black device.
                if (args.Color == Color3LD.Grey)
                {
                    if (filterResult.Color != Color3LD.Grey)
                    {
                        testResult = false;
                    }
                }
                else if (filterResult.Color != Color3LD.Black && filterResult.Color != Color3LD.None)
                {
                    testResult = false;
                }
                // Handle design may be Knob, Rotary or None.
                if (filterResult.DesignOfHandle != DesignOfHandle3LD.Knob && filterResult.DesignOfHandle != DesignOfHandle3LD.Rotary && filterResult.DesignOfHandle != DesignOfHandle3LD.None)
                {
                    testResult = false;
                }
            }

            return MapToFilterTestResult(expectedResult, testResult, resultCorrectType);
        }

        #endregion
    }
}
