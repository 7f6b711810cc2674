/*
 * Restricts the inherited 3RV device search to load groups whose summed current and station
 * temperature pass the load-group plausibility check. Input of any other argument type returns an
 * empty list with a fresh log and no reason recorded.
 */
using System.Globalization;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecLoadGroup3RVFilter : IecBase3RVFilter
    {
        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog,
            out IList<string> mlfbResults)
        {
            IList<IDeviceFilterResult> deviceFilterResults = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(PmdDataLib.Common.PmdProductGroup.Pmd3RV, culture);

            if (inputArgs is IecLoadGroupDeviceFilterInputArgs iecLoadGroupDeviceFilterInputArgs)
            {
                if (LoadGroupHelper.CheckLoadGroup(iecLoadGroupDeviceFilterInputArgs.LoadGroupModel, iecLoadGroupDeviceFilterInputArgs.StationTemperature,
                        iecLoadGroupDeviceFilterInputArgs.MountingPosition, out var failureReason))
                {
                    // The base call replaces filterLog and mlfbResults, so the log created above
                    // is returned only when the check fails or the input type does not match.
                    deviceFilterResults = base.SelectDevice(inputArgs, mlfbSearchSpace, culture, out filterLog, out mlfbResults);
                }
                else
                {
                    filterLog.FailureReasons.AddReason(failureReason);
                }
            }

            return deviceFilterResults;
        }
    }
}
