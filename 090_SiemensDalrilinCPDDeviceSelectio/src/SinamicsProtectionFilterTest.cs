/*
 * Base class for tests of Sinamics protection device filters. EnsureDictVfdtoProDevs reads the
 * assignment table into a map from drive MLFB pattern to protection device patterns.
 * CreateTestData expands each drive over voltages, panel temperature, short-circuit current,
 * connection types and poles into feeder arguments. HasExpectedDeviceProperties accepts a result
 * when it matches the explicitly expected MLFBs, or else the map's patterns for that drive.
 * WriteSearchedSinamics writes the map to a file. The map is passed by ref, so the subclass's
 * cached field is built once and shared by these methods.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Text.RegularExpressions;
using System.Linq;
using System.Text;
using System.IO;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public abstract class SinamicsProtectionFilterTest : BaseFilterTest
    {
        public ShortCircuitProtectionDeviceType ProtectionDeviceType { get; set; }

        /// <summary>
        /// Returns no cases and zero boundaries, so all cases for these filters come from
        /// CreateTestData.
        /// </summary>
        public override IList<BaseInputArgs> CreateInputArgs(
          BaseInputArgs inputArgsTemplate,
          out int boundaryFail,
          out int boundaryOk)
        {
            List<BaseInputArgs> baseInputArgsList = new List<BaseInputArgs>();
            boundaryFail = 0;
            boundaryOk = 0;
            return (IList<BaseInputArgs>)baseInputArgsList;
        }

        /// <summary>
        /// Fixed fail cases come first, then fixed ok cases, then generated ones; the boundary
        /// counts are the sizes of the two fixed lists. For example, 2 fail and 3 ok entries give
        /// boundaryFail 2 and boundaryOk 3, and generated cases start at index 5. Each template
        /// field that is zero, None or Six is replaced by a default or derived value per drive.
        /// </summary>
        public IList<TestData> CreateTestData(
          BaseInputArgs inputArgsTemplate,
          IReadOnlyList<TestData> failTestData,
          IReadOnlyList<TestData> okTestData,
          ref Dictionary<string, IList<string>> vfdtoProDevs,
          string[] requestedProtDevs,
          out int boundaryFail,
          out int boundaryOk)
        {
            List<TestData> testDataList = new List<TestData>();
            boundaryFail = 0;
            if (failTestData != null)
            {
                testDataList.AddRange(failTestData);
                boundaryFail = failTestData.Count;
            }
            boundaryOk = 0;
            if (okTestData != null)
            {
                testDataList.AddRange(okTestData);
                boundaryOk = okTestData.Count;
            }
            if (inputArgsTemplate == null)
                inputArgsTemplate = new SinamicsProtectionFilterInputArgs();
            EnsureDictVfdtoProDevs(ref vfdtoProDevs, requestedProtDevs, NetStandard.IEC);
            DeviceDataSinamics deviceDataSinamics = new DeviceDataSinamics();
            if (inputArgsTemplate is SinamicsProtectionFilterInputArgs argsTemplate && vfdtoProDevs != null)
            {
                foreach (KeyValuePair<string, IList<string>> keyValuePair in vfdtoProDevs)
                {
                    // Trim strips any leading and trailing '^' and '$', so a key such as "^ABC$"
                    // becomes "ABC", which is then used both for lookups and as the case's
                    // SinamicsMlfb.
                    string key = keyValuePair.Key.Trim(new char[2] { '^', '$' });
                    foreach (VoltagePhaseCountPair supportedVoltagesAndPhaseCount in deviceDataSinamics.GetSupportedVoltagesAndPhaseCounts((MlfbRegex)key, NetStandard.IEC))
                    {
                        int derivedVoltage;
                        // Maximum drive voltages map to nominal net voltages: 240 to 230, 480 to
                        // 400, 600 to 500, and 690 stays 690. Any other value gives 0.
                        switch (supportedVoltagesAndPhaseCount.MaxVoltage)
                        {
                            case 240:
                                derivedVoltage = 230;
                                break;
                            case 480:
                                derivedVoltage = 400;
                                break;
                            case 600:
                                derivedVoltage = 500;
                                break;
                            case 690:
                                derivedVoltage = 690;
                                break;
                            default:
                                derivedVoltage = 0;
                                break;
                        }
                        // A positive template voltage replaces the derived one for every drive.
                        foreach (int nominalVoltage in (int)argsTemplate.Voltage <= 0 ? new int[1]
                        {
              derivedVoltage
                        } : new int[1]
                        {
              (int) argsTemplate.Voltage
                        })
                        {
                            int voltage = nominalVoltage;
                            // A 230 V nominal voltage becomes a 400 V feeder for single-phase
                            // drives and stays 230 V for three-phase drives. For example, a
                            // single-phase drive with a 240 V maximum gets nominal 230 and feeder
                            // voltage 400, while SinamicsVoltage keeps 230.
                            if (nominalVoltage == 230)
                                voltage = supportedVoltagesAndPhaseCount.PhaseCount == 1 ? 400 : 230;
                            // Only the first supported entry is used below, for both line-side
                            // current and power.
                            IList<SinamicsProperties> supportedEntries = deviceDataSinamics.GetSupportedEntries((MlfbRegex)key, NetStandard.IEC, new IecNetVoltage(voltage));
                            // The panel temperature defaults to 40 when the template has none.
                            foreach (int panelTemperature in argsTemplate.TemperatureInsidePanel <= 0 ? new int[1]
                            {
                40
                            } : new int[1]
                            {
                argsTemplate.TemperatureInsidePanel
                            })
                            {
                                List<int> ikmax3PoleValues;
                                // The three-pole short-circuit current defaults to 2000 when the
                                // template has none. A template value is cast to int, which drops
                                // any fraction.
                                if (argsTemplate.Ikmax3Pole <= 0.0)
                                    ikmax3PoleValues = new List<int>()
                                    {
                    2000
                                    };
                                else
                                    ikmax3PoleValues = new List<int>()
                                    {
                    (int) argsTemplate.Ikmax3Pole
                                    };
                                foreach (int ikmax3Pole in ikmax3PoleValues)
                                {
                                    IList<ConnectionType> defaultConnectionTypes = new List<ConnectionType>()
                  {
                    ConnectionType.ScrewTerminal,
                    ConnectionType.SpringTypeTerminal
                  };
                                    IList<ConnectionType> connectionTypes;
                                    // With no template connection type, each combination is
                                    // generated once for screw and once for spring terminals.
                                    if (argsTemplate.ConnectionType != ConnectionType.None)
                                        connectionTypes = new ConnectionType[1]
                                        {
                      argsTemplate.ConnectionType
                                        };
                                    else
                                        connectionTypes = defaultConnectionTypes;
                                    foreach (ConnectionType connectionType in connectionTypes)
                                    {
                                        // Single-phase drives use Poles.One and three-phase
                                        // drives Poles.Three; this mapping applies only when the
                                        // template's Poles is Six.
                                        Poles poles = supportedVoltagesAndPhaseCount.PhaseCount == 1 ? Poles.One : Poles.Three;
                                        // Any template Poles other than Six is used as it stands,
                                        // regardless of the drive's phase count.
                                        foreach (Poles polarity in argsTemplate.Poles == Poles.Six ? new Poles[1]
                                        {
                      poles
                                        } : new Poles[1]
                                        {
                      argsTemplate.Poles
                                        })
                                        {
                                            double electricalPower = 0.0;
                                            double lineSideCurrent = 0.0;
                                            if (supportedEntries.Count > 0)
                                            {
                                                lineSideCurrent = supportedEntries[0].GetLineSideCurrent(new IecNetVoltage(voltage), polarity);
                                                electricalPower = supportedEntries[0].Power;
                                            }
                                            // A case is added only with a positive line-side
                                            // current, so a drive without a supported entry at
                                            // this voltage produces no case.
                                            if (lineSideCurrent > 0.0)
                                            {
                                                SinamicsProtectionFilterInputArgs givenInputArgs = new SinamicsProtectionFilterInputArgs();
                                                givenInputArgs.SinamicsMlfb = key;
                                                givenInputArgs.SinamicsVoltage = nominalVoltage;
                                                // Drive frequency, altitude and temperatures are set
                                                // to the same values as the feeder's frequency,
                                                // altitude and load temperature below, so the drive
                                                // check does not fail on them.
                                                givenInputArgs.SinamicsFrequency = 50;
                                                givenInputArgs.SinamicsAltitude = 1000;
                                                givenInputArgs.SinamicsTemperature = 40;
                                                givenInputArgs.AirTemperatureLoad = 40;
                                                givenInputArgs.ProtectionDeviceType = ProtectionDeviceType;
                                                givenInputArgs.ControlCircuitVoltageType = ControlSupplyVoltageType.AC;
                                                givenInputArgs.ControlCircuitVoltage = 0.0;
                                                givenInputArgs.ConnectionType = connectionType;
                                                givenInputArgs.TrippingClass = TrippingCharacteristicClass.None;
                                                givenInputArgs.Standard = NetStandard.IEC;
                                                givenInputArgs.Voltage = new IecNetVoltage(voltage);
                                                givenInputArgs.Poles = polarity;
                                                givenInputArgs.Ikmax3Pole = ikmax3Pole;
                                                double Ik1 = 0.0;
                                                double Ik2 = 0.0;
                                                // Fills Ik1 and Ik2 from the feeder voltage and
                                                // Ikmax3Pole; only Ik1 is kept as Ikmax1Pole, and
                                                // the remaining outputs are discarded.
                                                IkIec.CalculateIksAtInfeed((int)givenInputArgs.Voltage, givenInputArgs.Ikmax3Pole, ref Ik1, ref Ik2, out double _, out double _, null);
                                                givenInputArgs.Ikmax1Pole = Ik1;
                                                // The drive's line-side current becomes the rated
                                                // current the breaker must carry at the panel
                                                // temperature.
                                                givenInputArgs.RatedCurrent = lineSideCurrent;
                                                givenInputArgs.ElectricalPower = electricalPower;
                                                givenInputArgs.TemperatureInsidePanel = panelTemperature;
                                                givenInputArgs.InstallationAltitude = 1000;
                                                givenInputArgs.Frequency = 50;
                                                TestData testData;
                                                testData = new TestData(null, givenInputArgs);
                                                testDataList.Add(testData);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return testDataList;
        }

        /// <summary>
        /// A device is expected unless the same drive check the filter uses reports a reason. A
        /// null result clears hasResults and hasExpectedProperties. Otherwise the result must match
        /// a pattern, and a failed match clears hasExpectedProperties while leaving earlier flags
        /// as they were.
        /// </summary>
        protected void HasExpectedDeviceProperties(
          SinamicsProtectionFilterInputArgs inArgs,
          Dictionary<string, IList<string>> vfdtoProDevs,
          IDeviceFilterResult result,
          SelectionFailureReasons failureReasons,
          IList<string> expectedResults,
          out bool deviceExpected,
          out bool hasExpectedProperties,
          out bool hasResults)
        {
            // Both the arguments and the map are required; the other parameters may be null.
            if (inArgs == null || vfdtoProDevs == null)
                throw new InvalidOperationException("inputArgs or vfdtoProDevs");
            deviceExpected = true;
            hasExpectedProperties = true;
            hasResults = true;
            DeviceDataSinamics deviceData = new DeviceDataSinamics();
            if (deviceData.CheckSinamicsForFeeder(inArgs.SinamicsMlfb, inArgs.SinamicsVoltage, inArgs.SinamicsFrequency, BaseDeviceData.GetNumberOfPoles(inArgs.Poles), inArgs.SinamicsAltitude, inArgs.SinamicsTemperature, inArgs.Voltage, inArgs.Frequency, inArgs.Standard, inArgs.InstallationAltitude, inArgs.AirTemperatureLoad).HasFailureReason)
                deviceExpected = false;
            if (result == null)
            {
                hasResults = false;
                hasExpectedProperties = false;
            }
            else
            {
                bool matchFound = false;
                if (expectedResults != null && expectedResults.Count > 0)
                {
                    MlfbRegex other = new MlfbRegex(result.Mlfb);
                    foreach (string expectedResult in expectedResults)
                    {
                        // Expected MLFBs are compared in dashed form without terminals, so
                        // terminal variants of the same device count as a match; the first match
                        // ends the loop.
                        if (new MlfbRegex(expectedResult).IsMatchDashed(other.DashedWithoutTerminals))
                        {
                            matchFound = true;
                            break;
                        }
                    }
                }
                else
                {
                    IList<string> protDevPatterns;
                    // The exact key is tried first. Generated cases carry the key without '^' and
                    // '$', so when a table key has anchors the exact lookup misses and the regex
                    // scan finds it. The first matching key in dictionary order wins.
                    if (!vfdtoProDevs.TryGetValue(inArgs.SinamicsMlfb, out protDevPatterns))
                    {
                        foreach (KeyValuePair<string, IList<string>> vfdtoProDev in vfdtoProDevs)
                        {
                            if (Regex.IsMatch(inArgs.SinamicsMlfb, vfdtoProDev.Key))
                            {
                                protDevPatterns = vfdtoProDev.Value;
                                break;
                            }
                        }
                    }
                    if (protDevPatterns != null && protDevPatterns.Count > 0)
                    {
                        foreach (string protDevPattern in protDevPatterns)
                        {
                            MlfbRegex mlfbRegex = new MlfbRegex(protDevPattern);
                            // A 3VA pattern becomes a prefix match: for example "3VA" turns into
                            // "^3VA.*$", accepting any suffix after the pattern's dashed form.
                            if (mlfbRegex.DashedWithoutTerminals.StartsWith("3VA"))
                                mlfbRegex = new MlfbRegex("^" + mlfbRegex.DashedWithoutTerminals + ".*$");
                            if (Regex.IsMatch(result.Mlfb, mlfbRegex.UndashedWithTerminals))
                            {
                                matchFound = true;
                                break;
                            }
                        }
                    }
                }
                // Without a match the properties are rejected; with one, the earlier value stands.
                hasExpectedProperties = matchFound && hasExpectedProperties;
            }
        }

        /// <summary>
        /// Does nothing when the map already exists or no bases are given, so it is built once per
        /// cached field. For each base it reads the matching table entries and keeps only those
        /// whose standard equals the requested one and whose two related drive fields are both
        /// non-empty. The first field becomes the key and the second is added to that key's list
        /// once.
        /// </summary>
        protected void EnsureDictVfdtoProDevs(
          ref Dictionary<string, IList<string>> vfdToProtDevs,
          string[] requestedProtDevBases,
          NetStandard requestedStandard)
        {
            DeviceDataSinamics deviceDataSinamics = new DeviceDataSinamics();
            if (vfdToProtDevs != null || requestedProtDevBases == null)
                return;
            vfdToProtDevs = new Dictionary<string, IList<string>>();
            foreach (string protDevBase in requestedProtDevBases)
            {
                foreach (string tableEntriesForProtDev in deviceDataSinamics.GetAssignmentTableEntriesForProtDevs(protDevBase))
                {
                    string stringFromPmd1 = deviceDataSinamics.GetNamedStringFromPmd(tableEntriesForProtDev, PmdName.ASrelatedSINAMICS_1PH_EMC);
                    string stringFromPmd2 = deviceDataSinamics.GetNamedStringFromPmd(tableEntriesForProtDev, PmdName.ASrelatedSINAMICS_3PH_EMC);
                    // UL508 is the starting value, so an entry keeps UL508 unless the call
                    // overwrites it, and then only an IEC request filters it out.
                    NetStandard enumFromPmd = NetStandard.UL508;
                    deviceDataSinamics.GetNamedEnumFromPmd<NetStandard>(tableEntriesForProtDev, PmdName.SinamicsNorm, ref enumFromPmd);
                    if (enumFromPmd == requestedStandard && !string.IsNullOrEmpty(stringFromPmd1) && !string.IsNullOrEmpty(stringFromPmd2))
                    {
                        IList<string> stringList;
                        if (!vfdToProtDevs.TryGetValue(stringFromPmd1, out stringList))
                        {
                            stringList = (IList<string>)new List<string>();
                            vfdToProtDevs.Add(stringFromPmd1, stringList);
                        }
                        if (!stringList.Contains(stringFromPmd2))
                            stringList.Add(stringFromPmd2);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one line per map key, in the form 'key':  'value1'  'value2'  , to a path built
        /// from the device type. A null map writes no file. Any SystemException is caught and
        /// logged with the result summary, and the summary is logged again afterwards in every
        /// case.
        /// </summary>
        public void WriteSearchedSinamics(
          string deviceType,
          ref Dictionary<string, IList<string>> vfdToProtDevs)
        {
            try
            {
                string path = CreateTestfilePath("SearchedMlfbs", deviceType, "csv", DoUnitTest, WithAddInfos);
                if (vfdToProtDevs != null)
                {
                    using (StreamWriter streamWriter = new StreamWriter(path))
                    {
                        foreach (KeyValuePair<string, IList<string>> vfdToProtDev in vfdToProtDevs)
                        {
                            StringBuilder stringBuilder = new StringBuilder("'" + vfdToProtDev.Key + "':  ");
                            foreach (string str in (IEnumerable<string>)vfdToProtDev.Value)
                                stringBuilder.Append($"'{str}'  ");
                            streamWriter.WriteLine(stringBuilder);
                        }
                        streamWriter.Flush();
                        streamWriter.Close();
                    }
                }
            }
            catch (SystemException ex)
            {
                WriteDebugLine(DebugTraceLevel.Compact, ResultSummary + Environment.NewLine + ex.ToString());
            }
            WriteDebugLine(DebugTraceLevel.Compact, ResultSummary);
        }
    }
}
