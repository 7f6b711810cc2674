/*
 * Runs a device filter through a set of test cases and writes the outcome as CSV files.
 * CheckAllInputCombinations resets the counters, checks the filter and the result file, and takes
 * test cases from CreateTestData. If that returns none, it takes them from CreateInputArgs.
 * DoAllTestCases records one result list per case and checks the leading boundary cases by
 * position. CheckAndCreateResultString then classifies each device result through the derived
 * HasExpectedDeviceProperties, tallies the outcome counters and builds the rows. WriteCsvResult
 * saves those rows together with the mlfb search space.
 */
using Siemens.Dalrilin.CPD.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

public abstract class BaseFilterTest
{
    protected BaseFilterTest()
    {
        // Compact is the default trace level for derived tests.
        DebugLevel = DebugTraceLevel.Compact;
    }

    /// <summary>
    /// Must be set, and must agree with DoUnitTest, before a run; otherwise the run stops with only
    /// a failed summary.
    /// </summary>
    public IDeviceFilter DeviceFilter { get; set; }
    public bool DoUnitTest { get; set; }
    public bool WithAddInfos { get; set; }
    public int TestCount { get; set; }
    public int DevicesExpectedOk { get; set; }
    public int DevicesNotExpectedNoneFound { get; set; }
    public int DevicesExpectedNotFound { get; set; }
    public int DevicesExpectedNotOk { get; set; }
    public int DevicesUnexpectedOk { get; set; }
    public int DevicesUnexpectedNotOk { get; set; }
    public int BoundaryFailChecksOk { get; set; }
    public int BoundaryOkChecksOk { get; set; }
    /// <summary>
    /// True when every leading boundary case behaved as required; set by DoAllTestCases.
    /// </summary>
    public bool BoundaryChecksAreOk { get; set; }
    public string ResultSummary { get; set; }
    public string ResultFileName { get; set; }
    /// <summary>
    /// Replaced with a new list at the start of each run and filled with one entry per test case.
    /// </summary>
    public IList<BaseFilterResultList> ResultLists { get; private set; }
    /// <summary>
    /// Supplies the device-result columns of the CSV header, so it must be set before
    /// CheckAndCreateResultString runs.
    /// </summary>
    public IDeviceFilterResult ResultTemplate { get; set; }
    public DebugTraceLevel DebugLevel { get; set; }

    public virtual void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, string deviceType)
    {
        // The counters are reset first so that repeated runs do not accumulate. Each early return
        // below sets only ResultSummary and writes no file.
        TestCount = 0;
        DevicesExpectedOk = 0;
        DevicesNotExpectedNoneFound = 0;
        DevicesExpectedNotFound = 0;
        DevicesExpectedNotOk = 0;
        DevicesUnexpectedOk = 0;
        DevicesUnexpectedNotOk = 0;
        BoundaryFailChecksOk = 0;
        BoundaryOkChecksOk = 0;
        ResultLists = new List<BaseFilterResultList>();

        if (DeviceFilter == null)
        {
            ResultSummary = string.Format(CultureInfo.InvariantCulture, "tested {0}: failed (no DeviceFiler)", deviceType);
            return;
        }

        // The filter and the test must be in the same mode; a mismatch ends the run before any
        // file is touched.
        if (DoUnitTest != DeviceFilter.DoUnitTest)
        {
            ResultSummary = "failed (DoUnitTest != Device.DoUnitTest)";
            return;
        }

        var resultFilePath = CreateTestfilePath("DeviceFilter", deviceType, "csv", DoUnitTest, WithAddInfos);

        // perhaps file is open?
        if (File.Exists(resultFilePath))
        {
            // Opening an existing result file with FileMode.Open requests read and write access,
            // so a file held by another process throws and ends the run. The stream is closed
            // again before the run continues.
            try
            {
                using FileStream stream = new(resultFilePath, FileMode.Open);
                if (!stream.CanWrite)
                {
                    ResultSummary = "failed (cannot write " + resultFilePath + ")";
                    return;
                }
            }
            catch
            {
                ResultSummary = "failed (cannot write " + resultFilePath + ")";
                return;
            }
        }

        // A null service container passes null to the filter.
        DeviceFilter.Services = services?.Backend;

        // create test cases
        var testDataList = CreateTestData(inputArgsTemplate, out int boundaryFail, out int boundaryOk);
        // An empty list from CreateTestData selects the fallback, which overwrites both boundary
        // counts.
        if (testDataList.Count <= 0)
        {
            // create test cases
            var testInputsList = CreateInputArgs(inputArgsTemplate, out boundaryFail, out boundaryOk);
            if (testInputsList == null || testInputsList.Count <= 0)
            {
                ResultSummary = string.Format(CultureInfo.InvariantCulture, "tested {0}: failed (create test data)", deviceType);
                return;
            }
            foreach (var input in testInputsList)
            {
                // Generated inputs carry no expected results, so HasExpectedDeviceProperties later
                // receives null for them.
                TestData td = new(null, input);
                testDataList.Add(td);
            }
        }

        TestCount = testDataList.Count;
        BoundaryChecksAreOk = DoAllTestCases(testDataList, boundaryFail, boundaryOk, out var searchedMlfbs);
        // Derived classes may replace or reorder the lists before they are reported; the base
        // returns them unchanged.
        ResultLists = CheckResultLists(ResultLists);

        // Must run after DoAllTestCases and CheckResultLists, because it reads ResultLists and
        // fills the outcome counters that the summary reports.
        var resultStrings = CheckAndCreateResultString();

        ResultSummary = string.Format(CultureInfo.InvariantCulture,
            "tested {0}, {1} testcases, expected devices: ok={2}, not ok={3}, not found={4}, no devices expected={5}, unexpected devices: ok={6}, not ok={7}, boundary test ok={8}, boundaryFail ok={9}, boundaryOk ok={10}, DoUnitTests={11}",
            deviceType, testDataList.Count, DevicesExpectedOk, DevicesExpectedNotOk, DevicesExpectedNotFound, DevicesNotExpectedNoneFound,
            DevicesUnexpectedOk, DevicesUnexpectedNotOk, BoundaryChecksAreOk, BoundaryFailChecksOk, BoundaryOkChecksOk, DoUnitTest);

        if (WithAddInfos)
        {
            ResultSummary += string.Format(CultureInfo.InvariantCulture, "result file={0}", resultFilePath);
        }

        // The summary becomes the last CSV line, after the newline marker line.
        resultStrings.Add(ResultSummary);
        WriteCsvResult(resultFilePath, resultStrings, deviceType, searchedMlfbs);
        WriteDebugLine(DebugTraceLevel.Compact, ResultSummary);
    }

    public abstract void CheckAllInputCombinations(ICpdServiceContainer services, BaseInputArgs inputArgsTemplate, bool doUnitTest);

    /// <summary>
    /// Override point for storing a derived result-list type.
    /// </summary>
    protected virtual BaseFilterResultList CreateResultList(BaseInputArgs inputArgs, IList<string> expectedResults, IFilterResult result, DeviceFilterLog filterLog)
    {
        return new BaseFilterResultList(inputArgs, expectedResults, result, filterLog);
    }

    /// <summary>
    /// The base returns an empty list with zero boundary counts, which makes
    /// CheckAllInputCombinations fall back to CreateInputArgs.
    /// </summary>
    public virtual IList<TestData> CreateTestData(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk)
    {
        boundaryFail = default;
        boundaryOk = default;

        IList<TestData> testDatas = new List<TestData>();
        return testDatas;
    }

    /// <summary>
    /// DoAllTestCases treats the first boundaryFail entries as cases that must find no device and
    /// the next boundaryOk entries as cases that must find one, so the order of the returned list
    /// matters.
    /// </summary>
    public abstract IList<BaseInputArgs> CreateInputArgs(BaseInputArgs inputArgsTemplate, out int boundaryFail, out int boundaryOk);

    protected virtual IList<BaseFilterResultList> CheckResultLists(IList<BaseFilterResultList> resultsList)
    {
        return resultsList;
    }

    /// <summary>
    /// Null parts become empty strings. The folder sits under the local application data folder in
    /// CpdTest. Its name is a fixed prefix, the current day as yyyy-MM-dd, and suffixes for
    /// unit-test mode and additional infos, and it is created if missing. The file name is plain
    /// concatenation: DeviceFilter, Fuses and csv give DeviceFilterFuses.csv.
    /// </summary>
    public static string CreateTestfilePath(string testType, string testName, string fileExt, bool doUnitTest, bool withAddInfos)
    {
        testType ??= "";
        testName ??= "";
        fileExt ??= "";

        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CpdTest", "FP6.4.0.5_" + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + (doUnitTest ? "_Pmd" : "_TstService") + (withAddInfos ? "_AddInfos" : ""));
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        string filePath = dir + "\\" + testType + testName + "." + fileExt;
        return filePath;
    }

    public abstract DeviceFilterTestResult HasExpectedDeviceProperties(BaseInputArgs inputArgs, IDeviceFilterResult result, SelectionFailureReasons failureReasons, IList<string> expectedResults);

    /// <summary>
    /// With results, an expected device gives ExpectedAndOk or ExpectedAndNotOk depending on
    /// hasExpectedProperties, and an unexpected device gives the Unexpected pair. Without results,
    /// hasExpectedProperties is ignored: expected gives ExpectedAndNotFound, and not expected gives
    /// NotExpectedAndNoneFound.
    /// </summary>
    protected static DeviceFilterTestResult MapToFilterTestResult(bool deviceExpected, bool hasExpectedProperties, bool hasResults)
    {
        DeviceFilterTestResult resultOk;

        if (hasResults)
        {
            if (deviceExpected)
            {
                resultOk = hasExpectedProperties ? DeviceFilterTestResult.DeviceIsExpectedAndOk : DeviceFilterTestResult.DeviceIsExpectedAndNotOk;
            }
            else
            {
                resultOk = hasExpectedProperties ? DeviceFilterTestResult.DeviceIsUnexpectedAndOk : DeviceFilterTestResult.DeviceIsUnexpectedAndNotOk;
            }
        }
        else
        {
            if (deviceExpected)
            {
                resultOk = DeviceFilterTestResult.DeviceIsExpectedAndNotFound;
            }
            else
            {
                resultOk = DeviceFilterTestResult.DeviceIsNotExpectedAndNoneFound;
            }
        }

        return resultOk;
    }

    /// <summary>
    /// Returns the Current of every pair in the table for 400, 500 or 690 V, in table order; any
    /// other voltage gives an empty list.
    /// </summary>
    public static IList<double> GetIecStandardCurrents(int voltage)
    {
        IEnumerable<PowerCurrentPair> iecCurrents = null;
        switch (voltage)
        {
            case 400:
                iecCurrents = IecConstants.CurrentPowerAssociation400VIE3;
                break;
            case 500:
                iecCurrents = IecConstants.CurrentPowerAssociation500VIE3;
                break;
            case 690:
                iecCurrents = IecConstants.CurrentPowerAssociation690VIE3;
                break;
        }

        IList<double> standardCurrents = new List<double>();
        if (iecCurrents != null)
        {
            foreach (var pair in iecCurrents)
            {
                standardCurrents.Add(pair.Current);
            }
        }
        return standardCurrents;
    }

    /// <summary>
    /// Increments the counter for the outcome. Returns true only for ExpectedAndOk and
    /// NotExpectedAndNoneFound, so unexpected results are counted but not ok. Any other value
    /// throws.
    /// </summary>
    private bool CountAndSummarizeResults(DeviceFilterTestResult expected)
    {
        bool isOk = false;
        switch (expected)
        {
            case DeviceFilterTestResult.DeviceIsExpectedAndOk:
                DevicesExpectedOk++;
                isOk = true;
                break;

            case DeviceFilterTestResult.DeviceIsNotExpectedAndNoneFound:
                DevicesNotExpectedNoneFound++;    // es wurden keine Geräte gefunden, aber auch keine erwartet
                isOk = true;
                break;

            case DeviceFilterTestResult.DeviceIsExpectedAndNotOk:
                DevicesExpectedNotOk++;
                break;

            case DeviceFilterTestResult.DeviceIsExpectedAndNotFound:
                DevicesExpectedNotFound++;        // es wurde kein Gerät gefunden, aber eines oder mehrere erwartet
                break;

            case DeviceFilterTestResult.DeviceIsUnexpectedAndOk:
                DevicesUnexpectedOk++;            // ok und es gab kein Erwartungsergebnis
                break;

            case DeviceFilterTestResult.DeviceIsUnexpectedAndNotOk:
                DevicesUnexpectedNotOk++;        // not ok, aber es gab kein Erwartungsergebnis
                break;

            default:
                throw new InvalidOperationException("unsupported FilterResult=" + expected);
        }

        return isOk;
    }

    /// <summary>
    /// Runs every case through the filter in list order and stores one result list per case. With
    /// boundaryFail 2 and boundaryOk 3, cases 0 and 1 must find no device and cases 2 to 4 must
    /// find at least one. Only the count of the first device result set is checked.
    /// </summary>
    private bool DoAllTestCases(IList<TestData> testDataList, int boundaryFail, int boundaryOk, out IList<string> mlfbSearchSpace)
    {
        TestCount = testDataList.Count;
        int logCount = 1;
        int index = 0;
        mlfbSearchSpace = null;

        foreach (var testData in testDataList)
        {
            WriteDebugLine(DebugTraceLevel.Verbose, "testing {0} from {1}, inputArgs={2}", logCount++, testDataList.Count, testData.ToString());
            // No further context is passed, parsing uses the invariant culture, and the failure
            // hints are not used.
            var result = DeviceFilter.SelectDeviceForContext(testData.InputArgs, null, CultureInfo.InvariantCulture, out var filterLog, out var failureHints);
            ResultLists.Add(CreateResultList(testData.InputArgs, testData.ExpectedResults, result, filterLog));

            // A null result counts as zero devices.
            int deviceNumber = result == null ? 0 : result.GetDeviceResultCountAt(0);

            // check boundaryFail, must Count == 0 result
            if ((index < boundaryFail) && (deviceNumber == 0))
            {
                BoundaryFailChecksOk++;
            }

            // check boundaryOk, must Count > 0 result
            if (boundaryFail <= index && index < (boundaryFail + boundaryOk) && (deviceNumber > 0))
            {
                BoundaryOkChecksOk++;
            }

            // save searched mlfbs
            if (mlfbSearchSpace == null && deviceNumber > 0 && filterLog.FilterLogEntries.Count > 0)
            {
                mlfbSearchSpace = filterLog.FilterLogEntries[0].MlfbsBefore;
            }

            ++index;
        }

        // all should have the expexted results
        return (BoundaryFailChecksOk == boundaryFail) && (BoundaryOkChecksOk == boundaryOk);
    }

    /// <summary>
    /// Builds one CSV row per device result, or one row per case that found none. It then inserts
    /// the header at the front and appends a newline marker line. Each call increments the outcome
    /// counters, so calling it twice in one run counts every result twice.
    /// </summary>
    public IList<string> CheckAndCreateResultString()
    {
        List<string> resultStrings = new();

        StringBuilder sb = new();

        int listNumber = 0;
        foreach (var resultList in ResultLists)
        {
            var inputArgs = resultList.InputArgs;
            var results = resultList.DeviceResults;

            // count number of results manually
            listNumber++;

            // A case without device results is judged from its failure reasons alone, with no
            // device and no expected results.
            if (results == null || results.Count <= 0)
            {
                // check input args
                var resultOkOrFail = HasExpectedDeviceProperties(inputArgs, null, resultList.FilterLog.FailureReasons, null);
                bool isOk = CountAndSummarizeResults(resultOkOrFail);

                sb.Append(inputArgs.GetCsv());
                sb.Append(Definitions.CsvQuote + (isOk ? "yes" : "no") + Definitions.CsvQuote + Definitions.CsvSep);
                sb.Append(Definitions.CsvQuote + resultOkOrFail.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
                sb.Append(Definitions.CsvQuote + "no results" + Definitions.CsvQuote + Definitions.CsvSep);              // and no DeviceFilterResults
                // Only the first failure reason is written; an empty string is written when there
                // is none.
                string failReason = resultList.FilterLog.FailureReasons.HasFailureReason ? resultList.FilterLog.FailureReasons.Reasons[0].ToString() : "";
                sb.Append(Definitions.CsvQuote + "Failure=" + failReason + Definitions.CsvQuote + Definitions.CsvSep); // last item: failure reasons

                resultStrings.Add(sb.ToString());

                sb.Clear();

                continue;
            }

            // check device results
            uint resultIndex = 1;
            // write result data
            foreach (var devResult in results)
            {
                // Expected results come from the test data and are null for inputs made by
                // CreateInputArgs.
                var resultOkOrFail = HasExpectedDeviceProperties(inputArgs, devResult, null, resultList.ExpectedResults);
                bool isOk = CountAndSummarizeResults(resultOkOrFail);

                // input 
                sb.Append(inputArgs.GetCsv());
                // check count  
                sb.Append(Definitions.CsvQuote + (isOk ? "yes" : "no") + Definitions.CsvQuote + Definitions.CsvSep);
                // check results 
                sb.Append(Definitions.CsvQuote + resultOkOrFail.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
                // device result columns
                sb.Append(devResult.GetCsv());

                if (WithAddInfos)
                {
                    sb.Append(Definitions.CsvQuote + "Addinfos, ignore for comparison" + Definitions.CsvQuote + Definitions.CsvSep);
                    sb.Append(Definitions.CsvQuote + resultIndex.ToString(CultureInfo.InvariantCulture) + Definitions.CsvQuote + Definitions.CsvSep);
                }

                sb.Append(Definitions.CsvQuote + resultIndex.ToString() + Definitions.CsvQuote + Definitions.CsvSep);
                resultStrings.Add(sb.ToString());

                // The builder is reused for every row, so it is cleared after each one.
                sb.Clear();

                resultIndex++;
            }
        }

        // write header
        if (ResultLists.Count > 0)
        {
            sb.Append(ResultLists[0].InputArgs.GetCsvHeader());
        }
        else
        {
            sb.Append(Definitions.CsvQuote + "No valid test cases" + Definitions.CsvQuote + Definitions.CsvSep);
        }

        sb.Append(Definitions.CsvQuote + "Test is ok" + Definitions.CsvQuote + Definitions.CsvSep);
        sb.Append(Definitions.CsvQuote + "Device has expected properties" + Definitions.CsvQuote + Definitions.CsvSep);
        // filter results header columns    
        sb.Append(ResultTemplate.GetCsvHeader());
        if (WithAddInfos)
        {
            sb.Append(Definitions.CsvQuote + "Addinfos, ignore for comparison" + Definitions.CsvQuote + Definitions.CsvSep);
            sb.Append(Definitions.CsvQuote + "subresult number" + Definitions.CsvQuote + Definitions.CsvSep);
        }

        resultStrings.Insert(0, sb.ToString());

        sb.Clear();
        resultStrings.Add("\n"); // end of file marker for diff

        return resultStrings;
    }

    /// <summary>
    /// Overwrites the result file. It then writes the mlfb search space, one per line, to a
    /// separate SearchedMlfbs file, but only when a search space was found. A SystemException, such
    /// as an I/O or access error, replaces ResultSummary with the error text instead of
    /// propagating.
    /// </summary>
    private void WriteCsvResult(string resultFilePath, IList<string> resultStrings, string deviceType, IList<string> mlfbSearchSpace)
    {
        try
        {
            using (StreamWriter file = new(resultFilePath))
            {
                foreach (string str in resultStrings)
                {
                    file.WriteLine(str);
                }
                file.Flush();
                file.Close();
            }

            string filePathMlfbs = CreateTestfilePath("SearchedMlfbs", deviceType, "csv", DoUnitTest, WithAddInfos);
            if (mlfbSearchSpace != null)
            {
                using StreamWriter file = new(filePathMlfbs);
                foreach (string mlfb in mlfbSearchSpace)
                {
                    file.WriteLine(mlfb);
                }
                file.Flush();
                file.Close();
            }
        }
        catch (SystemException e)
        {
            ResultSummary = string.Format(CultureInfo.InvariantCulture, "cannot write " + resultFilePath + " (perhaps currently open?):\n" + e, Array.Empty<object>());
            WriteDebugLine(DebugTraceLevel.Compact, ResultSummary);
        }

        WriteDebugLine(DebugTraceLevel.Compact, ResultSummary);
    }

    protected void WriteDebugLine(DebugTraceLevel minLevel, string format, params object[] args)
    {
        if (DebugLevel >= minLevel)
        {
        }
    }

    [SuppressMessage("Design", "CA1034:Nested types should not be visible", Justification = "<Pending>")]
    public class TestData
    {
        public IList<string> ExpectedResults { get; set; }
        public BaseInputArgs InputArgs { get; set; }

        public TestData(IList<string> expectedResults, BaseInputArgs inputArgs)
        {
            InputArgs = inputArgs;
            ExpectedResults = expectedResults;
        }
    }
}
