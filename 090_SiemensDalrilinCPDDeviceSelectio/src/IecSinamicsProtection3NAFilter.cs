using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Selects 3NA fuses for a Sinamics converter feeder from a search space built from the
    /// converter's assignment table, not from a search space the caller passes in.
    /// </summary>
    public class IecSinamicsProtection3NAFilter : IecBase3NAFilter
    {
        #region Construction
        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="services">PMD services</param>
        public IecSinamicsProtection3NAFilter(ICpdBackendServiceContainer services)
        {
            Services = services;
        }

        /// <summary>
        /// Wrapper for SelectDeviceForContext. Returns only list of device results regardless of debug info in log
        /// </summary>
        /// <remarks>If no device is selected an empty list is returned. This is the preferred method for using the filter logic.</remarks>
        /// <param name="inputArgs">Parameter to get device</param>
        /// <param name="mlfbSearchSpace">Search space for output device list</param>
        /// <param name="culture">Culture used for plausibility check logging</param>
        /// <param name="filterLog">Plausibility check log</param>
        /// <param name="mlfbResults">List of mlfb (without overview bucket) used by MotorManager and device variants </param>
        /// <returns>First device results of the filter result context</returns>
        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // A null context gives an empty list, never null.
            IFilterResult context = SelectDeviceForContext(inputArgs, mlfbSearchSpace, culture, out filterLog, out mlfbResults);
            IList<IDeviceFilterResult> results = new List<IDeviceFilterResult>();

            if (context != null)
            {
                results = context.FirstDeviceResults;
            }
            return results;
        }
        /// <summary>
        /// Sinamics protection 3NA dependant on inputArgs
        /// </summary>
        /// <param name="inputArgs">Parameters for IEC standard</param>
        /// <param name="mlfbSearchSpace">Search space for output device list</param>
        /// <param name="culture">Culture used for plausibility check logging</param>
        /// <param name="filterLog">Plausibility check log</param>
        /// <param name="mlfbResults">List of mlfb (without overview bucket) used by MotorManager and device variants </param>
        /// <returns>Result context for requested filter (see log for details if no device was found)</returns>
        /// <exception cref="ArgumentException">Thrown if the rated current is missing</exception>
        public override IFilterResult SelectDeviceForContext(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // Inputs that are not SinamicsProtectionFilterInputArgs get past this check but return
            // an empty context with an empty log.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0)
            {
                throw new ArgumentException("RatedCurrent is missing");
            }

            var context = new BaseSinamicsFeederFilterResult(inputArgs);
            mlfbResults = new List<string>();

            filterLog = new DeviceFilterLog(PmdProductGroup.PmdSinamicsProtDev, culture);
            IReadOnlyDictionary<string, string> searchSpaceProtectionDevice = null!;
            DeviceDataSinamics deviceData = new DeviceDataSinamics();
            if (inputArgs is SinamicsProtectionFilterInputArgs args)
            {
                string sinamicsMlfb = args.SinamicsMlfb;
                var failureReasons = deviceData.CheckSinamicsForFeeder(sinamicsMlfb, args.SinamicsVoltage, args.SinamicsFrequency,
                    BaseDeviceData.GetNumberOfPoles(args.Poles), args.SinamicsAltitude, args.SinamicsTemperature,
                    args.Voltage, args.Frequency, args.Standard, args.InstallationAltitude, args.AirTemperatureLoad);

                // Checks the converter against the supply and site conditions first; if any
                // failure reason is found, its reasons replace the log and no fuse is searched.
                if (!failureReasons.HasFailureReason) // abort filtering if sinamics mlfb does not fit
                {
                    if (mlfbSearchSpace != null)
                    {
                        // The search space comes only from the converter data, so a search space
                        // passed in by the caller is rejected.
                        throw new InvalidOperationException("parameter mlfbSearchSpace not supported for sinamics protection devices");
                    }
                    // MlfbHandler.SearchSpace is built only for the 3NA type; for any other type it
                    // is cleared, so no fuse is searched and the invalid-device reason is logged.
                    if (args.ProtectionDeviceType == ShortCircuitProtectionDeviceType.Fuse_3NA)
                    {
                        MlfbHandler.SearchSpace = deviceData.CreateProtectionDeviceSearchSpace((MlfbRegex)args.SinamicsMlfb, new MlfbRegex("^3NA.*"),
                            args.Standard, args.Poles, args.Ikmax3Pole, args.Ikmax1Pole, args.Voltage, args.RatedCurrent, DoUnitTest,
                            Services, out searchSpaceProtectionDevice);
                    }
                    else
                    {
                        MlfbHandler.SearchSpace = null;
                    }
                    if (MlfbHandler.SearchSpace == null || MlfbHandler.SearchSpace.Count <= 0)
                    {
                        filterLog.FailureReasons.AddReason(ReasonNoResult.InvalidProtectionDeviceForSinamics, EnumUtility.GetDescription(PmdProductGroup.PmdSinamicsProtDev), "3NA", null);
                    }
                    else
                    {
                        // Replaces the filter log created above, so the converter log for this
                        // branch is the one that SelectProtectionDevice returns.
                        mlfbResults = SelectProtectionDevice(args, false, culture, out filterLog);

                        List<IDeviceFilterResult> devFilterResults = new List<IDeviceFilterResult>();
                        string entryIdForSinamics = "";
                        if (mlfbResults != null)
                        {
                            foreach (string mlfb in mlfbResults)
                            {
                                IDeviceFilterResult devResult = CreateResult(mlfb, inputArgs);
                                devResult.ResultOfContext = context;
                                devResult.DeviceCount = BaseDeviceData.GetNumberOfPoles(args.Poles);
                                // Each selected mlfb must map to an assignment table entry; a
                                // missing one throws, because the debug getters and CSV need that
                                // id.
                                if (searchSpaceProtectionDevice == null || !searchSpaceProtectionDevice.TryGetValue(mlfb, out entryIdForSinamics))
                                {
                                    throw new InvalidOperationException($"no entryId for ProtDevMlfb='{mlfb}'");
                                }
                                devResult.AssignmentTableEntryId = entryIdForSinamics;
                                devFilterResults.Add(devResult);
                            }
                        }
                        context.AddDeviceResults(devFilterResults);
                        // Device-independent properties come from the entry id of the last result
                        // in the loop; with no results the id is empty and they stay unset.
                        context.SetDeviceIndependentProperties(entryIdForSinamics);
                    }
                }
                else
                {
                    filterLog.FailureReasons = failureReasons;
                }
            }
            return context;
        }

        /// <summary>
        /// Create Sinamics 3NA result with all necessary properties
        /// </summary>
        /// <param name="mlfb">Mlfb of sinamics protection device (3NA)</param>
        /// <param name="inputArgs">Input arguments for other protection devices</param>
        /// <returns>Filter result (only one because RVO method is not supported for Sinamics)</returns>
        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            // Only Sinamics input args carry the panel temperature this result needs.
            if (inputArgs is not SinamicsProtectionFilterInputArgs args)
            {
                throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
            }
            var result = new BaseSinamics3NAFilterResult(mlfb, args.TemperatureInsidePanel);
            return result;
        }

        /// <summary>
        ///  Create new filter result context for requested standard
        /// </summary>
        /// <param name="inputArgs">Parameters</param>
        /// <returns>Context</returns>
        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            return new BaseSinamicsFeederFilterResult(inputArgs);
        }
        #endregion


        #region ProtectionDevices
        /// <summary>
        /// Create correct filter list for selected standard and execute the plausibility check
        /// </summary>
        /// <param name="args">feeder parameter</param>
        /// <param name="restrictToToClassGG">not use for 3NA</param>
        /// <param name="culture">Culture for logging</param>
        /// <param name="filterLog">Protocol for failure reasons</param>
        /// <returns>List of all selected protection device mlfbs (if no results are found the list is empty)</returns>
        protected override IList<string> SelectProtectionDevice(BaseInputArgs args, bool restrictToToClassGG, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            // Voltage is checked here too, because the filters below compare against it as an
            // integer.
            if (args == null || args is not FeederDeviceFilterInputArgs theArgs || theArgs.RatedCurrent <= 0 || theArgs.Voltage <= 0)
            {
                throw new ArgumentException("RatedCurrent or Voltage missing");
            }

            IList<string> resultList = new List<string>();

            // Create device selection list and plausibility check log
            filterLog = new DeviceFilterLog(PmdProductGroup.PmdSinamicsProtDev);

            // Set up filter list for 3NA
            DeviceData3NA deviceData = new DeviceData3NA();
            FilterHandler.Filters = new List<IFilterCriteria>();
            PmdName ratedCurrentPmdName = deviceData.GetPmdNameForRatedCurrent(theArgs.TemperatureInsidePanel, true);
            // A temperature with no matching rated-current column is logged as a failure, and no
            // selection is done, though the other filters are still added.
            if (ratedCurrentPmdName == PmdName.None)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3NA", theArgs.TemperatureInsidePanel, null);
            }
            else
            {
                FilterHandler.AddDouble(ratedCurrentPmdName, PmdCompareCondition.GreaterOrEqual, theArgs.RatedCurrent, false);
            }
            // Voltage is cut to an integer for the filter, so 400.9 V filters as 400 V.
            FilterHandler.AddInt(PmdName.VoltageAC, PmdCompareCondition.GreaterOrEqual, (int)theArgs.Voltage, false);
            FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, theArgs.TemperatureInsidePanel, false);

            // The comparer is a ResultComparer3NA here; setting voltage and poles before
            // SelectMlfbs lets it rank results for this feeder.
            if (!filterLog.FailureReasons.HasFailureReason)
            {
                ((Base3NAFilter.ResultComparer3NA)ResultComparer).Voltage = (int)theArgs.Voltage;
                ((Base3NAFilter.ResultComparer3NA)ResultComparer).Poles = theArgs.Poles;

                resultList = SelectMlfbs(ref filterLog, culture);
            }

            return resultList;
        }
        #endregion
    }
}
