/*
 * Collects the device filter results of one filter run, grouped by device position. Each position
 * holds a list of alternative devices and one active choice. AddDeviceResults appends a position
 * and its active index together, which keeps the two lists the same length. The lookup methods
 * rely on that and return null or 0 when a position or an index is out of range. The CSV, header
 * and deep string output walk every alternative at every position, not only the active one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class BaseFilterResult : IFilterResult
    {
        /// <summary>
        /// The outer index is the device position; the inner list holds the alternative results for
        /// that position.
        /// </summary>
        public IList<IList<IDeviceFilterResult>> AllDevicesFilterResults { get; }

        /// <summary>
        /// Runs parallel to AllDevicesFilterResults: entry i is the index of the chosen alternative
        /// at position i, and it is 0 when the position is added.
        /// </summary>
        public IList<int> IndicesOfActiveDevices { get; }

        public IList<IDeviceFilterResult> FirstDeviceResults
        {
            get
            {
                IList<IDeviceFilterResult> result = null;

                if (AllDevicesFilterResults != null && AllDevicesFilterResults.Count > 0)
                {
                    result = AllDevicesFilterResults[0];
                }

                // Never returns null; with no positions it gives an empty array.
                return result ?? Array.Empty<IDeviceFilterResult>();
            }
        }

        public BaseNetVoltage NetVoltage { get; set; }

        protected BaseFilterResult(BaseInputArgs inputArgs)
        {
            this.AllDevicesFilterResults = new List<IList<IDeviceFilterResult>>();
            this.IndicesOfActiveDevices = new List<int>();

            if (inputArgs is StandardInputArgs stdInputArgs)
            {
                // Only StandardInputArgs carry a voltage; for any other input type NetVoltage
                // stays unset.
                NetVoltage = stdInputArgs.Voltage;
            }
        }

        public void AddDeviceResults(IList<IDeviceFilterResult> deviceResults)
        {
            // A null list is ignored, so neither list grows and the positions stay aligned.
            if (deviceResults == null)
            {
                return;
            }

            AllDevicesFilterResults.Add(deviceResults);
            IndicesOfActiveDevices.Add(0);
        }

        public IDeviceFilterResult GetActiveDeviceResultAt(int devicesPosition)
        {
            IDeviceFilterResult result = null;
            // For example, with alternatives [[a, b], [c]] and active indices [1, 0], position 0
            // gives b, position 1 gives c, and position 2 gives null.
            if ((devicesPosition < AllDevicesFilterResults.Count) && (devicesPosition < IndicesOfActiveDevices.Count))
            {
                IList<IDeviceFilterResult> alternativeResults = AllDevicesFilterResults[devicesPosition];
                int activeResultsPosition = IndicesOfActiveDevices[devicesPosition];
                // An active index beyond the last alternative also gives null instead of throwing.
                if(activeResultsPosition < alternativeResults.Count)
                {
                    result = alternativeResults[activeResultsPosition];
                }
            }

            return result;
        }

        public int GetDeviceResultCountAt(int devicesPosition)
        {
            int result = 0;
            // Counts only the devices of the active alternative; if there is no active result, the
            // count is 0.
            IDeviceFilterResult activeDeviceResult = GetActiveDeviceResultAt(devicesPosition);
            if (activeDeviceResult != null)
            {
                result = activeDeviceResult.DeviceCount;
            }

            return result;
        }

        public virtual IList<ResultItemList> GetResultItemLists()
        {
            IList<ResultItemList> results = new List<ResultItemList>();
            // An entry named BaseFilterResult with no items comes first, followed by one list for
            // each alternative at every position.
            results.Add(new ResultItemList("BaseFilterResult", new List<ResultItem>()));

            foreach (IList<IDeviceFilterResult> deviceResultList in AllDevicesFilterResults)
            {
                foreach (IDeviceFilterResult deviceResult in deviceResultList)
                {
                    results.Add(deviceResult.GetResultItemList());
                }
            }

            return results;
        }

        public virtual StringBuilder GetCsv()
        {
            var resultString = new StringBuilder();

            int devicePosition = 0;
            foreach (var device in AllDevicesFilterResults)
            {
                int resultPosition = 0;
                // The output looks like Device[0]: Result[0]: ...;  Result[1]: ...;  Device[1]:
                // ..., with nothing between positions except the last result's terminator.
                resultString.Append($"Device[{devicePosition}]: ");
                foreach (var result in device)
                {
                    resultString.Append($"Result[{resultPosition}]: ");
                    // If a result's GetCsv returns null, only the terminator is appended for it.
                    resultString.Append(result.GetCsv()?.ToString() + ";  ");
                    resultPosition++;
                }

                devicePosition++;
            }

            return resultString;
        }

        public virtual StringBuilder GetCsvHeader()
        {
            var resultString = new StringBuilder();

            int devicePosition = 0;
            foreach (var device in AllDevicesFilterResults)
            {
                int resultPosition = 0;
                resultString.Append($"Device[{devicePosition}]: ");
                foreach (var result in device)
                {
                    resultString.Append($"Result[{resultPosition}]: ");
                    resultString.Append(result.GetCsvHeader()?.ToString() + ";  ");
                    resultPosition++;
                }

                devicePosition++;
            }

            return resultString;
        }

        public virtual string ToString(bool deep)
        {
            var resultString = new StringBuilder();
            // With deep set to false, the method returns an empty string.
            if (deep)
            {
                int devicePosition = 0;
                foreach (var device in AllDevicesFilterResults)
                {
                    int resultPosition = 0;
                    resultString.Append($"Device[{devicePosition}]: ");
                    foreach (var result in device)
                    {
                        resultString.Append($"Result[{resultPosition}]: ");
                        resultString.Append(result.ToString() + ";  ");
                        resultPosition++;
                    }

                    devicePosition++;
                }
            }

            return resultString.ToString();
        }

    }
}
