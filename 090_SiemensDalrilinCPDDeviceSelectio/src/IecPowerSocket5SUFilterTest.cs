/*
 * Drives the test of IecPowerSocket5SUFilter by building a list of power-socket inputs and judging
 * each device result against its input. CheckAllInputCombinations installs the filter, the
 * unit-test flag and a result template, then delegates to the inherited three-argument overload.
 * CreateInputArgs supplies the inputs: the fixed FailArgs and OkArgs lists first, then
 * combinations expanded from a template, with two counts marking where the fixed fail and ok cases
 * end. HasExpectedDeviceProperties checks each Base5SUFilterResult partly through its own
 * properties and partly through PMD data looked up by its Mlfb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Declares three overrides and the ProtectionDeviceType property. The filter under test, the
    /// unit-test flag and the result template are inherited members that CheckAllInputCombinations
    /// sets before it delegates.
    /// </summary>
    public class IecPowerSocket5SUFilterTest : BaseFilterTest
    {
        /// <summary>
        /// Twenty-six fixed inputs that CreateInputArgs places first in the list and counts as
        /// boundaryFail. Most share one set of base values: IEC, voltage 400, three poles,
        /// Ikmax3Pole 10000, Ikmax1Pole 5000, current 16, temperature 40, a 3RV23 breaker, class B
        /// and type A. Each of those entries changes one field, such as the standard, voltage, pole
        /// count, Ikmax1Pole (35001), current (16.1), temperature (56), device type, tripping class
        /// or residual-current type.
        /// </summary>
        public static IReadOnlyList<PowerSocketFilterInputArgs> FailArgs { get; } =
            new List<PowerSocketFilterInputArgs>
            {
                new PowerSocketFilterInputArgs
                {
                    // None here, and NFPA79 and UL508 in the next two entries, are the only
                    // non-IEC standards in this list.
                    Standard = NetStandard.None,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.NFPA79,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.UL508,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(230),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(402),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(500),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(690),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.None,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Two,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Four,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.None,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 35001,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16.1,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 56,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.None,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_gG,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.None,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.None,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.D,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.F2,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.F1,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.None
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.B
                },
                new PowerSocketFilterInputArgs
                {
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.F
                }
            };

        /// <summary>
        /// The only fixed passing input, counted as boundaryOk. It matches the base values of the
        /// fail list except for TemperatureInsidePanel, which is 20 instead of 40.
        /// </summary>
        public static IReadOnlyList<PowerSocketFilterInputArgs> OkArgs { get; } =
            new List<PowerSocketFilterInputArgs>
            {
                new PowerSocketFilterInputArgs
                {
                    // Sits in the list right after the 26 fail entries, at index 26; generated
                    // inputs follow it.
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 10000,
                    Ikmax1Pole = 5000,
                    RatedCurrent = 16,
                    TemperatureInsidePanel = 20,
                    InstallationAltitude = 1000,
                    KindOfLoad = KindOfLoad.AC3_Motors,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.CircuitBreaker_3RV23,
                    TrippingClass = TrippingCharacteristicClass.B,
                    ResidualCurrentTypeRcbo = ResidualCurrentTypeRcbo.A
                },
            };

        /// <summary>
        /// Copied into every input that CreateInputArgs generates. The fixed FailArgs and OkArgs
        /// entries set their own device type and do not read this property.
        /// </summary>
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }

        /// <summary>
        /// The order matters: the filter must exist before the cast on the next line can set its
        /// flag. After that the test's own flag and the result template are set, and the inherited
        /// overload runs last with this state in place.
        /// </summary>
        public override void CheckAllInputCombinations(ICpdServiceContainer services,
            BaseInputArgs inputArgsTemplate,
            bool doUnitTest)
        {
            // Creates a new filter on every call, so flag values from an earlier run are not
            // carried over on the filter.
            DeviceFilter = new IecPowerSocket5SUFilter();

            ((IecPowerSocket5SUFilter)DeviceFilter).DoUnitTest = doUnitTest;
            DoUnitTest = doUnitTest;
            // The template's arguments are fixed here and do not depend on inputArgsTemplate or
            // doUnitTest.
            ResultTemplate = new Base5SUFilterResult(string.Empty, 40);


            // The empty property pattern also fails on null, so a null template passes through
            // unchanged.
            if (inputArgsTemplate is FeederDeviceFilterInputArgs { } input)
            {
                // Changes the caller's template object itself. A voltage of zero makes the voltage
                // step in CreateInputArgs fall back to its default list of 400 instead of a single
                // fixed value, provided that method receives this template as a
                // PowerSocketFilterInputArgs.
                input.Voltage = new IecNetVoltage(0);
            }
            // The string names this test run for the inherited overload, which receives the
            // possibly modified template.
            CheckAllInputCombinations(services, inputArgsTemplate, "IecPowerSocket5SU");
        }

        /// <summary>
        /// A template field that is zero, or None for the enum fields, expands into a list of
        /// values; a set field stays fixed. With every field unset this gives 2 temperatures x 1
        /// voltage x 6 currents x 4 short-circuit currents x 2 tripping classes x 2
        /// residual-current types = 192 generated inputs. Added to the 26 fail and 1 ok entries,
        /// that makes 219 in total.
        /// </summary>
        public override IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail,
            out int boundaryOk)
        {
            // Order matters: the boundary counts only describe the list because FailArgs come
            // first and OkArgs follow directly.
            var inputArgsList = new List<BaseInputArgs>();
            inputArgsList.AddRange(FailArgs);
            inputArgsList.AddRange(OkArgs);
            // With the lists as written these are 26 and 1, so generated inputs start at index 27.
            boundaryFail = FailArgs.Count;
            boundaryOk = OkArgs.Count;

            // A null template becomes a new default instance, so the expansion below still runs
            // and expands every field that is zero or None.
            if (inputArgsTemplate == null)
            {
                inputArgsTemplate = new PowerSocketFilterInputArgs();
            }

            // A template of any other type adds no generated inputs, so only the 27 fixed entries
            // are returned.
            if (inputArgsTemplate is PowerSocketFilterInputArgs input)
            {
                // temperature
                var temperatures = new[] { 40, 55 };
                // Zero or negative means unset and tests both 40 and 55. A positive value is used
                // on its own.
                IList<int> tempValue = input.TemperatureInsidePanel <= 0
                    ? temperatures
                    : new[] { input.TemperatureInsidePanel };
                foreach (var temperature in tempValue)
                {
                    IList<int> voltages = new[] { 400 };
                    // Only 400 is generated by default. A positive template voltage, cast to int,
                    // replaces it.
                    IList<int> voltageArray = (int)input.Voltage <= 0
                        ? voltages
                        : new[] { (int)input.Voltage };
                    foreach (var voltage in voltageArray)
                    {
                        // Six rated currents, all up to 16, which is the highest rated current
                        // HasExpectedDeviceProperties accepts for a result.
                        IList<double> currentValue = input.RatedCurrent <= 0
                            ? new double[] { 4d, 6d, 8d, 10d, 13d, 16d }
                            : new[] { input.RatedCurrent };
                        foreach (var rateCurrent in currentValue)
                        {
                            // The template's Ikmax1Pole decides whether this step expands. Its
                            // value, truncated to int, becomes the Ikmax3Pole of each generated
                            // input; when unset, 5000, 10000, 20000 and 35000 are used.
                            IList<int> ikmax3poleArray = input.Ikmax1Pole <= 0
                                ? new[] { 5000, 10000, 20000, 35000 }
                                : new[] { (int)input.Ikmax1Pole };
                            foreach (var ikmax3Pole in ikmax3poleArray)
                            {
                                IList<TrippingCharacteristicClass>
                                    tripClasses = new List<TrippingCharacteristicClass>
                                        { TrippingCharacteristicClass.B, TrippingCharacteristicClass.C };
                                // A tripping class other than None is used on its own; None
                                // expands to B and C. Because only B and C are generated, classes
                                // D, F1 and F2 appear only in FailArgs.
                                IList<TrippingCharacteristicClass> tripClassValue =
                                    (TrippingCharacteristicClass)input.TrippingClass !=
                                    TrippingCharacteristicClass
                                        .None
                                    ? new[] { (TrippingCharacteristicClass)input.TrippingClass }
                                    : tripClasses;
                                foreach (var tripClass in tripClassValue)
                                {
                                    IList<ResidualCurrentTypeRcbo>
                                        rccbClasses = new List<ResidualCurrentTypeRcbo>
                                            { ResidualCurrentTypeRcbo.A, ResidualCurrentTypeRcbo.F };
                                    // None expands to types A and F, which are the only two types
                                    // HasExpectedDeviceProperties accepts from PMD data.
                                    IList<ResidualCurrentTypeRcbo> rccb = input.ResidualCurrentTypeRcbo !=
                                                                          ResidualCurrentTypeRcbo.None
                                        ? new[] { (ResidualCurrentTypeRcbo)input.ResidualCurrentTypeRcbo }
                                        : rccbClasses;
                                    foreach (var rccbClass in rccb)
                                    {
                                        // The initializer sets only the device type, voltage,
                                        // rated current and Ikmax3Pole; the remaining fields are
                                        // set after the short-circuit calculation. KindOfLoad and
                                        // InstallationAltitude are never set here and keep their
                                        // initial values.
                                        var inputArgs = new PowerSocketFilterInputArgs
                                        {
                                            ProtectionDeviceType = ProtectionDeviceType,
                                            Voltage = new IecNetVoltage(voltage),
                                            RatedCurrent = rateCurrent,
                                            Ikmax3Pole = ikmax3Pole
                                        };
                                        // Both ref arguments must be definitely assigned before
                                        // the call. Afterwards ik1ps is stored as Ikmax1Pole, and
                                        // ik2ps is not used again.
                                        double ik1ps = 0d;
                                        double ik2ps = 0d;
                                        // Derives the single-pole value from the voltage and
                                        // Ikmax3Pole, so a generated Ikmax1Pole depends on those
                                        // two values and not on the template. The two out results
                                        // are discarded.
                                        IkIec.CalculateIksAtInfeed(
                                            (int)inputArgs.Voltage, inputArgs.Ikmax3Pole,
                                            ref ik1ps, ref ik2ps, out _,
                                            out _, null);
                                        inputArgs.Ikmax1Pole = ik1ps;
                                        inputArgs.TemperatureInsidePanel = temperature;
                                        // Fixed to three poles and IEC, as in the OkArgs entry.
                                        // With three poles, HasExpectedDeviceProperties compares
                                        // the device against voltage / 1.74 and against
                                        // Ikmax1Pole.
                                        inputArgs.Poles = Poles.Three;
                                        inputArgs.TrippingClass = tripClass;
                                        inputArgs.ResidualCurrentTypeRcbo = rccbClass;
                                        inputArgs.Standard = NetStandard.IEC;
                                        // Each innermost pass adds exactly one input, so the
                                        // number generated is the product of the six list lengths.
                                        inputArgsList.Add(inputArgs);
                                    } // rccb
                                } // tripClasses
                            } // ikmax
                        } // currents
                    } // voltages
                } // temperature
            } // template     

            // The fixed entries are the same shared instances held by FailArgs and OkArgs, so
            // changing one of them here also changes the static list.
            return inputArgsList;
        }

        /// <summary>
        ///  All base determinations like Frame, Mlfb are made by IecPowerSocketFilter(Iec_NEW.fml).
        ///  Every single filter for 5SU differs, so one test extension for every filter is implemented.
        /// </summary>
        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs,
            IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {
            // Throws ArgumentNullException for null input and also for an input of any other type.
            var iaInput = inputArgs as PowerSocketFilterInputArgs ??
                          throw new ArgumentNullException(nameof(inputArgs));
            // isConsistent is never cleared, so the outcome varies only with isValid and with
            // whether a result object exists.
            var isConsistent = true;
            var isValid = true;

            // A missing result, or one of another type, skips every property check and is marked
            // invalid.
            var resultObject = result as Base5SUFilterResult;
            if (resultObject == null)
            {
                isValid = false;
            }
            else
            {
                // voltage
                if (iaInput.Poles is Poles.Two or Poles.Three)
                {
                    // For two- or three-pole inputs the device only has to reach the input voltage
                    // divided by 1.74. For 400 that is about 229.9, so a device rated 230 passes.
                    // The int cast truncates the voltage before the double division.
                    if (resultObject.Voltage < (int)iaInput.Voltage / 1.74)
                    {
                        isValid = false;
                    }

                    // In this branch the breaking capacity is compared with Ikmax1Pole; the other
                    // branch compares it with Ikmax3Pole.
                    if (resultObject.BreakingCapacityIcuIec60947 < iaInput.Ikmax1Pole)
                    {
                        isValid = false;
                    }
                }
                else
                {
                    // Every other pole count, including None and One, needs at least the full
                    // input voltage and the three-pole current.
                    if (resultObject.Voltage < (int)iaInput.Voltage)
                    {
                        isValid = false;
                    }

                    if (resultObject.BreakingCapacityIcuIec60947 < iaInput.Ikmax3Pole)
                    {
                        isValid = false;
                    }
                }


                // current
                if (resultObject.RatedCurrent < iaInput.RatedCurrent)
                {
                    // The result must carry at least the requested current.
                    isValid = false;
                }

                // The upper limit of 16 means a 16.1 input can never pass, since no result can
                // both reach 16.1 and stay at or below 16.
                if (resultObject.RatedCurrent > 16.0)
                {
                    isValid = false;
                }

                // poles
                var poles = Poles.None;
                // The pole count comes from PMD data for the result's Mlfb, not from the result
                // object. A failed lookup fails the check.
                if (!BaseDeviceData.GetNamedEnumFromPmd(PmdProductGroup.Pmd5SU, resultObject.Mlfb,
                        PmdName.PoleDesign, ref poles))
                {
                    isValid = false;
                }

                // The device must be three-pole whatever the input's Poles, so the Two and Four
                // cases in FailArgs cannot pass this check.
                if (poles != Poles.Three)
                {
                    isValid = false;
                }


                // Auto / BtMccb tripping class result object
                if (resultObject.TripClass != (TrippingCharacteristicClass)iaInput.TrippingClass)
                {
                    // The result's tripping class must equal the input's exactly. A None input can
                    // therefore pass only with a None result.
                    isValid = false;
                }

                // Auto / BtRccb rccb class result object
                var actRcd = ResidualCurrentTypeRcbo.None;
                // && binds tighter than ||, so the check fails when the PMD lookup fails or when
                // the type read is neither A nor F. The input's own type is not compared, so an
                // input asking for A passes with an F device and the reverse.
                if (!BaseDeviceData.GetNamedEnumFromPmd(PmdProductGroup.Pmd5SU, resultObject.Mlfb,
                        PmdName.ResidualCurrentType, ref actRcd) ||
                    actRcd != ResidualCurrentTypeRcbo.A && actRcd != ResidualCurrentTypeRcbo.F)
                {
                    isValid = false;
                }

                // Temperature Max
                if (resultObject.AmbientTemperatureMax < iaInput.TemperatureInsidePanel)
                {
                    // The device's maximum ambient temperature must be at least the panel
                    // temperature; equal values pass.
                    isValid = false;
                }

                // Fault Current
                if (!resultObject.FaultCurrent.IsEqual(30.0 / 1000.0))
                {
                    // FaultCurrent must equal 30.0 / 1000.0 as IsEqual judges it, whatever the
                    // input asks for.
                    isValid = false;
                }
            }

            // No check returns early, so isValid reflects every failed check together. The third
            // argument tells the mapper whether a result object existed at all.
            return MapToFilterTestResult(isConsistent, isValid, resultObject != null);
        }
    }
}
