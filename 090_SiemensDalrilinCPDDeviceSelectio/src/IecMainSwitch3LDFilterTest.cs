/*
 * Runs an exhaustive test of the IEC main-switch filter for 3LD2 devices.
 * CheckAllInputCombinations sets up the filter, the unit-test flag and an empty result template,
 * then calls the base overload under the "MainSwitch3LD2" label. CreateInputArgs builds the input
 * grid from default values, or from values the template fixes. HasExpectedDeviceProperties judges
 * one input and result pair. It predicts from the DeviceData3LD limits whether a device should be
 * found, checks the result's properties, and passes both verdicts with a type check to
 * MapToFilterTestResult.
 */
using System;
using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Logger;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecMainSwitch3LDFilterTest : MainSwitchFilterTest
    {
        #region Overrides of BaseFilterTest

        /// <summary>
        /// Sets up the IEC 3LD filter and result template, then runs the shared combination check
        /// labelled "MainSwitch3LD2".
        /// </summary>
        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            // A new filter is created for each run. The unit-test flag is copied onto both the
            // filter and this test so they agree. All three fields are set before the base
            // overload is called.
            DeviceFilter = new IecMainSwitch3LDFilter();
            DeviceFilter.DoUnitTest = DoUnitTest = doUnitTest;
            ResultTemplate = new Iec3LDFilterResult(string.Empty);
            CheckAllInputCombinations(services, inputArgsTemplate, "MainSwitch3LD2");
        }

        /// <summary>
        /// Builds the cartesian product of seven dimensions: voltage, rated current, Ikmax3Pole,
        /// panel temperature, poles, switch type and color. A dimension the template sets (a
        /// positive number, or an enum other than None or Standard) shrinks to that single value.
        /// Both boundary counters are always returned as zero. With nothing set, the grid holds 2 ×
        /// (n + 3) × 3 × 2 × 3 × 2 × 2 = 144 × (n + 3) inputs, where n is the length of
        /// AvailableRatedCurrentsIecAc23.
        /// </summary>
        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate,
            out int boundaryFail, out int boundaryOk)
        {
            boundaryFail = 0;
            boundaryOk = 0;

            IList<BaseInputArgs> inputArgs = new List<BaseInputArgs>();
            // A null template is treated as an empty one, so every dimension uses its default
            // values.
            if (inputArgsTemplate == null)
            {
                inputArgsTemplate = new MainSwitch3LDFilterInputArgs();
            }

            // A template of any other type skips generation entirely, so an empty list is
            // returned.
            if (inputArgsTemplate is MainSwitch3LDFilterInputArgs template)
            {
                //test of boundaries only for combinations that makes sense in PSD Tool
                IList<int> voltageValues = new[] { 400, 500};
                // A positive template voltage, e.g. 400, limits the whole run to that one voltage.
                if ((int)template.Voltage > 0)
                {
                    voltageValues = new[] { (int)template.Voltage };
                }

                //test of boundaries only for combinations that makes sense in PSD Tool
                IList<double> normalRatedCurrentValues = new List<double>(DeviceData3LD.AvailableRatedCurrentsIecAc23);
                // The catalogue currents were copied into a new list first. Inserting 5 A here and
                // appending 250 A and 300 A below therefore leave DeviceData3LD's own list
                // untouched.
                normalRatedCurrentValues.Insert(0, 5.0); //test lower boundary
                normalRatedCurrentValues.Add(250.0);
                normalRatedCurrentValues.Add(300.0);
                IList<double> ratedCurrentValues;
                // A positive template current replaces the whole extended list, including the 5,
                // 250 and 300 A values.
                if (template.RatedCurrent > 0)
                {
                    ratedCurrentValues = new[] { template.RatedCurrent };
                }
                else
                {
                    ratedCurrentValues = normalRatedCurrentValues;
                }

                IList<double> shortCircuitCurrentValues = new List<double>() { 6000.0, 50000.0, 100000.0 };
                if (template.Ikmax3Pole > 0)
                {
                    shortCircuitCurrentValues = new[] { template.Ikmax3Pole };
                }

                IList<int> temperatureValues = new List<int>() { 55, 60 }; // temperature for IEC
                if (template.TemperatureInsidePanel > 0)
                {
                    temperatureValues = new[] { template.TemperatureInsidePanel };
                }

                IList<Poles> polesValues = new List<Poles>() { Poles.Four, Poles.One, Poles.OnePlusNeutral };
                if (template.Poles != Poles.None)
                {
                    polesValues = new[] { template.Poles };
                }

                IList<SwitchType3LD> switchValues = new List<SwitchType3LD>() { SwitchType3LD.FrontMounted, SwitchType3LD.FloorMountingDirectDrive };
                if (template.SwitchType != SwitchType3LD.None)
                {
                    switchValues = new[] { template.SwitchType };
                }

                IList<Color3LD> colorValues = new List<Color3LD> { Color3LD.Black, Color3LD.Grey };
                // Color3LD.Standard counts as unset. A template with Standard therefore tries both
                // Black and Grey, while any other template color is used alone.
                if (template.Color != Color3LD.Standard)
                {
                    colorValues = new[] { template.Color };
                }

                // The nesting fixes the order of the list: color varies fastest and voltage
                // slowest.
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
                                        var args = new MainSwitch3LDFilterInputArgs
                                        {
                                            Voltage = new IecNetVoltage(voltageValue),
                                            RatedCurrent = ratedCurrent,
                                            Ikmax3Pole = current,
                                        };
                                        double ik1 = 0.0;
                                        double ik1Corr = 0.0;
                                        // Ikmax1Pole is not varied on its own. It is derived from
                                        // the voltage and Ikmax3Pole via
                                        // IkIec.CalculateIksAtInfeed, and only the first ref
                                        // result is kept; ik1Corr and the two out values are
                                        // dropped.
                                        IkIec.CalculateIksAtInfeed((int)args.Voltage, args.Ikmax3Pole, ref ik1, ref ik1Corr, out _, out _, null);
                                        args.Ikmax1Pole = ik1;
                                        args.TemperatureInsidePanel = temperature;
                                        args.Poles = poles;
                                        args.SwitchType = switchValue;
                                        args.Color = color;
                                        // Every generated input is marked IEC, whatever standard
                                        // the template carried.
                                        args.Standard = NetStandard.IEC;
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
        /// Returns MapToFilterTestResult over three flags: whether a device was expected, whether
        /// the result passed every check, and whether it had the Iec3LDFilterResult type.
        /// </summary>
        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {
            // Any input that is not MainSwitch3LDFilterInputArgs throws, and so does null, because
            // a null reference never matches the type pattern.
            if (!(inputArgs is MainSwitch3LDFilterInputArgs args))
            {
                throw new ArgumentNullException(nameof(inputArgs));
            }

            var expectedResult = true;
            // A device is expected only when voltage, rated current, Ikmax3Pole and panel
            // temperature stay within the DeviceData3LD limits (equal values pass) and poles are
            // One or OnePlusNeutral. For example, every Poles.Four input is expected to find
            // nothing.
            if ((int)args.Voltage > DeviceData3LD.MaximumVoltageIec ||
                args.RatedCurrent > DeviceData3LD.MaximumRatedCurrentIec ||
                (args.Poles != Poles.One && args.Poles != Poles.OnePlusNeutral) ||
                args.Ikmax3Pole > DeviceData3LD.MaximumShortCircuitCurrentIec ||
                args.TemperatureInsidePanel > DeviceData3LD.MaximumAmbientTemperature)
            {
                expectedResult = false;
            }

            var testResult = true;
            // A result of the wrong type fails without any of its properties being inspected.
            var resultCorrectType = result is Iec3LDFilterResult;
            if (!resultCorrectType)
            {
                testResult = false;
            }
            else
            {
                // Each check below can only clear testResult and none sets it back, so a single
                // failed property fails the whole result.
                var filterResult = (Iec3LDFilterResult)result;

                //mustHaves
                if (filterResult.RatedCurrent < args.RatedCurrent)
                {
                    testResult = false;
                }
                // The conditional short-circuit rating with fuse must be at least the requested
                // Ikmax3Pole.
                if (filterResult.ConditionalShortCircuitCurrentWithFuse < args.Ikmax3Pole)
                {
                    testResult = false;
                }
                // The fuse must carry at least the input current, and the let-through current and
                // energy must both be positive.
                if (filterResult.RatedCurrentOfFuse < args.RatedCurrent || filterResult.LetThroughCurrentWithFuse <= 0.0 || filterResult.LetThroughEnergyWithFuse <= 0.0)
                {
                    testResult = false;
                }

                // The order number must start with 3LD2 in any letter case. The device must be a
                // fixed-mounted main switch with no special product features.
                if (!filterResult.Mlfb.StartsWith("3LD2", StringComparison.InvariantCultureIgnoreCase) ||
                    (filterResult.Application != Application3LD.MainSwitch && filterResult.Application != Application3LD.MainSwitch) ||
                    !filterResult.SuitableForMainSwitch || !filterResult.SpecialProductFeatures.IsNullOrEmpty() || filterResult.MountingType != MountingType3LD.FixedMounted)
                {
                    testResult = false;
                }
                // Switch type, pole count and color must equal the input value, not merely be one
                // of the allowed values.
                if (filterResult.SwitchType != args.SwitchType ||
                    filterResult.SwitchType != SwitchType3LD.FrontMounted && filterResult.SwitchType != SwitchType3LD.FloorMountingDirectDrive)
                {
                    testResult = false;
                }
                if (filterResult.NumberOfPoles != BaseDeviceData.GetNumberOfPoles(args.Poles) ||
                    filterResult.NumberOfPoles < 3 && filterResult.NumberOfPoles > 4)
                {
                    testResult = false;
                }
                if (filterResult.Color != args.Color ||
                    filterResult.Color != Color3LD.Black && filterResult.Color != Color3LD.Grey)
                {
                    testResult = false;
                }
                // Handle design and handle mounting are each accepted in either of two forms,
                // whatever the inputs were.
                if (filterResult.DesignOfHandle != DesignOfHandle3LD.Knob && filterResult.DesignOfHandle != DesignOfHandle3LD.Rotary)
                {
                    testResult = false;
                }

                if (filterResult.MountingOfHandle != MountingOfHandle3LD.FourHole && filterResult.MountingOfHandle != MountingOfHandle3LD.CenterHole)
                {
                    testResult = false;
                }
            }

            // The three flags are combined by the base class into the reported outcome.
            return MapToFilterTestResult(expectedResult, testResult, resultCorrectType);
        }

        #endregion
    }
}
