/*
 * Bundles one test case's input arguments, expected results, filter result and filter log, so a
 * test run can check and report them later.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection;

public class BaseFilterResultList
{
    public BaseInputArgs InputArgs { get; private set; }
    public IList<string> ExpectedResults { get; set; }
    public IFilterResult Result { get; private set; }
    /// <summary>
    /// Falls back to a new empty list when Result is null; otherwise returns the result's first
    /// device results as given.
    /// </summary>
    public IList<IDeviceFilterResult> DeviceResults
    {
        get
        {
            IList<IDeviceFilterResult> deviceResults = new List<IDeviceFilterResult>();
            if (Result != null)
            {
                deviceResults = Result.FirstDeviceResults;
            }
            return deviceResults;
        }
    }
    public DeviceFilterLog FilterLog { get; private set; }

    public BaseFilterResultList(BaseInputArgs inputArgs, IList<string> expectedResults, IFilterResult result, DeviceFilterLog filterLog)
    {
        InputArgs = inputArgs;
        ExpectedResults = expectedResults;
        Result = result;
        FilterLog = filterLog;
    }

    /// <summary>
    /// Shallow copy that shares every reference with the source; a null source leaves all
    /// properties null.
    /// </summary>
    public BaseFilterResultList(BaseFilterResultList src)
    {
        if (src != null)
        {
            InputArgs = src.InputArgs;
            ExpectedResults = src.ExpectedResults;
            Result = src.Result;
            FilterLog = src.FilterLog;
        }
    }
}
