/*
 * Drives IecSinamicsProtection3VAFilter through generated IEC test cases and judges each result.
 * The drive-to-3VA pattern map is cached in a static field and passed by ref, so the base class
 * builds it once and reuses it for test data, checks and the final CSV dump. The fixed fail and ok
 * lists are empty, so every case comes from the assignment table.
 */
using System;
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using Cyravex.Plugin.Product.LoadFeeder;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecSinamicsProtection3VAFilterTest : SinamicsProtectionFilterTest
    {
        public static IReadOnlyList<TestData> FailTestData { get; } = new List<TestData>();

        public static IReadOnlyList<TestData> OkTestData { get; } = new List<TestData>();

        /// <summary>
        /// Null until the first CreateTestData call fills it through EnsureDictVfdtoProDevs; being
        /// static, it then serves every later call on this type.
        /// </summary>
        private static Dictionary<string, IList<string>> m_IecVfdTo3VAs;

        public override void CheckAllInputCombinations(
          ICpdServiceContainer services,
          BaseInputArgs inputArgsTemplate,
          bool doUnitTest)
        {
            DeviceFilter = new IecSinamicsProtection3VAFilter(services?.Backend);
            DeviceFilter.DoUnitTest = doUnitTest;
            DoUnitTest = doUnitTest;
            ResultTemplate = new Base3VAFilterResult("");
            if (inputArgsTemplate is SinamicsProtectionFilterInputArgs)
                ((SinamicsProtectionFilterInputArgs)inputArgsTemplate).Voltage = (BaseNetVoltage)new IecNetVoltage(0);
            CheckAllInputCombinations(services, inputArgsTemplate, "IecSinamicsProtection3VA");
            // The map is written after the combinations have run, by which time CreateTestData has
            // filled it.
            WriteSearchedSinamics("IecSinamicsProtection3VA", ref m_IecVfdTo3VAs);
        }

        public override IList<TestData> CreateTestData(
          BaseInputArgs inputArgsTemplate,
          out int boundaryFail,
          out int boundaryOk)
        {
            if (inputArgsTemplate is SinamicsProtectionFilterInputArgs)
                ((SinamicsProtectionFilterInputArgs)inputArgsTemplate).ConnectionType = ConnectionType.ScrewTerminal;
            return CreateTestData(inputArgsTemplate, FailTestData, OkTestData, ref m_IecVfdTo3VAs, new string[1]
            {
                "^3VA"
            }, out boundaryFail, out boundaryOk);
        }

        public override DeviceFilterTestResult HasExpectedDeviceProperties(
          BaseInputArgs inputArgs,
          IDeviceFilterResult result,
          SelectionFailureReasons failureReasons,
          IList<string> expectedResults)
        {
            bool deviceExpected;
            bool hasExpectedProperties;
            bool hasResults;
            if (!(inputArgs is SinamicsProtectionFilterInputArgs arg))
                throw new InvalidOperationException(nameof(inputArgs));
            HasExpectedDeviceProperties(arg, m_IecVfdTo3VAs, result, failureReasons, expectedResults, out deviceExpected, out hasExpectedProperties, out hasResults);
            // Only the first failure reason is examined; if it is ConnectionTypeNotSupported, no
            // device is expected even when the drive check passed.
            if (failureReasons != null && failureReasons.HasFailureReason)
                deviceExpected = failureReasons.Reasons[0].ReasonNoResult != ReasonNoResult.ConnectionTypeNotSupported && deviceExpected;
            if (result is Base3VAFilterResult)
            {
                new DeviceData3VA();
                // The breaker's rated voltage must be at least the feeder voltage, compared as
                // ints.
                if (((Base3VAFilterResult)result).Voltage < (int)arg.Voltage)
                    hasExpectedProperties = false;
                // Single-phase cases must withstand the single-pole short-circuit current,
                // three-phase cases the three-pole one.
                if (arg.Poles == Poles.One && ((Base3VAFilterResult)result).BreakingCapacityIcu < arg.Ikmax1Pole)
                    hasExpectedProperties = false;
                if (arg.Poles == Poles.Three && ((Base3VAFilterResult)result).BreakingCapacityIcu < arg.Ikmax3Pole)
                    hasExpectedProperties = false;
                // The pole count must match exactly, after Poles is converted to a number.
                if (((Base3VAFilterResult)result).NumberOfPoles != BaseDeviceData.GetNumberOfPoles(arg.Poles))
                    hasExpectedProperties = false;
            }
            return MapToFilterTestResult(deviceExpected, hasExpectedProperties, hasResults);
        }
    }
}
