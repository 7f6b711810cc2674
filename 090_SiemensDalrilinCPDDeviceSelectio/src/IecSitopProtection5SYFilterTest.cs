/*
 * Generates test inputs for the Sitop 5SY protection filter and judges each returned device
 * against them. CheckAllInputCombinations prepares the filter, a result template and the input
 * template, then passes them to the base overload under the name "IecSitopProtection5SY".
 * CreateInputArgs builds every combination of Sitop MLFB, temperature, voltage, breaking capacity
 * and poles. Any template value that is already set pins that dimension to a single value.
 * HasExpectedDeviceProperties works out whether a device should exist for the input's voltage,
 * current, short-circuit level and pole setup, then checks the returned device's ratings, pole
 * count, temperature and membership in the Sitop's device list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Filter test implementation for the Industrial Design IEC 5SY protection unit of the Sitop System
    /// </summary>
    public class IecSitopProtection5SYFilterTest : SitopProtectionFilterTest
    {
        /// <inheritdoc/>
        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            // A fresh filter is created on each run, and the same DoUnitTest flag is given to both
            // the filter and this test.
            DeviceFilter = new IecSitopProtection5SYFilter();
            DeviceFilter.DoUnitTest = doUnitTest;
            DoUnitTest = doUnitTest;

            // The template result has an empty MLFB and Poles.None.
            ResultTemplate = new Base5SYFilterResult("", 40, Poles.None);

            //For the unit test.
            if (
                inputArgsTemplate is SitopProtectionFilterInputArgs inputArgsSitop)
            {
                // Setting the voltage to 0 makes CreateInputArgs sweep 400 and 500 instead of
                // pinning one voltage. This changes the caller's template object.
                inputArgsSitop.Voltage = new IecNetVoltage(0);
            }

            CheckAllInputCombinations(services, inputArgsTemplate, "IecSitopProtection5SY");
        }

        /// <inheritdoc/>
        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            // No boundary cases are generated here, so both counters stay at zero.
            boundaryFail = 0;
            boundaryOk = 0;

            List<BaseInputArgs> inputs = new List<BaseInputArgs>();
            if (inputArgsTemplate == null)
            {
                // A null template is replaced by a new instance so that the type check below still
                // holds and the loops still run.
                inputArgsTemplate = new SitopProtectionFilterInputArgs();
            }

            DeviceDataSitop deviceDataSitop = new DeviceDataSitop();
            if (inputArgsTemplate is SitopProtectionFilterInputArgs sitopProtectionInputs)
            {
                // One set of combinations is built per Sitop MLFB key of m_MlfbToProtDevs. The
                // same dictionary is used later to validate the returned device.
                foreach (KeyValuePair<string, IList<string>> mlfbToProtDev in m_MlfbToProtDevs)
                {
                    IList<int> temperatures = new List<int>() { 40, 50, 60 };
                    // A positive template temperature replaces the default list { 40, 50, 60 }
                    // with that single value.
                    if (sitopProtectionInputs.TemperatureInsidePanel > 0)
                    {
                        temperatures = [sitopProtectionInputs.TemperatureInsidePanel];
                    }

                    foreach (int temperature in temperatures)
                    {
                        // Only 400 and 500 are swept here; there is no 690, unlike the 3RV test.
                        IList<int> voltages = [400, 500];
                        if ((int)sitopProtectionInputs.Voltage > 0)
                        {
                            voltages = [(int)sitopProtectionInputs.Voltage];
                        }

                        foreach (int voltage in voltages)
                        {
                            // These short-circuit currents are in A and are the same for every
                            // voltage. A pinned template value is cast to int, so a fraction is
                            // dropped.
                            IList<int> breakingCapacityIkmaxs = [10000, 30000, 50000, 70000, 100000];
                            if (sitopProtectionInputs.Ikmax3Pole > 0)
                            {
                                breakingCapacityIkmaxs = [(int)sitopProtectionInputs.Ikmax3Pole];
                            }

                            foreach (int breakingCapacityIkmax in breakingCapacityIkmaxs)
                            {
                                // Poles.None expands to all five pole variants. No connection type
                                // is set on the inputs built below.
                                IList<Poles> sitopPoles = sitopProtectionInputs.Poles == Poles.None
                                    ? [Poles.One, Poles.Two, Poles.TWO_OF_THREE, Poles.Three, Poles.Four]
                                    : [sitopProtectionInputs.Poles];
                                foreach (Poles poles in sitopPoles)
                                {
                                    double sitopRedRatedCurrent = deviceDataSitop.GetRatedCurrent(mlfbToProtDev.Key, voltage, poles);
                                    // Combinations for which the Sitop data gives no positive
                                    // rated current are dropped, so the number of inputs depends
                                    // on the Sitop data.
                                    if (sitopRedRatedCurrent > 0)
                                    {
                                        SitopProtectionFilterInputArgs inputs1 = new SitopProtectionFilterInputArgs();
                                        inputs1.SitopMlfb = mlfbToProtDev.Key;
                                        inputs1.ProtectionDeviceType = ProtectionDeviceType;
                                        inputs1.Voltage = new IecNetVoltage(voltage);
                                        inputs1.RatedCurrent = sitopRedRatedCurrent;
                                        inputs1.Ikmax3Pole = breakingCapacityIkmax;

                                        double ik1 = 0;
                                        double ik2 = 0;
                                        // Ikmax1Pole is derived from the three-pole value at the
                                        // given voltage, and the filter uses it for one- and
                                        // two-pole inputs.
                                        IkIec.CalculateIksAtInfeed((int)inputs1.Voltage, inputs1.Ikmax3Pole, ref ik1, ref ik2, out _, out _);
                                        inputs1.Ikmax1Pole = ik1;
                                        inputs1.TemperatureInsidePanel = temperature;
                                        inputs1.Poles = poles;
                                        inputs1.Standard = NetStandard.IEC;

                                        inputs.Add(inputs1);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return inputs;
        }

        /// <inheritdoc/>
        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs,
            IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {
            if (inputArgs is not SitopProtectionFilterInputArgs args)
            {
                // Any input that is not SitopProtectionFilterInputArgs, including null, is
                // rejected with ArgumentNullException.
                throw new ArgumentNullException(nameof(inputArgs));
            }

            bool expectInResult = true;
            // A device is expected only up to 400 V, 80 A and 70000 A, each limit inclusive. So
            // every 500 V input and every 100000 A input is counted as not expected.
            if ((int)args.Voltage > 400
                || args.RatedCurrent > 80
                || args.Ikmax3Pole > 70000)
            {
                expectInResult = false;
            }

            DeviceDataSitop deviceDataSitop = new DeviceDataSitop();
            // The Sitop's own pole count decides which input pole settings can be served.
            int sitopPoles = deviceDataSitop.GetNumberOfPoles(args.SitopMlfb);
            if (sitopPoles == 3 && args.Poles != Poles.Three && args.Poles != Poles.Four)
            {
                expectInResult = false; //3 Pole Sitop is intended for 400V applications, so this test parameter can be excluded.
            }
            else if (sitopPoles != 3 && args.Poles != Poles.One && args.Poles != Poles.Two)
            {
                // For a Sitop that is not three-pole, only One and Two are expected. TWO_OF_THREE
                // is also accepted when the Sitop is two-phase capable; Three and Four are never
                // expected here.
                if (!deviceDataSitop.IsTwoPhaseCapable(args.SitopMlfb) || args.Poles != Poles.TWO_OF_THREE)
                {
                    expectInResult = false;
                }
            }

            bool resultContainsNoErrors = true;
            // Only a Base5SYFilterResult counts as valid; a null result or any other type skips
            // all property checks.
            bool isValidResult = result is Base5SYFilterResult;
            if (!isValidResult)
            {
                //Result must not be null for an existing 5SY, except if 5SY does not fit for application.
                resultContainsNoErrors = false;
            }
            else
            {
                Base5SYFilterResult filterResult = (Base5SYFilterResult)result;
                // One- and two-pole inputs are checked against a reduced voltage and the one-pole
                // current. For example, 400 / 1.74 gives about 229.9, so a device rated 230
                // passes.
                if (args.Poles == Poles.One || args.Poles == Poles.Two)
                {
                    // Check whether result has sufficient voltage
                    if (filterResult.Voltage < (int)args.Voltage / 1.74)
                    {
                        resultContainsNoErrors = false;
                    }

                    // Check whether result has sufficient breaking capacity (held in kA)
                    if (filterResult.BreakingCapacityIcuIec60947 * 1000 < args.Ikmax1Pole)
                    {
                        resultContainsNoErrors = false;
                    }
                }
                else
                {
                    // Check whether result has sufficient voltage
                    if (filterResult.Voltage < (int)args.Voltage)
                    {
                        resultContainsNoErrors = false;
                    }

                    // Check whether result has sufficient breaking capacity (held in kA)
                    if (filterResult.BreakingCapacityIcuIec60947 * 1000 < args.Ikmax3Pole)
                    {
                        resultContainsNoErrors = false;
                    }
                }
                // Check whether result has sufficient rated current
                if (filterResult.RatedCurrent < args.RatedCurrent)
                {
                    resultContainsNoErrors = false;
                }

                // The accepted device pole counts depend on the input poles: one-pole inputs take
                // 1, 2 or 3; Two and TWO_OF_THREE take only 2; Three takes only 3.
                switch (args.Poles)
                {
                    case Poles.One:
                        // Check for 1 phase infeeds: 1-, 2- and 3-pole-devices are allowed
                        if (filterResult.NumberOfPoles != 1 && filterResult.NumberOfPoles != 2 && filterResult.NumberOfPoles != 3)
                        {
                            resultContainsNoErrors = false;
                        }
                        break;
                    case Poles.TWO_OF_THREE:
                        // Check for 2 phase infeeds: only 2-pole-devices allowed
                        if (filterResult.NumberOfPoles != 2)
                        {
                            resultContainsNoErrors = false;
                        }
                        break;
                    case Poles.Three:
                        // Check for 3 phase infeeds: only 3-pole-devices allowed
                        if (filterResult.NumberOfPoles != 3)
                        {
                            resultContainsNoErrors = false;
                        }
                        break;
                    case Poles.Two:
                        // Check for two pole infeeds: only 2-pole-devices allowed
                        if (filterResult.NumberOfPoles != 2)
                        {
                            resultContainsNoErrors = false;
                        }
                        break;
                    case Poles.Four:
                        // A four-pole input requires a four-pole device.
                        if (filterResult.NumberOfPoles != 4)
                        {
                            resultContainsNoErrors = false;
                        }
                        break;
                    default:
                        // Poles.None and any other value mark the result as erroneous.
                        resultContainsNoErrors = false;
                        break;
                }

                // Check whether result has sufficient temperature
                if (filterResult.AmbientTemperatureMax < args.TemperatureInsidePanel)
                {
                    // The device's maximum ambient temperature must reach the panel temperature;
                    // an equal value passes.
                    resultContainsNoErrors = false;
                }

                //Check whether result has the correct protection type from Sitop configuration
                IList<string> protDevs;
                bool validResult = false;
                // The returned MLFB must belong to the protection device list of the Sitop MLFB. A
                // Sitop MLFB that is not in the dictionary leaves the result invalid.
                if (m_MlfbToProtDevs.TryGetValue(args.SitopMlfb, out protDevs))
                {
                    if (protDevs.Contains(filterResult.Mlfb))
                    {
                        validResult = true;
                    }
                    else //Special case for MUM compatibility because of packaging the mlfbs in DATA
                    {
                        //Check if any "compatible" protection device exists
                        foreach (string protDev in protDevs)
                        {
                            // Only list entries starting with "5SY", in any letter case, take part
                            // in the relaxed comparison.
                            if (protDev.StartsWith("5SY", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The character at index 3 becomes the regex wildcard ".", so an
                                // MLFB that differs from the entry only at that position matches.
                                // The match is not anchored, so the pattern may also occur
                                // anywhere inside the returned MLFB.
                                string impCheckMlfb = protDev.Remove(3, 1).Insert(3, ".");
                                if (System.Text.RegularExpressions.Regex.IsMatch(filterResult.Mlfb, impCheckMlfb))
                                {
                                    validResult = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (!validResult)
                {
                    // A device outside the Sitop's list marks the result as erroneous, even if all
                    // rated values fit.
                    resultContainsNoErrors = false;
                }
            }
            //Mapping results
            return MapToFilterTestResult(expectInResult, resultContainsNoErrors, isValidResult);
        }
    }
}
