// ReSharper disable once CheckNamespace
using System;
using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    ///     Combined Automated Test <para/> 
    ///     "SinamicsProtection3NA" with IEC 3NA Values <para/> 
    /// </summary>
	public class IecSinamicsProtection3NAFilterTest : SinamicsProtectionFilterTest
	{
		/// <summary>
		/// Shared by every instance because it is static, and it starts out null. CreateTestData
		/// and WriteSearchedSinamics receive the field by ref, so either call may replace the
		/// dictionary itself as well as change its contents. Whatever they leave behind stays in
		/// place for later calls on any instance. HasExpectedDeviceProperties receives it by value,
		/// so it sees the dictionary as those earlier calls left it but cannot replace it. Each
		/// string key maps to a list of strings.
		/// </summary>
		static Dictionary<string, IList<string>> m_IecVfdTo3NAs = null;
		/// <summary>
		/// Runs the full combination test for this filter in a fixed order. It builds the filter,
		/// copies the unit-test flag to both the filter and this test, sets the result template and
		/// zeroes the template's voltage. Then it runs the labelled overload and finally hands the
		/// shared dictionary to WriteSearchedSinamics. The filter, the flags and the template are
		/// all assigned before the overload call, so they are already set when that run starts. The
		/// same label text goes to both of the last two calls.
		/// </summary>
		public override void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest)
		{
            // A new filter is built on every call and replaces any earlier one held in
            // DeviceFilter. When services is null, the null-conditional operator passes null as
            // the backend instead of throwing here. What the filter then does with a null backend
            // is decided in its own constructor.
            DeviceFilter = new IecSinamicsProtection3NAFilter(services?.Backend);
			// The filter carries its own DoUnitTest flag, separate from the test's flag on the
			// next line. Both get the same value, so the filter and this test agree on the mode
			// for the whole run.
			DeviceFilter.DoUnitTest = doUnitTest;
            // Set after the filter's flag but before the combination run, so the test's own mode
            // is fixed for every case that run checks.
            DoUnitTest = doUnitTest;

            // The template is a Base3NAFilterResult built from an empty string and 40.
            // HasExpectedDeviceProperties runs its extra catalogue checks only on results of this
            // same type, so other result types get just the base comparison.
            ResultTemplate = new Base3NAFilterResult("", 40);

            // A template of any other BaseInputArgs type skips this step and keeps its voltage.
            // The combination run below still goes ahead with it unchanged.
            if (inputArgsTemplate is SinamicsProtectionFilterInputArgs sinaProtectionInput)
            {
                // The template's net voltage is set to an IecNetVoltage of 0 before the run. The
                // run therefore starts from a zero voltage rather than from whatever value the
                // caller put into the template.
                sinaProtectionInput.Voltage = new IecNetVoltage(0);
            }

            // This overload, which takes the extra label argument, does the actual run over the
            // input combinations. Its label is the same text given to WriteSearchedSinamics right
            // after it, so both calls work under one test name.
            CheckAllInputCombinations(services, inputArgsTemplate, "IecSinamicsProtection3NA");

            // Called only after the run, so it gets the shared dictionary as the run and any
            // earlier calls left it. Because the field is passed by ref, this call may also
            // replace or reset the static field. Any later HasExpectedDeviceProperties call on any
            // instance sees what this call leaves.
            WriteSearchedSinamics("IecSinamicsProtection3NA", ref m_IecVfdTo3NAs);
		}
        
        /// <summary>
        /// Create fail and ok test data lists
        /// </summary>
        public static IReadOnlyList<TestData> FailTestData { get; } = new List<TestData>()
        {
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_gG,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "7SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL3210-5BB21-1...",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 4.9,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL3210-5HB10-4UF0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 4.9,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 0,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 401,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(401),
                    Poles = Poles.One,
                    Ikmax3Pole = 55000,
                    Ikmax1Pole = 55000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 501,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(690),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 690,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(690),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 0,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 61,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 49,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Six,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Two,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Four,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.None,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 41,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.None,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_aM,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.UL508,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.UL508,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(500),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Six,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Two,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Three,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Four,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 65001,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.8,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard =  NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 3.3,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 71,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1001,
                    Frequency = 50
                }),
            new TestData(
                null,
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 30000,
                    Ikmax1Pole = 15000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 61
                })
        };

        /// <summary>
        /// Create fail and ok test data lists
        /// </summary>
        public static IReadOnlyList<TestData> OkTestData { get; } = new List<TestData>()
        {
            new TestData(
                new[]
                {
                    "3NA3820"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL3210-5BB23-0...",
                    SinamicsVoltage = 230,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Two,
                    Ikmax3Pole = 65000,
                    Ikmax1Pole = 65000.0,
                    RatedCurrent = 32,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3820",
                    "3NA3817",
                    "3NA3814",
                    "3NA3812",
                    "3NA3810"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL3210-5BB23-0...",
                    SinamicsVoltage = 230,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Two,
                    Ikmax3Pole = 65000,
                    Ikmax1Pole = 65000.0,
                    RatedCurrent = 16,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3812"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL3210-1PB17-4...",
                    SinamicsVoltage = 230,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Two,
                    Ikmax3Pole = 65000,
                    Ikmax1Pole = 65000.0,
                    RatedCurrent = 18.1,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3812",
                    "3NA3810",
                    "3NA3807"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL3210-1PB17-4...",
                    SinamicsVoltage = 230,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.Two,
                    Ikmax3Pole = 65000,
                    Ikmax1Pole = 65000.0,
                    RatedCurrent = 9.1,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3805"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 55000,
                    Ikmax1Pole = 55000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3805",
                    "3NA3803"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 55000,
                    Ikmax1Pole = 55000.0,
                    RatedCurrent = 3.4,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3805"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 380,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(380),
                    Poles = Poles.One,
                    Ikmax3Pole = 55000,
                    Ikmax1Pole = 55000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3805"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 60,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 55000,
                    Ikmax1Pole = 25000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 60
                }),
            new TestData(
                new[]
                {
                    "3NA3805"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 60,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 65000,
                    Ikmax1Pole = 25000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 60
                }),
            new TestData(
                new[]
                {
                    "3NA3805"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 2000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 55000,
                    Ikmax1Pole = 25000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 2000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3805"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL352.-.X..3-0A.0",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 50,
                    AirTemperatureLoad = 50,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 55000,
                    Ikmax1Pole = 25000.0,
                    RatedCurrent = 6.76,
                    ElectricalPower = 3000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3822"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL3130-1TE22-0A..",
                    SinamicsVoltage = 400,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(400),
                    Poles = Poles.One,
                    Ikmax3Pole = 100000,
                    Ikmax1Pole = 50000.0,
                    RatedCurrent = 33,
                    ElectricalPower = 20000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                }),
            new TestData(
                new[]
                {
                    "3NA3807-6"
                },
                new SinamicsProtectionFilterInputArgs()
                {
                    SinamicsMlfb = "6SL3210-1RH21-4...",
                    SinamicsVoltage = 500,
                    SinamicsFrequency = 50,
                    SinamicsAltitude = 1000,
                    SinamicsTemperature = 40,
                    AirTemperatureLoad = 40,
                    ProtectionDeviceType = ShortCircuitProtectionDeviceType.Fuse_3NA,
                    Standard = NetStandard.IEC,
                    Voltage = new IecNetVoltage(500),
                    Poles = Poles.One,
                    Ikmax3Pole = 100000,
                    Ikmax1Pole = 50000.0,
                    RatedCurrent = 14.0,
                    ElectricalPower = 11000,
                    TemperatureInsidePanel = 40,
                    InstallationAltitude = 1000,
                    Frequency = 50
                })
        };

        /// <summary>
        /// Create fail and ok test data for direct connections
        /// </summary>
        public override IList<TestData> CreateTestData(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
        {
            //add default parameters for Sinamics
            if (inputArgsTemplate is SinamicsProtectionFilterInputArgs sinaProtectionInput)
            {
                // Set on the template before it is handed to the base overload below, so the
                // template carries ScrewTerminal during test-data creation. None of the entries in
                // FailTestData or OkTestData sets ConnectionType itself. A template of another
                // BaseInputArgs type is passed on without this value.
                sinaProtectionInput.ConnectionType = ConnectionType.ScrewTerminal; //only for direct connections
            }

            // Hands both static lists, the shared dictionary by ref and a one-entry string array
            // holding "^3NA" to the base overload, which also fills boundaryFail and boundaryOk.
            // FailTestData has 33 entries, each expecting null. OkTestData has 13 entries, each
            // listing expected ids that all begin with "3NA". For example, the fail entry with
            // Mlfb "6SL352.-.X..3-0A.0", 400 V, Ikmax3Pole 30000 and Ikmax1Pole 15000 expects no
            // device. The ok entry with the same values except both currents at 55000 expects
            // "3NA3805".
            return CreateTestData(inputArgsTemplate, FailTestData, OkTestData, ref m_IecVfdTo3NAs, 
                new[]{ "^3NA" }, out boundaryFail, out boundaryOk);
        }

        /// <summary>
        /// Checks one filter result against the expectations for one input in two stages. First the
        /// base overload compares the result with the expected ids and the shared dictionary and
        /// yields three flags. Then, for a Base3NAFilterResult only, the catalogue data for the
        /// returned Mlfb is checked against both the result and the request. These extra checks can
        /// only clear foundAllExpected and never set it, so a case that fails the base comparison
        /// stays failed. The three flags are then turned into the returned DeviceFilterTestResult.
        /// </summary>
        public override DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults)
        {            
            // The as cast gives null both for a null argument and for a BaseInputArgs of any other
            // type, so both cases end in the throw below.
            var sinaProtectionInput = inputArgs as SinamicsProtectionFilterInputArgs;

            if (sinaProtectionInput == null)
            {
                // The message carries only the parameter name text "inputArgs" and no further
                // detail about the type that was actually passed.
                throw new InvalidOperationException($"{nameof(inputArgs)}");
            }

            // The base overload fills all three out flags. The dictionary goes in by value here,
            // so this call cannot replace the static field. After this call only foundAllExpected
            // is changed further; foundIniResult and shortCircuitProtectOk reach the mapping
            // exactly as the base overload set them.
            HasExpectedDeviceProperties(sinaProtectionInput, m_IecVfdTo3NAs, result, failureReasons, expectedResults, 
                out bool foundIniResult, out bool foundAllExpected, out bool shortCircuitProtectOk);

            // A result of another type skips every check in this block, so its outcome rests on
            // the base comparison alone.
            if (result is Base3NAFilterResult sinaResult)
            {
                //check additional output (DO not write to IecTestFixTable)
                DeviceData3NA sina = new DeviceData3NA();
                // A new DeviceData3NA is created on each call. It reads the AC voltage stored
                // under PmdName.VoltageAC for the Mlfb the result reports, as an int, so the
                // result can be compared with its catalogue entry.
                int rV = sina.GetNamedIntFromPmd(sinaResult.Mlfb, PmdName.VoltageAC);

                // Two conditions are checked here. The catalogue voltage must equal the voltage
                // the result reports, and that reported voltage must not be below the requested
                // net voltage after its explicit int conversion. For example, a result reporting
                // 400 against a request whose voltage converts to 500 fails, even when the
                // catalogue also says 400.
                if (rV != sinaResult.Voltage || sinaResult.Voltage < (int)sinaProtectionInput.Voltage)
                {
                    // There is no early return. The remaining checks still run after a failure,
                    // but nothing later in this method sets the flag back to true.
                    foundAllExpected = false;                    
                }

                // Equals compares the catalogue rated current with the reported one with no
                // tolerance, so the two values must match exactly. The reported current must also
                // be at least the requested one: against a request of 6.76, a device rated 6 fails
                // and one rated 10 passes. In OkTestData, a lower request lets more devices
                // through. With the same inputs, 32 expects only "3NA3820" while 16 expects five
                // ids, and 9.1 expects "3NA3812", "3NA3810" and "3NA3807" where 18.1 expects only
                // "3NA3812".
                if (!sina.GetRatedCurrent(sinaResult.Mlfb).Equals(sinaResult.RatedCurrent) || sinaResult.RatedCurrent < sinaProtectionInput.RatedCurrent)
                {
                    // A mismatch here alone makes foundAllExpected false, even when the base
                    // comparison found every expected id.
                    foundAllExpected = false;                                        
                }

                // The breaking capacity is held in kA, the short-circuit current in A.
                if (sina.GetNamedIntFromPmd(sinaResult.Mlfb, PmdName.ShortCircuitBreakingCapacityIcuIec60269) * 1000 < sinaProtectionInput.Ikmax3Pole)
                {
                    // The result fails when its scaled breaking capacity is below the requested
                    // three-pole current; Ikmax1Pole is not compared here. For example, a capacity
                    // of 50 gives 50000, which is below a request of 55000 and clears the flag. A
                    // capacity of 100 gives 100000, which meets the 100000 requested by the
                    // OkTestData entries that expect "3NA3822" and "3NA3807-6".
                    foundAllExpected = false;                    
                }
            }

            // All three flags are combined here into one DeviceFilterTestResult. foundAllExpected
            // may have been cleared by the catalogue checks above, while the other two flags come
            // straight from the base comparison.
            return MapToFilterTestResult(foundIniResult, foundAllExpected, shortCircuitProtectOk);
        }
    }
}
