/*
 * Checks the results of IecSinamicsProtection3RVFilter against fixed input sets and against
 * catalogue data from DeviceData3RV. CheckAllInputCombinations sets up the filter, its unit-test
 * flag and a result template, and forces a SinamicsProtectionFilterInputArgs template's voltage to
 * zero. It then runs the inherited combination check and writes out the shared map, both under the
 * tag "IecSinamicsProtection3RV". CreateTestData hands the static FailTestData and OkTestData
 * lists, the map and one "^3RV2" pattern to the inherited builder. HasExpectedDeviceProperties
 * takes three flags from the inherited check and can only lower two of them. The static map
 * m_IecVfdTo3RVs is the state these methods share.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using System;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Derives from SinamicsProtectionFilterTest and fills in its three overridable steps for the
    /// 3RV breaker case under IEC. The class declares no instance fields of its own; its field and
    /// both data lists are static. Every instance therefore sees the same test lists and the same
    /// map, and a map filled through one instance is what the next instance starts with.
    /// </summary>
    public class IecSinamicsProtection3RVFilterTest : SinamicsProtectionFilterTest
    {
        /// <summary>
        /// Maps each string key to a list of strings. As a static reference field it starts out
        /// null and stays null until one of the calls that take it by ref assigns it.
        /// CreateTestData and WriteSearchedSinamics both receive it by ref, while the inherited
        /// check in HasExpectedDeviceProperties only receives its current reference. Whatever it
        /// holds after one run is still there when another run starts in the same process, unless a
        /// by-ref call replaces it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<string>> m_IecVfdTo3RVs;

        /// <summary>
        /// Entry point for one test run, and the order of its steps matters. DeviceFilter, both
        /// DoUnitTest flags and ResultTemplate are all assigned before the inherited overload is
        /// called, so they are in place for that run. The map is written only after that run
        /// returns. A null services is accepted here because Backend is read through ?., so the
        /// filter is then constructed with a null backend. What the filter does with a null backend
        /// is decided by its own constructor.
        /// </summary>
        public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate,
            bool doUnitTest)
        {
            // A new filter is created on every call and replaces whatever DeviceFilter held from
            // an earlier run, so no filter object carries over between runs of this method.
            DeviceFilter = new IecSinamicsProtection3RVFilter(services?.Backend);
            // The same doUnitTest value goes to the filter here and to this test object on the
            // next line, so the two hold the same setting for the run.
            DeviceFilter.DoUnitTest = doUnitTest;
            // This object's DoUnitTest is assigned only in this method within this class, so code
            // paths that never call it keep whatever value the flag already had.
            DoUnitTest = doUnitTest;
            // The template is rebuilt on each call from fixed arguments: an empty string, 40,
            // Poles.Three and 3. It is assigned before the inherited overload is called, so it is
            // already set when that run begins.
            ResultTemplate = new Base3RVFilterResult("", 40, Poles.Three, 3);
            // Only a SinamicsProtectionFilterInputArgs template gets its voltage changed. Any
            // other BaseInputArgs type, and a null template, fails the is pattern and passes on
            // unchanged.
            if (inputArgsTemplate is SinamicsProtectionFilterInputArgs sinamicsProtectionFilterInputArgs)
            {
                // This writes into the caller's template object, because
                // SinamicsProtectionFilterInputArgs is a reference type (it is used with as).
                // After the method returns, the template still carries IecNetVoltage(0), and a
                // caller that reuses the same template for another test will see that zero
                // voltage.
                sinamicsProtectionFilterInputArgs.Voltage = new IecNetVoltage(0);
            }

            // Calls the three-argument overload inherited from the base with the tag
            // "IecSinamicsProtection3RV". WriteSearchedSinamics on the next line uses the
            // identical tag, so changing one string without the other would put the two outputs
            // under different names.
            CheckAllInputCombinations(services, inputArgsTemplate, "IecSinamicsProtection3RV");
            // Runs after the combination check, so it receives the map in whatever state that
            // check left it. The field is passed by ref, so this call may also replace
            // m_IecVfdTo3RVs itself, and any later call in this class then uses the new reference.
            WriteSearchedSinamics("IecSinamicsProtection3RV", ref m_IecVfdTo3RVs);
        }

        /// <summary>
        /// Builds the test cases for one run through the inherited overload. That overload produces
        /// the two out counts, boundaryFail and boundaryOk, and they reach the caller unchanged.
        /// This override only chooses the inputs and adds no logic of its own.
        /// </summary>
        public override System.Collections.Generic.IList<BaseFilterTest.TestData> CreateTestData(
            BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            // The fail list comes first and the ok list second, matching the overload's parameter
            // order. The map goes in by ref, so building test data may fill or replace
            // m_IecVfdTo3RVs before HasExpectedDeviceProperties reads it. The single pattern
            // "^3RV2" is passed in a one-element array, and every expected string in OkTestData
            // begins with 3RV2, so the two agree.
            return CreateTestData(inputArgsTemplate, FailTestData, OkTestData, ref m_IecVfdTo3RVs,
                new string[1] { "^3RV2" },
                out boundaryFail, out boundaryOk);
        }

        /// <summary>
        /// Decides whether one filter result matches what the test data expects and folds the
        /// outcome into a DeviceFilterTestResult. expectedResults is not read in this method; it is
        /// only passed on to the inherited check. The work runs in three stages: the inherited
        /// check, an adjustment from the first failure reason, and catalogue comparisons for a
        /// Base3RVFilterResult.
        /// </summary>
        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs,
            IDeviceFilterResult result, SelectionFailureReasons failureReasons,
            System.Collections.Generic.IList<string> expectedResults)
        {
            // Because this uses as, a null inputArgs and any other BaseInputArgs type both end up
            // as null and reach the same throw below.
            SinamicsProtectionFilterInputArgs sinamicsProtectionFilterInputArgs = inputArgs as SinamicsProtectionFilterInputArgs;
            // This is the only guard in the method. result and failureReasons are not checked at
            // this point; each gets its own null handling further down.
            if (sinamicsProtectionFilterInputArgs == null)
            {
                // Throws InvalidOperationException with the text "inputArgs" as its message, not
                // an argument exception, so a caller that catches only argument exceptions will
                // not catch it. Nothing else in the method runs for such input.
                throw new InvalidOperationException("inputArgs");
            }

            // The base check runs first and supplies all three flags, using the shared map.
            // Everything after this call can only lower deviceExpected and hasExpectedProperties, never raise them, and
            // hasResults reaches the result unchanged.
            HasExpectedDeviceProperties(sinamicsProtectionFilterInputArgs, m_IecVfdTo3RVs, result, failureReasons,
                expectedResults, out var deviceExpected, out var hasExpectedProperties, out var hasResults);
            // The null test on failureReasons comes first and && short-circuits, so
            // HasFailureReason is never read on a null object. The index into Reasons relies on
            // HasFailureReason being true only when Reasons holds at least one entry.
            if (failureReasons != null && failureReasons.HasFailureReason)
            {
                // Only the first failure reason is examined. If it is ConnectionTypeNotSupported,
                // deviceExpected becomes false whatever the base call set. Any other first reason leaves
                // deviceExpected as it was, and later reasons in the list are ignored. A null
                // failureReasons, or one without a failure reason, skips this step.
                deviceExpected = (failureReasons.Reasons[0].ReasonNoResult != ReasonNoResult.ConnectionTypeNotSupported) && deviceExpected;
            }

            // A result that is not a Base3RVFilterResult, including null, skips every property
            // check below. In that case hasExpectedProperties keeps the value the base call gave it.
            Base3RVFilterResult base3RVFilterResult = result as Base3RVFilterResult;
            // Every check inside this block looks up base3RVFilterResult.Mlfb, so each reported
            // value is compared with the catalogue entry for the device the result itself names.
            if (base3RVFilterResult != null)
            {
                // A fresh DeviceData3RV is created for each result checked, and all four lookups
                // below go through this one instance. The getters take the result's Mlfb, and the
                // breaking-capacity lookup also takes input values. The expected figures therefore
                // come from DeviceData3RV rather than from the filter under test.
                DeviceData3RV deviceData3RV = new DeviceData3RV();
                // Either of two conditions clears hasExpectedProperties: the catalogue voltage for the Mlfb
                // differs from the voltage the result reports, or the reported voltage is below
                // the int conversion of the input voltage. Equal values pass, so a breaker whose
                // voltage exactly matches the input is accepted.
                if (deviceData3RV.GetVoltage(base3RVFilterResult.Mlfb) != base3RVFilterResult.Voltage ||
                    base3RVFilterResult.Voltage < (int)sinamicsProtectionFilterInputArgs.Voltage)
                {
                    // Once cleared, hasExpectedProperties stays false. The later checks still run but cannot
                    // restore it, so one mismatch is enough to fail the property part of the
                    // result.
                    hasExpectedProperties = false;
                }

                // The catalogue rated current and the reported one must match through Equals, with
                // no tolerance applied here. The reported current must also be at least the input
                // RatedCurrent. For an input of 6.76, a reported 6.76 passes and any lower value
                // clears hasExpectedProperties.
                if (!deviceData3RV.GetRatedCurrent(base3RVFilterResult.Mlfb)
                        .Equals(base3RVFilterResult.RatedCurrent) ||
                    base3RVFilterResult.RatedCurrent < sinamicsProtectionFilterInputArgs.RatedCurrent)
                {
                    // Only the lower side is bounded by the input. A reported current above the
                    // input RatedCurrent still passes as long as it equals the catalogue value, so
                    // for an input of 6.76 a catalogue-matching 10 is accepted.
                    hasExpectedProperties = false;
                }

                // The expected breaking capacity is looked up with the input voltage cast to int
                // and the input's Poles, not the Poles.Three given to the result template. The
                // reported BreakingCapacityIcu must equal that value exactly and must be at least
                // Ikmax3Pole. With the OkTestData case of Ikmax3Pole 65000.0, a reported 55000
                // falls below it and clears the flag, while 65000 or more meets the lower bound.
                if (deviceData3RV.GetBreakingCapacityIec(base3RVFilterResult.Mlfb,
                        (int)sinamicsProtectionFilterInputArgs.Voltage,
                        sinamicsProtectionFilterInputArgs.Poles) !=
                    base3RVFilterResult.BreakingCapacityIcu ||
                    base3RVFilterResult.BreakingCapacityIcu < sinamicsProtectionFilterInputArgs.Ikmax3Pole)
                {
                    // Ikmax1Pole from the input plays no part in any check in this method;
                    // Ikmax3Pole is the only short-circuit value compared.
                    hasExpectedProperties = false;
                }

                // Turns the input connection type into the value the result must report.
                // ScrewTerminal becomes ScrewConnection, and every other value, SpringTypeTerminal
                // included, becomes LugTerminal. In the ok data, the one ScrewTerminal case must
                // therefore report ScrewConnection, and all the SpringTypeTerminal cases must
                // report LugTerminal.
                ConnectionTypeMainCircuit3VA connectionTypeMainCircuit3Va =
                    sinamicsProtectionFilterInputArgs.ConnectionType == ConnectionType.ScrewTerminal
                        ? ConnectionTypeMainCircuit3VA.ScrewConnection
                        : ConnectionTypeMainCircuit3VA.LugTerminal;
                // There are two separate comparisons. The catalogue connection type for the Mlfb
                // must equal the reported one, and the reported one must equal the value derived
                // from the input. A result that agrees with the catalogue but not with the
                // requested terminal style fails, and so does one that matches the request while
                // the catalogue lists something else.
                if (deviceData3RV.GetConnectionTypeMain(base3RVFilterResult.Mlfb) !=
                    base3RVFilterResult.ConnectionTypeMainCircuit ||
                    base3RVFilterResult.ConnectionTypeMainCircuit != connectionTypeMainCircuit3Va)
                {
                    // This is the last of the four property checks. No code after this block
                    // changes the flags before they are passed to MapToFilterTestResult.
                    hasExpectedProperties = false;
                }
            }

            // Flags are passed in the order deviceExpected, hasExpectedProperties, hasResults, the same order the base call
            // filled them.
            return MapToFilterTestResult(deviceExpected, hasExpectedProperties, hasResults);
        }

        /// <summary>
        /// Input sets paired with null in place of an expected list. Most entries start from one
        /// baseline: the SinamicsMlfb "6SL352.-.X..3-0A.0" at 400 V and 50 Hz, Poles.Three,
        /// Ikmax3Pole 30000.0, RatedCurrent 6.76, and CircuitBreaker_3RV with spring terminals
        /// under IEC. Each changes one or a few fields: device type, connection type, the drive
        /// Mlfb, SINAMICS or net voltage, SINAMICS or net frequency, pole count, standard,
        /// Ikmax3Pole, rated current, load air temperature, panel temperature or installation
        /// altitude.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<TestData> FailTestData { get; } =
            new System.Collections.Generic.List<TestData>
            {
            new (null, new SinamicsProtectionFilterInputArgs
            {
            SinamicsMlfb = "6SL352.-.X..3-0A.0",
            SinamicsVoltage = 400,
            SinamicsFrequency = 50,
            SinamicsAltitude = 1000,
            SinamicsTemperature = 40,
            AirTemperatureLoad = 40,
            ProtectionDeviceType = ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20,
            ConnectionType = ConnectionType.SpringTypeTerminal,
            Standard = NetStandard.IEC,
            Voltage = new IecNetVoltage(400),
            Poles = Poles.Three,
            Ikmax3Pole = 30000.0,
            Ikmax1Pole = 15000.0,
            RatedCurrent = 6.76,
            ElectricalPower = 3000.0,
            TemperatureInsidePanel = 40,
            InstallationAltitude = 1000,
            Frequency = 50,
            }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = default(ConnectionType),
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "7SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL3210-5BB21-1...",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 4.9,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL3210-5HB10-4UF0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 4.9,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 0,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 401,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(401),
                    Poles = Poles.Three,
                    Ikmax3Pole = 55000.0,
                    Ikmax1Pole = 55000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 501,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(690),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 690,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(690),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 0,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 61,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 49,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Six,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.OnePlusNeutral,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Four,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.None,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                    AirTemperatureLoad = 41,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.None,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.NFPA79,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.UL508,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.UL508,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(500),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Six,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.OnePlusNeutral,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Four,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 65001.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.8,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 3.3,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 71,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1001,
                    Frequency = 50,
                }),
            new (null,
                new SinamicsProtectionFilterInputArgs
                {
                SinamicsMlfb = "6SL352.-.X..3-0A.0",
                SinamicsVoltage = 400,
                SinamicsFrequency = 50,
                SinamicsAltitude = 1000,
                SinamicsTemperature = 40,
                AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000.0,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 61,
                })
            };


        /// <summary>
        /// Each entry pairs its expected strings with one input set. Several sit right beside a
        /// FailTestData value for the same drive Mlfb: RatedCurrent 3.4 and 6.76 here against 3.3
        /// and 6.8 there, 380 V against 401 V, 60 Hz against 61 and 49, and Ikmax3Pole 65000.0
        /// against 65001.0. The altitude and temperature cases here raise the SINAMICS and net
        /// fields together, while the fail list raises only one. A higher Ikmax3Pole shrinks the
        /// list: 100000.0 gives two strings where 65000.0 gives four.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<TestData> OkTestData { get; } =
            new System.Collections.Generic.List<TestData>
            {
                new (new string[4] { "3RV2031-4UA1.", "3RV2032-4UA1.", "3RV2041-4FA1.", "3RV2042-4FA1." }, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL3210-5BB23-0...",
                    SinamicsVoltage = 230,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.OnePlusNeutral,
                    Ikmax3Pole = 65000.0,
                    Ikmax1Pole = 65000.0,
                    RatedCurrent = 32,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
                new (new string[] { "3RV2021-4FA1.", "3RV2031-4UA1.", "3RV2032-4UA1.", "3RV2041-4FA1.", "3RV2042-4FA1.", "3RV2021-4PA1.", "3RV2031-4PA1.", "3RV2032-4PA1.", "3RV2021-4EA1.", "3RV2031-4EA1.", "3RV2032-4EA1.", "3RV2021-4NA1.", "3RV2021-4DA1.", "3RV2031-4DA1.", "3RV2032-4DA1.", "3RV2021-4CA1.", "3RV2021-4BA1.", "3RV2031-4BA1.", "3RV2032-4BA1." }, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL3210-5BB23-0...",
                    SinamicsVoltage = 230,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.OnePlusNeutral,
                    Ikmax3Pole = 65000.0,
                    Ikmax1Pole = 65000.0,
                    RatedCurrent = 16,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
                new (new [] { "3RV2021-4EA1.", "3RV2031-4EA1.", "3RV2031-4SA1"}, new SinamicsProtectionFilterInputArgs
                   {
                       SinamicsMlfb = "6SL3210-1PB17-4...",
                       SinamicsVoltage = 230,
                       SinamicsFrequency = 50,
                       SinamicsAltitude = 1000,
                       SinamicsTemperature = 40,
                       AirTemperatureLoad = 40,
                       ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                       ConnectionType = ConnectionType.SpringTypeTerminal,
                       Standard = NetStandard.IEC,
                       Voltage = new IecNetVoltage(400),
                       Poles = Poles.OnePlusNeutral,
                       Ikmax3Pole = 65000.0,
                       Ikmax1Pole = 65000.0,
                       RatedCurrent = 18.1,
                       ElectricalPower = 3000.0,
                       TemperatureInsidePanel = 40,
                       InstallationAltitude = 1000,
                       Frequency = 50,
                   }),
                new (new [] { "3RV2021-4EA1.", "3RV2031-4EA1.", "3RV2021-4NA1.", "3RV2021-4DA1.", "3RV2031-4DA1.", "3RV2021-4CA1.", "3RV2021-4BA1.", "3RV2031-4BA1.", "3RV2031-4TA1."}, new SinamicsProtectionFilterInputArgs
                   {
                       SinamicsMlfb = "6SL3210-1PB17-4...",
                       SinamicsVoltage = 230,
                       SinamicsFrequency = 50,
                       SinamicsAltitude = 1000,
                       SinamicsTemperature = 40,
                       AirTemperatureLoad = 40,
                       ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                       ConnectionType = ConnectionType.SpringTypeTerminal,
                       Standard = NetStandard.IEC,
                       Voltage = new IecNetVoltage(400),
                       Poles = Poles.OnePlusNeutral,
                       Ikmax3Pole = 65000.0,
                       Ikmax1Pole = 65000.0,
                       RatedCurrent = 9.1,
                       ElectricalPower = 3000.0,
                       TemperatureInsidePanel = 40,
                       InstallationAltitude = 1000,
                       Frequency = 50,
                   }),
                new (new [] { "3RV2011-4AA1.", "3RV2021-4AA1.", "3RV2031-4SA1."}, new SinamicsProtectionFilterInputArgs
                    {
                        SinamicsMlfb = "6SL352.-.X..3-0A.0",
                        SinamicsVoltage = 400,
                        SinamicsFrequency = 50,
                        SinamicsAltitude = 1000,
                        SinamicsTemperature = 40,
                        AirTemperatureLoad = 40,
                        ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                        ConnectionType = ConnectionType.SpringTypeTerminal,
                        Standard = NetStandard.IEC,
                        Voltage = new IecNetVoltage(400),
                        Poles = Poles.Three,
                        Ikmax3Pole = 55000.0,
                        Ikmax1Pole = 55000.0,
                        RatedCurrent = 6.76,
                        ElectricalPower = 3000.0,
                        TemperatureInsidePanel = 40,
                        InstallationAltitude = 1000,
                        Frequency = 50,
                    }),
                new (new [] { "3RV2011-4AA1.", "3RV2021-4AA1.", "3RV2031-4SA1.", "3RV2011-1KA1.", "3RV2021-1KA1.", "3RV2011-1JA1.", "3RV2021-1JA1.", "3RV2011-1HA1.", "3RV2021-1HA1."}, new SinamicsProtectionFilterInputArgs
                    {
                        SinamicsMlfb = "6SL352.-.X..3-0A.0",
                        SinamicsVoltage = 400,
                        SinamicsFrequency = 50,
                        SinamicsAltitude = 1000,
                        SinamicsTemperature = 40,
                        AirTemperatureLoad = 40,
                        ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                        ConnectionType = ConnectionType.SpringTypeTerminal,
                        Standard = NetStandard.IEC,
                        Voltage = new IecNetVoltage(400),
                        Poles = Poles.Three,
                        Ikmax3Pole = 55000.0,
                        Ikmax1Pole = 55000.0,
                        RatedCurrent = 3.4,
                        ElectricalPower = 3000.0,
                        TemperatureInsidePanel = 40,
                        InstallationAltitude = 1000,
                        Frequency = 50,
                    }),
                new (new [] { "3RV2011-4AA1.", "3RV2021-4AA1.", "3RV2031-4SA1."}, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 380,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(380),
                    Poles = Poles.Three,
                    Ikmax3Pole = 55000.0,
                    Ikmax1Pole = 55000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
                new (new [] { "3RV2011-4AA1.", "3RV2021-4AA1.", "3RV2031-4SA1."}, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 60,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 55000.0,
                    Ikmax1Pole = 25000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 60,
                }),
                new (new [] { "3RV2031-4SA1." }, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 60,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 65000.0,
                    Ikmax1Pole = 25000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 60,
                }),
                new (new [] { "3RV2011-4AA1.", "3RV2021-4AA1.", "3RV2031-4SA1."}, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 2000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 55000.0,
                    Ikmax1Pole = 25000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 2000,
                    Frequency = 50,
                }),
                new (new [] { "3RV2011-4AA1.", "3RV2021-4AA1.", "3RV2031-4SA1."}, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 50,
                    AirTemperatureLoad = 50,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 55000.0,
                    Ikmax1Pole = 25000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
                new (new [] { "3RV2011-4AA2.", "3RV2021-4AA2.", "3RV2031-4SA2."}, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.ScrewTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 55000.0,
                    Ikmax1Pole = 22500.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
                new (new [] { "3RV2031-4X...", "3RV2032-4X...", "3RV2041-4J...", "3RV2042-4J..."}, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL3130-1TE22-0A..",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 65000.0,
                    Ikmax1Pole = 32500.0,
                    RatedCurrent = 33,
                    ElectricalPower = 20000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
               new (new [] { "3RV2032-4X...", "3RV2042-4J..."}, new SinamicsProtectionFilterInputArgs
               {
                   SinamicsMlfb = "6SL3130-1TE22-0A..",
                   SinamicsVoltage = 400,
                   SinamicsFrequency = 50,
                   SinamicsAltitude = 1000,
                   SinamicsTemperature = 40,
                   AirTemperatureLoad = 40,
                   ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                   ConnectionType = ConnectionType.SpringTypeTerminal,
                   Standard = NetStandard.IEC,
                   Voltage = new IecNetVoltage(400),
                   Poles = Poles.Three,
                   Ikmax3Pole = 100000.0,
                   Ikmax1Pole = 50000.0,
                   RatedCurrent = 33,
                   ElectricalPower = 20000.0,
                   TemperatureInsidePanel = 40,
                   InstallationAltitude = 1000,
                   Frequency = 50,
               }),
                new (new [] {"3RV2031-4BA1.", "3RV2032-4BA1."}, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL3210-1RH21-4...",
                    SinamicsVoltage = 500,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(500),
                    Poles = Poles.Three,
                    Ikmax3Pole = 12000.0,
                    Ikmax1Pole = 6000.0,
                    RatedCurrent = 14,
                    ElectricalPower = 11000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                }),
                 new (new [] {"3RV2032-4BA1."}, new SinamicsProtectionFilterInputArgs
                {
                    SinamicsMlfb = "6SL3210-1RH21-4...",
                    SinamicsVoltage = 500,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV,
                    ConnectionType = ConnectionType.SpringTypeTerminal,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(500),
                    Poles = Poles.Three,
                    Ikmax3Pole = 18000.0,
                    Ikmax1Pole = 6000.0,
                    RatedCurrent = 14,
                    ElectricalPower = 11000.0,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50,
                })
            };
    }
}
