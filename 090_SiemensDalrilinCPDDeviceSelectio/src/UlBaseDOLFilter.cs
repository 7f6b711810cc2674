namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Cyravex.Plugin.Product.LoadFeeder;

    using Siemens.Dalrilin.CableDimensioning.Common.Ul;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.DeviceSelection.Common;
    using Siemens.Dalrilin.CPD.DeviceSelection.DeviceData;
    using Siemens.Dalrilin.CPD.DeviceSelection.Interfaces;
    using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
    using Siemens.Dalrilin.PmdDataLib.Common;

    /// <summary>
    /// Class providing LVDirect device selection based on specific filter criteria
    /// </summary>
    public class UlBaseDOlFilter : BaseDOlFilter, IUlDeviceSelector
    {
        /// <summary>
        /// Cached list of short circuit current ratings.
        /// </summary>
        private List<int> m_ShortCircuitCurrentRatings;

        /// <summary>
        /// Cached voltage to power list.
        /// </summary>
        private IDictionary<UlMainCircuitVoltage, List<double>> m_VoltageToPowerList;

        /// <summary>
        /// Cached voltage to flc list.
        /// </summary>
        private IDictionary<UlMainCircuitVoltage, List<double>> m_VoltageToFlcList;

        /// <summary>
        /// Initializes a new instance of the <see cref="UlBaseDOlFilter"/> class.
        /// </summary>
        /// <param name="services">Services handler</param>
        public UlBaseDOlFilter(ICpdBackendServiceContainer services)
            : base(services, PmdProductGroup.PmdMasterTableUl)
        {
        }

        /// <summary>
        /// Gets the short circuit current rating list.
        /// </summary>
        /// <value>The short circuit current rating list.</value>
        public List<int> ShortCircuitCurrentRatings
        {
            get
            {
                if (m_ShortCircuitCurrentRatings == null)
                {
                    m_ShortCircuitCurrentRatings = GetShortCircuitCurrentRatingList();
                }

                return m_ShortCircuitCurrentRatings;
            }
        }
        
        /// <summary>
        /// Gets the voltage to flc list list.
        /// </summary>
        /// <value>The voltage to flc list.</value>
        public IDictionary<UlMainCircuitVoltage, List<double>> VoltageToFlcList
        {
            get
            {
                if (m_VoltageToFlcList == null)
                {
                    m_VoltageToFlcList = GetVoltageToFlcListList();
                }

                return m_VoltageToFlcList;
            }
        }

        /// <summary>
        /// Gets the voltage to power list.
        /// </summary>
        /// <value>The voltage to power list.</value>
        public IDictionary<UlMainCircuitVoltage, List<double>> VoltageToPowerList
        {
            get
            {
                if (m_VoltageToPowerList == null)
                {
                    m_VoltageToPowerList = GetVoltageToPowerListList();
                }

                return m_VoltageToPowerList;
            }
        }

        /// <summary>
        /// Selects a combination of UL protection devices, that must include Isolation device, Overload protecion and contactor
        /// </summary>
        /// <param name="inputArgs">Device selector input parameters</param>
        /// <param name="filterLog">Log with information, if there is restriction in the selection algorithm</param>
        /// <param name="alternatives">Contains info what should be considered to get more results</param>
        /// <returns>
        /// Returns a list of Feeder results
        /// </returns>
        public IList<UlDeviceSelectorResult> SelectBestFeeder(UlDeviceSelectorInputArgs inputArgs, out DeviceFilterLog filterLog, out UlParametersToGetValidFeeder alternatives)
        {
            var masterTable = new List<UlMasterTableElement>();

            var ret = new List<UlDeviceSelectorResult>();

            // Every selection run sets the MLFB handler to the "Export_UL" data set first, because
            // the same handler may have been left on another export by an earlier call.
            MlfbHandler.Set(Services, "Export_UL");
            
            // SelectProtectionDevice always assigns filterLog and alternatives, so both out
            // parameters are set even when inputArgs is null and no MLFB comes back.
            foreach (var mlfbResult in this.SelectProtectionDevice(inputArgs, out filterLog, out alternatives))
            {
                masterTable.Add(new UlMasterTableElement(mlfbResult));
            }

            foreach (var table in masterTable)
            {
                var result = this.FindBestDevicesWithSameConnectionType(table, inputArgs);

                // A feeder counts only when a result exists and all three device lookups in
                // FindBestDevices succeeded.
                if (result != null && result.FeederButNoDevicesFound == false)
                {
                    // Feeders whose overload device MLFB contains the electronic overload relay
                    // transformer prefix are dropped, and a missing overload device or MLFB keeps
                    // the feeder.
                    if (result.OverloadProtectionMlfb == null || result.OverloadProtectionMlfb.ArticleMlfb == null || !result.OverloadProtectionMlfb.ArticleMlfb.Contains(Constants.ElectronicOverloadRelayTransformerMlfbStart))
                    {
                        ret.Add(result);
                    }
                }
            }

            var comparer = new UlResultComparer(inputArgs);

            // Results are sorted before duplicates are removed, so RemoveDoubleResults sees them
            // in ranked order.
            ret.Sort(comparer);

            // An empty master table means filtering itself found nothing, so the reasons are taken
            // from the filter log.
            if (masterTable.Count == 0 && filterLog != null) // No masterdata, because no results
            {
                filterLog.ExtractFailureReasonsFromLog();
            }
            else if (ret.Count == 0 && filterLog != null)
            {
                // Feeders were found but all were rejected afterwards, and the failure is reported
                // as an unsupported control voltage with the requested control voltage type and
                // value.
                filterLog.FailureReasons.AddReason(ReasonNoResult.ControlVoltageNotSupportedByFeeders, string.Empty, inputArgs?.ControlCircuitVoltageType.ToString(), inputArgs?.ControlCircuitVoltage.ToString(CultureInfo.InvariantCulture));
            }

            // Duplicates are removed only when wildcard MLFBs are not delivered.
            if (!DeliverWildcardMlfbs)
            {
                RemoveDoubleResults(ret);
            }

            return ret;
        }

        /// <summary>
        /// Selects the device.
        /// </summary>
        /// <param name="inputArgs">The input arguments.</param>
        /// <param name="mlfbSearchSpace">The MLFB search space.</param>
        /// <param name="culture">The culture.</param>
        /// <param name="filterLog">The filter log.</param>
        /// <param name="mlfbResults">The MLFB results.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // This selector answers only through SelectBestFeeder, and the generic IEC entry point
            // always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets all verified usbas master table elements.
        /// </summary>
        public IEnumerable<UlMasterTableElement> GetMasterTable()
        {
            // Report all filter or failure reasons if something goes wrong.
            var filterLog = new DeviceFilterLog(PmdProductGroup.PmdMasterTableUl);

            var masterTable = new List<UlMasterTableElement>();

            MlfbHandler.Set(Services, "Export_UL");

            // Clearing the filters makes this query return every MLFB of the data set, and only
            // elements that pass Verify are kept.
            FilterHandler.Filters = new List<IFilterCriteria>();

            foreach (var mlfbResult in SelectMlfbs(ref filterLog, CultureInfo.InvariantCulture))
            {
                var masterTableElement = new UlMasterTableElement(mlfbResult);

                if (masterTableElement.Verify())
                {
                    masterTable.Add(masterTableElement);
                }
            }

            return masterTable;
        }

        /// <summary>
        /// Selects a protection device.
        /// </summary>
        /// <param name="inputArgs">Device selector input parameters</param>
        /// <param name="filterLog">Log with info if there is restriction in the selection algorithm</param>
        /// <param name="alternatives">Parameters to get valid feeder</param>
        /// <returns>
        /// Returns a list of DALRILIN Protection devices
        /// </returns>
        private IList<string> SelectProtectionDevice(UlDeviceSelectorInputArgs inputArgs, out DeviceFilterLog filterLog, out UlParametersToGetValidFeeder alternatives)
        {
            IList<string> result = new List<string>();

            alternatives = null;

            // Report all filter or failure reasons if something goes wrong.
            filterLog = new DeviceFilterLog(PmdProductGroup.PmdMasterTableUl);
            
            // With null input the log stays empty, so the caller reads an empty master table and
            // takes its failure reasons from the log.
            if (inputArgs == null)
            {
                alternatives = null;

                return new List<string>();
            }

            // Init filter handler (needed, if you want to run filtering several times without all filters being reset)
            FilterHandler.Filters = new List<IFilterCriteria>();
            
            // Each Add*Filter call appends criteria to FilterHandler.Filters, so the list must be
            // reset above before the first of them.
            AddVoltageFilter(inputArgs);

            AddFlcFilter(inputArgs);

            AddFlaFilter(inputArgs);

            AddContactorTypeFilter(inputArgs);

            AddConstructionTypeFilter(inputArgs);

            AddCoordinationTypeFilter(inputArgs);

            AddShortCircuitCurrentRatingFilter(inputArgs);

            AddOverloadProtectionFilter(inputArgs);

            AddPowerFilter(inputArgs);

            // MLFBs are queried only while the log holds no failure reason; otherwise an empty
            // list comes back.
            if (filterLog.FailureReasons.HasFailureReason == false)
            {
                result = SelectMlfbs(ref filterLog, CultureInfo.InvariantCulture);
            }

            return result;
        }

        /// <summary>
        /// Adds the overload protection filter.
        /// </summary>
        /// <param name="inputArgs">The input args.</param>
        private void AddOverloadProtectionFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            switch (inputArgs.OverloadProtection)
            {
                // The electronic relay 575 option matches only rows whose optional suggested
                // product MLFB is empty.
                case CpdOverloadProtection.InMCB:
                    {
                        FilterHandler.AddString(PmdName.MasterTableUl_OverloadRelayRegex, PmdCompareCondition.Equal, string.Empty);
                        break;
                    }

                case CpdOverloadProtection.ThermalOverloadRelay:
                    {
                        FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableUl_OverloadRelayRegex, PmdCompareCondition.StartsWith, Constants.ThermalOverloadRelayMlfbStart, "^");
                        break;
                    }

                case CpdOverloadProtection.ElectronicalOverloadRelay:
                    {
                        FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableUl_OverloadRelayRegex, PmdCompareCondition.StartsWith, Constants.ElectronicOverloadRelayMlfbStart, "^");
                        break;
                    }

                // The three SIMOCODE pro variants share one MLFB prefix and cannot be told apart
                // by this filter.
                case CpdOverloadProtection.SimocodePro:
                    {
                        FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableUl_OverloadRelayRegex, PmdCompareCondition.StartsWith, Constants.SimocodeProMlfbStart, "^");
                        break;
                    }

                case CpdOverloadProtection.SimocodeProV:
                    {
                        FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableUl_OverloadRelayRegex, PmdCompareCondition.StartsWith, Constants.SimocodeProMlfbStart, "^");
                        break;
                    }

                case CpdOverloadProtection.SimocodeProS:
                    {
                        FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableUl_OverloadRelayRegex, PmdCompareCondition.StartsWith, Constants.SimocodeProMlfbStart, "^");
                        break;
                    }
            }
        }

        /// <summary>
        /// Adds the power filter.
        /// </summary>
        /// <param name="inputArgs">The input arguments.</param>
        private void AddPowerFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            // Power must match a master table value exactly, so callers are expected to pick
            // values from VoltageToPowerList.
            FilterHandler.AddDouble(PmdName.MasterTableUl_Power, PmdCompareCondition.Equal, inputArgs.Power);
        }

        /// <summary>
        /// Adds the short circuit current rating filter.
        /// </summary>
        /// <param name="inputArgs">The input args.</param>
        private void AddShortCircuitCurrentRatingFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            // A rating of zero or less adds no short circuit filter.
            if (inputArgs.ShortCircuitCurrentRating > 0)
            {
                // Basic contactor M starters are checked against a separate basic rating column,
                // both in kA.
                if (inputArgs.UlConstructionType != UlConstructionType.A)
                {
                    FilterHandler.AddInt(PmdName.MasterTableUl_ShortCircuitRating, PmdCompareCondition.GreaterOrEqual, inputArgs.ShortCircuitCurrentRating);
                }
                else
                {
                    FilterHandler.AddInt(PmdName.MasterTableUl_StandardShortCircuitRating, PmdCompareCondition.GreaterOrEqual, inputArgs.ShortCircuitCurrentRating);
                }
            }
        }

        /// <summary>
        /// Adds the coordination type filter.
        /// </summary>
        /// <param name="inputArgs">The input args.</param>
        private void AddCoordinationTypeFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            // Rows without a coordination type are always excluded.
            FilterHandler.AddEnum(PmdName.MasterTableUl_CoordinationType, PmdCompareCondition.NotEqual, CpdCoordinationType.None);

            // UL508E adds no equality filter, so it accepts every coordination type that is set.
            if (inputArgs.CoordinationType != CpdCoordinationType.None)
            {
                FilterHandler.AddEnum(PmdName.MasterTableUl_CoordinationType, PmdCompareCondition.Equal, inputArgs.CoordinationType);
            }
        }

        /// <summary>
        /// Adds the construction type filter.
        /// </summary>
        /// <param name="inputArgs">The input args.</param>
        private void AddConstructionTypeFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            if (inputArgs.UlConstructionType == UlConstructionType.A)
            {
                // Basic contactor M starters are looked up among combination starter rows, and
                // their ratings and voltages come from the basic columns and mapped voltages.
                FilterHandler.AddEnum(PmdName.MasterTableUl_ConstructionType, PmdCompareCondition.Equal, UlConstructionType.C);
            }
            else
            {
                FilterHandler.AddEnum(PmdName.MasterTableUl_ConstructionType, PmdCompareCondition.Equal, inputArgs.UlConstructionType);
            }
        }

        /// <summary>
        /// Adds the contac type filter.
        /// </summary>
        /// <param name="inputArgs">The input args.</param>
        private void AddContactorTypeFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            var contactorType = GetContactorType(inputArgs.StartType);

            // Start types that map to ContactorType.None add no contactor filter.
            if (contactorType == ContactorType.Standard)
            {
                FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableUl_ContactorRegex, PmdCompareCondition.StartsWith, Constants.ContactorMlfbStart, "^");
            }
            else if (contactorType == ContactorType.Semiconductor)
            {
                FilterHandler.AddStringSpecialCharacter(PmdName.MasterTableUl_ContactorRegex, PmdCompareCondition.StartsWith, Constants.SemiconductorContactorMlfbStart, "^");
            }
        }

        /// <summary>
        /// Adds the fla filter.
        /// </summary>
        /// <param name="inputArgs">The input args.</param>
        private void AddFlaFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            var currentFla = inputArgs.CurrentFla;

            // A service factor below the threshold reduces the current that is checked against the
            // ranges; for example 10 A with a factor of 0.9 is checked as 9 A.
            if (inputArgs.ServiceFactor < UlConstants.ServiceFactorThreshold)
            {
                currentFla *= UlConstants.CurrentReductionByServiceFactor;
            }

            // The current must lie inside the overload setting range, lower <= current <= upper,
            // with both bounds inclusive.
            if (inputArgs.UlConstructionType == UlConstructionType.C || inputArgs.UlConstructionType == UlConstructionType.A)
            {
                // Check overload range
                FilterHandler.AddDouble(PmdName.MasterTableUl_OverloadLowerCurrentOLR, PmdCompareCondition.SmallerOrEqual, currentFla);
                FilterHandler.AddDouble(PmdName.MasterTableUl_OverloadUpperCurrentOLR, PmdCompareCondition.GreaterOrEqual, currentFla);
            }
            else if (inputArgs.UlConstructionType == UlConstructionType.F)
            {
                // Check breaker range
                FilterHandler.AddDouble(PmdName.MasterTableUl_OverloadLowerCurrentMCB, PmdCompareCondition.SmallerOrEqual, currentFla);
                // Circuit breaker or fuse constructions check the protection device range instead,
                // and any other construction type adds no current filter.
                FilterHandler.AddDouble(PmdName.MasterTableUl_OverloadUpperCurrentMCB, PmdCompareCondition.GreaterOrEqual, currentFla);
            }
        }

        /// <summary>
        /// Adds the FLC Filter
        /// </summary>
        /// <param name="inputArgs">The input args.</param>
        private void AddFlcFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            // FLC needs an exact match, so it must be one of the values in VoltageToFlcList for
            // the selected voltage.
            FilterHandler.AddDouble(PmdName.MasterTableUl_CurrentFlc, PmdCompareCondition.Equal, inputArgs.CurrentFlc);
        }

        /// <summary>
        /// Adds the voltage filter.
        /// </summary>
        /// <param name="inputArgs">The input args.</param>
        private void AddVoltageFilter(UlDeviceSelectorInputArgs inputArgs)
        {
            if (inputArgs.UlConstructionType != UlConstructionType.A)
            {
                var netVoltageString = GetVoltageString(inputArgs.UlMainCircuitVoltage);
                FilterHandler.AddString(PmdName.MasterTableUl_UlMainCircuitVoltage, PmdCompareCondition.Equal, netVoltageString);
            }
            else
            {
                // Basic contactor M starters fold the wye voltages into their plain ratings, for
                // example 480Y/277V is searched as "480V".
                var netVoltage = string.Empty;
                switch (inputArgs.UlMainCircuitVoltage)
                {
                    case UlMainCircuitVoltage.AC240:
                        {
                            netVoltage = GetVoltageString(UlMainCircuitVoltage.AC240);
                            break;
                        }

                    case UlMainCircuitVoltage.AC480:
                    case UlMainCircuitVoltage.AC480Y_277:
                        {
                            netVoltage = GetVoltageString(UlMainCircuitVoltage.AC480);
                            break;
                        }

                    case UlMainCircuitVoltage.AC600:
                    case UlMainCircuitVoltage.AC600Y_347:
                        {
                            netVoltage = GetVoltageString(UlMainCircuitVoltage.AC600);
                            break;
                        }

                    case UlMainCircuitVoltage.None:
                        {
                            // "none" is written literally because GetVoltageString has no text for
                            // UlMainCircuitVoltage.None.
                            netVoltage = "none";
                            break;
                        }
                }

                FilterHandler.AddString(PmdName.MasterTableUl_UlMainCircuitVoltage, PmdCompareCondition.Equal, netVoltage);
            }
        }

        /// <summary>
        /// Gets the voltage string.
        /// </summary>
        /// <param name="ulMainCircuitVoltage">The ul main circuit voltage.</param>
        /// <returns>voltage as string</returns>
        private static string GetVoltageString(UlMainCircuitVoltage ulMainCircuitVoltage)
        {
            switch (ulMainCircuitVoltage)
            {
                case UlMainCircuitVoltage.AC240: return "240V";
                case UlMainCircuitVoltage.AC480: return "480V";
                case UlMainCircuitVoltage.AC480Y_277: return "480Y/277V";
                case UlMainCircuitVoltage.AC600: return "600V";
                case UlMainCircuitVoltage.AC600Y_347: return "600Y/347V";
                // An unmapped voltage gives an empty string, and the equality filter then compares
                // against that empty string.
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Gets the type of the contactor.
        /// </summary>
        /// <param name="startType">Type of the start.</param>
        /// <returns>Filtered Contactor Type</returns>
        private static ContactorType GetContactorType(StartType startType)
        {
            var result = ContactorType.None;

            switch (startType)
            {
                // Direct online start types need a standard contactor, and any start type not
                // listed stays None and is left unfiltered.
                case StartType.Direct:
                    {
                        result = ContactorType.Standard;
                        break;
                    }

                case StartType.Reversing:
                    {
                        result = ContactorType.Semiconductor;
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Gets the voltage to power list list.
        /// </summary>
        /// <returns>List with UlMainCircuitVoltage and corresponding power values</returns>
        private static IDictionary<UlMainCircuitVoltage, List<double>> GetVoltageToPowerListList()
        {
            var result = new Dictionary<UlMainCircuitVoltage, List<double>>();

            foreach (var listitem in PmdHelper.GetAllItems(Pmds.MasterTableUl.MasterTableUl_UlMainCircuitVoltage, Pmds.MasterTableUl.MasterTableUl_Power))
            {
                // Entries are grouped by the enum that UlNetVoltage parses from the master table
                // string, so different spellings of one voltage share a list.
                var netVoltage = new UlNetVoltage(listitem.Key.StringValue);
                var power = listitem.Value.DoubleValue;

                List<double> listOfPower;

                if (result.ContainsKey(netVoltage.NetVoltage))
                {
                    listOfPower = result[netVoltage.NetVoltage];
                }
                else
                {
                    listOfPower = new List<double>();

                    result[netVoltage.NetVoltage] = listOfPower;
                }

                // Powers are added once per voltage, and each list is sorted ascending afterwards.
                if (!listOfPower.Contains(power))
                {
                    listOfPower.Add(power);
                }
            }

            foreach (var item in result)
            {
                item.Value.Sort();
            }

            return result;
        }

        /// <summary>
        /// Gets the voltage to flc list list.
        /// </summary>
        /// <returns>List with UlMainCircuitVoltage and corresponding FLC values</returns>
        private static IDictionary<UlMainCircuitVoltage, List<double>> GetVoltageToFlcListList()
        {
            var result = new Dictionary<UlMainCircuitVoltage, List<double>>();

            foreach (var listitem in PmdHelper.GetAllItems(Pmds.MasterTableUl.MasterTableUl_UlMainCircuitVoltage, Pmds.MasterTableUl.MasterTableUl_CurrentFlc))
            {
                var netVoltage = new UlNetVoltage(listitem.Key.StringValue);
                var flc = listitem.Value.DoubleValue;

                List<double> listOfFlc;

                if (result.ContainsKey(netVoltage.NetVoltage))
                {
                    listOfFlc = result[netVoltage.NetVoltage];
                }
                else
                {
                    listOfFlc = new List<double>();

                    result[netVoltage.NetVoltage] = listOfFlc;
                }

                // FLC values are added once per voltage, and each list is sorted ascending
                // afterwards.
                if (!listOfFlc.Contains(flc))
                {
                    listOfFlc.Add(flc);
                }
            }

            foreach (var item in result)
            {
                item.Value.Sort();
            }

            return result;
        }

        /// <summary>
        /// Gets the short circuit current rating list.
        /// </summary>
        /// <returns>Returns a list with all short circuit current ratings available in the diagram.</returns>
        private static List<int> GetShortCircuitCurrentRatingList()
        {
            var result = new List<int>();

            foreach (var item in PmdHelper.GetAllItems(Pmds.MasterTableUl.MasterTableUl_ShortCircuitRating))
            {
                // Null items are skipped, and each rating is kept once before the list is sorted
                // ascending.
                if (item != null && !result.Contains(item.IntValue))
                {
                    result.Add(item.IntValue);
                }
            }

            result.Sort();

            return result;
        }

        /// <summary>
        /// Finds the best devices list, ordered by power loss.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="inputArgs">The input args.</param>
        /// <returns>A device filter result containing all corresponding ULdevices for the feeder</returns>
        private UlDeviceSelectorResult FindBestDevicesWithSameConnectionType(UlMasterTableElement feeder, UlDeviceSelectorInputArgs inputArgs)
        {
            // FindBestDevices returns null only for a null feeder or null input, and in that case
            // no connection type check is made.
            var result = this.FindBestDevices(feeder, inputArgs);

            if (result == null)
            {
                return null;
            }

            UlDeviceSelectorResult ret;

            var connectionTypeChecker = new ConnectionTypeChecker(result);
            
            // If the devices do not share one connection type, the selection is repeated once with
            // the other wiring, ThreeWire or SixWire.
            if (connectionTypeChecker.AllDevicesHaveSameConnectionType)
            {
                // All devices have the same connection type -> select these devices
                ret = result;
            }
            else
            {
                // The input is copied so that changing the connection type does not alter the
                // caller's arguments.
                var newInputArgs = new UlDeviceSelectorInputArgs();
                newInputArgs.InitFrom(inputArgs);

                // Change the connection type
                if (newInputArgs.ConnectionType == ConnectionType.ScrewTerminal)
                {
                    newInputArgs.ConnectionType = ConnectionType.SpringTypeTerminal;
                }
                else
                {
                    newInputArgs.ConnectionType = ConnectionType.ScrewTerminal;
                }
                
                // and select again devices
                var alternativeResult = this.FindBestDevices(feeder, newInputArgs);
                
                // The order of preference is a uniform first result, then a uniform alternative,
                // then the first result with matching breakers and contactors, then the same for
                // the alternative, and otherwise the first result.
                var alternativeConnectionTypeChecker = new ConnectionTypeChecker(alternativeResult);
                
                if (alternativeConnectionTypeChecker.AllDevicesHaveSameConnectionType)
                {
                    // All devices have the same connection type -> select these devices
                    ret = alternativeResult;
                }
                else
                {
                    if (connectionTypeChecker.AllBreakersAndContactorsHaveSameConnectionType)
                    {
                        // The protection device and overload relay or breakers and contactors have the devices have the same connection type -> select these devices
                        ret = result;
                    }
                    else
                    {
                        // Either the alternative connection type has the same connection type on protection device and overload relay or the connection types are the same for breakers and contactors
                        // -> select these devices
                        if (alternativeConnectionTypeChecker.AllBreakersAndContactorsHaveSameConnectionType)
                        {
                            ret = alternativeResult;
                        }
                        else
                        {
                            // If neighter the connection type on protection device and overload relay 
                            // nor the connection types are the same for breakers and contactors have the same connection type 
                            // -> select the first initial result
                            ret = result;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Finds the best devices list, ordered by power loss.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="inputArgs">The input args.</param>
        /// <returns>A device filter result containing all corresponding ULdevices for the feeder</returns>
        private UlDeviceSelectorResult FindBestDevices(UlMasterTableElement feeder, UlDeviceSelectorInputArgs inputArgs)
        {
            bool result = true;
            
            if (feeder == null || inputArgs == null)
            {
                return null;
            }

            var ret = new UlDeviceSelectorResult
            {
                Feeder = feeder,
                OverloadSettingLowerCurrent = feeder.OverloadSettingLowerCurrent,
                OverloadSettingUpperCurrent = feeder.OverloadSettingUpperCurrent,
                StartType = inputArgs.StartType,
                RatedCurrent = inputArgs.CurrentFla
            }; 
            
            // The &= operator does not short-circuit, so every setter runs and fills ret even
            // after an earlier one has failed.
            result &= SetShortCircuitProtectionDevice(feeder, inputArgs, ret);

            result &= SetContactorDevice(feeder, inputArgs, ret);

            result &= SetOverloadProtectionDevice(feeder, inputArgs, ret);

            // The limiter device is optional, and its outcome does not mark the feeder as having
            // no devices.
            SetShortCircuitProtectionLimterDevice(feeder, inputArgs, ret);

            if (!result)
            {
                ret.FeederButNoDevicesFound = true;
            }

            return ret;
        }
    }
}
