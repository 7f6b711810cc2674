/*
 * Generates test inputs for the Sitop 3RV protection filter and judges each returned device
 * against them. CheckAllInputCombinations prepares the filter, a result template and the input
 * template, then passes them to the base overload under the name "IecSitopProtection3RV".
 * CreateInputArgs builds every combination of Sitop MLFB, temperature, voltage, breaking capacity,
 * connection type and poles. Any template value that is already set pins that dimension to a
 * single value. HasExpectedDeviceProperties decides whether a device should exist for an input and
 * whether the returned one meets it, and folds both answers into MapToFilterTestResult.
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
    /// Filter test implementation for the 3RV protection unit of the IEC Sitop System
    /// </summary>
    public class IecSitopProtection3RVFilterTest : SitopProtectionFilterTest
    {
        /// <inheritdoc/>
        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
        {
            // A fresh filter is created on each run, and the same DoUnitTest flag is given to both
            // the filter and this test.
            DeviceFilter = new IecSitopProtection3RVFilter();
            DeviceFilter.DoUnitTest = doUnitTest;
            DoUnitTest = doUnitTest;
            
            ResultTemplate = new Base3RVFilterResult("", 40, Poles.Three, 3);
            
            //For the unit test.
            if (
                inputArgsTemplate is SitopProtectionFilterInputArgs inputArgsSitop)
            {
                // Setting the voltage to 0 makes CreateInputArgs sweep its whole voltage list
                // instead of pinning one value. This changes the caller's template object.
                inputArgsSitop.Voltage = new IecNetVoltage(0);
            }
            
            CheckAllInputCombinations(services, inputArgsTemplate, "IecSitopProtection3RV");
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
                        IList<int> voltages = [400, 500, 690];
                        // This only applies when the template voltage is positive. After
                        // CheckAllInputCombinations it is 0, so 400, 500 and 690 are all tried.
                        if ((int)sitopProtectionInputs.Voltage > 0)
                        {
                            voltages = [(int)sitopProtectionInputs.Voltage];
                        }

                        foreach (int voltage in voltages)
                        {
                            // The breaking capacities come from DeviceData3RV per voltage, and a
                            // pinned 230 uses the 240 V list. Any voltage without its own list,
                            // for example a pinned 600, gets the single value 2000.
                            IList<int> availableBreakingCapacity = voltage switch
                            {
                                230 => DeviceData3RV.AvailableBreakingCapacitiesAt240V,
                                400 => DeviceData3RV.AvailableBreakingCapacitiesAt400V,
                                500 => DeviceData3RV.AvailableBreakingCapacitiesAt500V,
                                690 => DeviceData3RV.AvailableBreakingCapacitiesAt690V,
                                _ => [2000],
                            };


                            IList<int> breakingCapacityIkmaxs = availableBreakingCapacity;
                            if (sitopProtectionInputs.Ikmax3Pole > 0)
                            {
                                // A pinned Ikmax3Pole is cast to int, so a fraction is dropped;
                                // for example, 10500.7 becomes 10500.
                                breakingCapacityIkmaxs = [(int)sitopProtectionInputs.Ikmax3Pole];
                            }

                            foreach (int breakingCapacityIkmax in breakingCapacityIkmaxs)
                            {
                                // A ConnectionType of 0 counts as unset, and then both spring and
                                // screw terminals are tried.
                                IList<ConnectionType> connectionTypes = sitopProtectionInputs.ConnectionType == 0
                                    ? [ConnectionType.SpringTypeTerminal, ConnectionType.ScrewTerminal]
                                    : [sitopProtectionInputs.ConnectionType];
                                foreach (ConnectionType connectionType in connectionTypes)
                                {
                                    // Poles.None counts as unset and expands to all five pole
                                    // variants.
                                    IList<Poles> sitopPoles = sitopProtectionInputs.Poles == Poles.None
                                        ? [Poles.One, Poles.Two, Poles.TWO_OF_THREE, Poles.Three, Poles.Four]
                                        : [sitopProtectionInputs.Poles];
                                    foreach (Poles poles in sitopPoles)
                                    {
                                        double sitopRedRatedCurrent = deviceDataSitop.GetRatedCurrent(mlfbToProtDev.Key, voltage, poles);
                                        // Combinations for which the Sitop data gives no positive
                                        // rated current are dropped, so the number of inputs
                                        // depends on the Sitop data, not just on the list sizes.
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
                                            // Ikmax1Pole is derived from the three-pole value at
                                            // the given voltage. The second current and the other
                                            // outputs are discarded.
                                            IkIec.CalculateIksAtInfeed((int)inputs1.Voltage, inputs1.Ikmax3Pole, ref ik1, ref ik2, out _, out _);
                                            inputs1.Ikmax1Pole = ik1;
                                            inputs1.TemperatureInsidePanel = temperature;
                                            inputs1.Poles = poles;
                                            inputs1.Standard = NetStandard.IEC;
                                            inputs1.ConnectionType = connectionType;

                                            inputs.Add(inputs1);
                                        }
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
            // A device is expected unless the voltage is above 690, the rated current above 1000
            // or the temperature above 70; each limit is exclusive.
            if ((int)args.Voltage > 690
                || args.RatedCurrent > 1000
                || args.TemperatureInsidePanel > 70)
            {
                expectInResult = false;
            }

            DeviceDataSitop deviceDataSitop = new DeviceDataSitop();
            // The same Sitop checks as the filter are repeated here. Unlike in the filter, the
            // phase check below runs even when this one fails, and either failure alone clears the
            // expectation.
            if (deviceDataSitop.CheckSitopForFeeder(args.SitopMlfb, args.Voltage, args.Poles, args.TemperatureInsidePanel, args.InstallationAltitude).HasFailureReason)
            {
                expectInResult = false;
            }

            if (deviceDataSitop.CheckPhaseConnection(args.SitopMlfb, args.Poles).HasFailureReason)
            {
                expectInResult = false;
            }

            // The expectation is also cleared when no 3RV search space can be built. This search
            // space uses the pattern "^3RV2" and null services.
            if (deviceDataSitop.CreateMlfbSearchSpace3RV(args.SitopMlfb, args.Poles, "^3RV2", null).Count == 0)
            {
                expectInResult = false;
            }

            bool resultContainsNoErrors = true;
            // Only a Base3RVFilterResult counts as valid; a null result or any other type makes
            // isValidResult false and skips all property checks.
            bool isValidResult = result is Base3RVFilterResult;
            if (!isValidResult)
            {
                //Result must not be null for an existing 3RV, except if 3RV does not fit for application.
                resultContainsNoErrors = false;
            }
            else
            {
                Base3RVFilterResult filterResult = (Base3RVFilterResult)result;
                // Check whether result has sufficient voltage
                if (filterResult.Voltage < (int)args.Voltage)
                {
                    resultContainsNoErrors = false;
                }

                // Check whether result has sufficient rated current
                if (filterResult.RatedCurrent < args.RatedCurrent)
                {
                    resultContainsNoErrors = false;
                }

                // Check whether result has sufficient breaking capacity
                if (filterResult.BreakingCapacityIcu < args.Ikmax3Pole)
                {
                    resultContainsNoErrors = false;
                }

                // This mirrors the filter's mapping: ScrewTerminal gives ScrewConnection, and
                // every other value gives SpringTypeTerminal.
                var connectionTypeFromFilterInputs = args.ConnectionType == ConnectionType.ScrewTerminal
                    ? ConnectionTypeMainCircuit3VA.ScrewConnection : ConnectionTypeMainCircuit3VA.SpringTypeTerminal;

                // Check whether result has sufficient connection type
                if (filterResult.ConnectionTypeMainCircuit != connectionTypeFromFilterInputs)
                {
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
                            // Only list entries starting with "3RV", in any letter case, take part
                            // in the relaxed comparison.
                            if (protDev.StartsWith("3RV", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // The character at index 10 is replaced by "2", and the result is
                                // used as a regular expression that may match anywhere in the
                                // returned MLFB. An entry shorter than 11 characters makes Remove
                                // throw ArgumentOutOfRangeException.
                                string impCheckMlfb = protDev.Remove(10, 1).Insert(10, "2");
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
