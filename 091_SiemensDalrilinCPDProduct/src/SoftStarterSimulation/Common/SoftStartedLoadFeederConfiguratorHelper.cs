/*
 * Sets up soft-starter choices for one load feeder by linking the feeder, its electrical load and
 * infeed to the load's soft-starter simulation. GetSoftStarters should run first: it may replace
 * the load's app container, writes altitude, voltage, temperature and frequency into the
 * simulation state, and stores the resulting SoftStarterSelection, which most other members read.
 * The line-contactor options and the report description both check full-speed reverse, then a
 * required fail-safe contactor, then a mandatory line contactor, then safety functionality.
 * QueryDeviceSelection writes the voltage and terminal choice into that shared selection before
 * handing off to SoftStarterDeviceSelector, and UpdateControlSupplyVoltages narrows the control
 * supply voltage lists that the getters return.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Models;
using Siemens.Dalrilin.CPD.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;
using STS_3RW.Model;

namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common
{
    public class SoftStartedLoadFeederConfiguratorHelper
    {
        #region Members

        /// <summary>
        /// Set once in the constructor from the load's runtime type. It chooses IEC or UL handling
        /// for units, altitude and the app container type.
        /// </summary>
        private readonly bool m_IsElectricalLoadIec;
        private readonly ICpdElectricalLoad m_ElectricalLoad;
        private readonly ICpdFeeder m_CpdFeeder;
        private readonly ICpdInfeed m_Infeed;
        private readonly ICpdService m_CpdService;
        private readonly ICpdServiceContainer m_CpdServiceContainer;
        /// <summary>
        /// Both lists stay null until UpdateControlSupplyVoltages runs. While null, the voltage
        /// getters fall back to the full AC or DC arrays.
        /// </summary>
        private List<int> m_AcControlSupplyVoltages;
        private List<int> m_DcControlSupplyVoltages;

        /// <summary>
        /// Read from the load's simulation state on every access, so it always reflects the current
        /// safety level.
        /// </summary>
        private string m_SafetyLevel
        {
            get => m_ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyLevel;
        }

        public ObservableCollection<ISoftStarter> AvailableResults { get; } = new ObservableCollection<ISoftStarter>();


        public SoftStartedLoadFeederConfiguratorHelper(ICpdElectricalLoad electricalLoad, ICpdFeeder cpdFeeder, ICpdInfeed infeed, ICpdService cpdService, ICpdServiceContainer cpdServiceContainer)
        {
            m_ElectricalLoad = electricalLoad;
            m_IsElectricalLoadIec = m_ElectricalLoad is ElectricalLoadIecModel;
            m_CpdFeeder = cpdFeeder;
            m_Infeed = infeed;
            m_CpdService = cpdService;
            m_CpdServiceContainer = cpdServiceContainer;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Filled by GetSoftStarters from the CPD interface. Most members dereference it without a
        /// null check, so it must be set before they are used.
        /// </summary>
        public ISoftStarterSelection SoftStarterSelection { get; set; }

        public static bool OverloadProtectionVisibility => false;

        public string DescriptionYes => m_CpdService.TextProvider?.GetText("Cpd_Yes");

        public string DescriptionNo => m_CpdService.TextProvider?.GetText("Cpd_No");

        public string DescriptionInInfeed { get; set; }

        public string DescriptionInsideDelta { get; set; }

        /// <summary>
        /// A new array is built on every access. UpdateControlSupplyVoltages picks subsets by
        /// position, so the order here fixes what each key selects.
        /// </summary>
        public int[] AllAcControlSupplyVoltages => new[] { 24, 110, 115, 120, 125, 189, 200, 208, 220, 230, 240, 250 };

        public int[] AllDcControlSupplyVoltages => new[] { 24, 110, 125, 220, 230 };

        public int[] TemperatureValues => new[] { 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60 };

        public static IEnumerable<StartType> AvailableStartTypes => new List<StartType> { StartType.SoftStarter };

        /// <summary>
        /// Returns null while no selection has been set.
        /// </summary>
        public IEnumerable<string> RatedOperationalVoltages => SoftStarterSelection?.RatedOperationalVoltage.Items;

        public string RatedOperationalVoltagesDisplayText => SoftStarterSelection?.RatedOperationalVoltage.DisplayText;

        public IEnumerable<string> AvailableLineContactors
        {
            get
            {
                // The checks run in a fixed order and the first match wins.
                // GetDescriptionOptionalLineContactor uses the same order, so the offered options
                // and the report text stay consistent. In full-speed reverse mode, a starter
                // inside the delta only allows the in-infeed position.
                if (m_ElectricalLoad.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode)
                {
                    return !SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value ? new[] { DescriptionYes } : new[] { DescriptionInInfeed };
                }

                if (SoftStarterFeederComponentsHelper.IsFailsafeContactorRequired(m_ElectricalLoad, m_CpdFeeder))
                {
                    return GetFailsafeContactorPositions();
                }

                // If the line contactor is mandatory, "No" is never offered. Inside delta, the
                // in-infeed and inside-delta positions are still filtered by
                // GetSupportedLineContactors.
                if (SoftStarterFeederComponentsHelper.IsLineContactorMandatory(SoftStarterSelection))
                {
                    return !SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value
                        ? new[] { DescriptionYes }
                        : GetSupportedLineContactors(new List<string> { DescriptionInInfeed, DescriptionInsideDelta });
                }

                // Safety functionality without a required fail-safe contactor allows only "No".
                if (m_ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyFunctionality)
                {
                    return new[] { DescriptionNo };
                }

                return !SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value
                    ? new[] { DescriptionYes, DescriptionNo }
                    : GetSupportedLineContactors(new List<string>
                    { DescriptionNo, DescriptionInInfeed, DescriptionInsideDelta });
            }
        }

        public static IEnumerable<CpdCoordinationType> AvailableCoordinationTypes
        {
            get
            {
                return new[] { CpdCoordinationType.CoordType1, CpdCoordinationType.CoordType2 };
            }
        }

        /// <summary>
        /// Evaluated on each access, so a later change to the load's net frequency is picked up.
        /// </summary>
        public Frequency FrequencyFromLoad => GetFrequencyFromLoad();

        public IEnumerable<ISoftStarter> SoftStartersWithoutNonFailsafe
        {
            get
            {
                // With safety functionality on, only starters whose Family is exactly "_3RW5F" are
                // kept. This comparison is case-sensitive, unlike the identifier checks further
                // down. Returns null while SoftStarterSelection is unset.
                return !m_ElectricalLoad.StsSimulationState.AdditionalFunctions.SafetyFunctionality
                    ? SoftStarterSelection?.SoftStarters.Collection
                    : SoftStarterSelection?.SoftStarters.Collection.Where(s => s.Family.Equals("_3RW5F"));
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// If the feeder uses the first available connection type, the first terminal item is
        /// returned. Otherwise the second item is returned, or null if there is only one.
        /// </summary>
        public string GetTypeOfTerminalsValueFromFeeder(IEnumerable<ConnectionType> availableConnectionTypes)
        {
            return m_CpdFeeder.ConnectionType != availableConnectionTypes.FirstOrDefault() ? SoftStarterSelection.TypeOfTerminals.Items.ElementAtOrDefault(1)
                : SoftStarterSelection.TypeOfTerminals.Items.FirstOrDefault();
        }

        public IEnumerable<SoftStarterDeviceSelectionResult> QueryDeviceSelection(ISoftStarter selectedResult,
            string selectedRatedOperationalVoltage, IEnumerable<ConnectionType> availableConnectionTypes)
        {
            // An inside-cabinet air temperature above 40 °C combined with fused protection yields
            // no results, and the selection is not touched.
            if (m_CpdFeeder.AirTemperatureInsideCabinet.GetDouble(Unit.DegreeCentiGrade) > 40
                && m_CpdFeeder.ProtectionType == ProtectionType.Fused)
            {
                return Enumerable.Empty<SoftStarterDeviceSelectionResult>();
            }

            if (selectedResult == null)
            {
                return Enumerable.Empty<SoftStarterDeviceSelectionResult>();
            }

            var selector = new SoftStarterDeviceSelector(m_CpdServiceContainer);
            // These writes change the shared SoftStarterSelection and stay in effect after the
            // call. The terminal choice repeats the logic of GetTypeOfTerminalsValueFromFeeder.
            SoftStarterSelection.RatedOperationalVoltage.Value = selectedRatedOperationalVoltage;
            SoftStarterSelection.TypeOfTerminals.Value = m_CpdFeeder.ConnectionType == availableConnectionTypes.FirstOrDefault()
                ? SoftStarterSelection.TypeOfTerminals.Items.FirstOrDefault() : SoftStarterSelection.TypeOfTerminals.Items.ElementAtOrDefault(1);
            return selector.SelectDevices(m_CpdFeeder, m_Infeed, SoftStarterSelection, selectedResult);
        }

        /// <summary>
        /// Returns the localized report text for the line contactor, using the same precedence as
        /// AvailableLineContactors. Safety functionality maps to the fail-safe contactor text even
        /// when no fail-safe contactor is strictly required.
        /// </summary>
        public static string GetDescriptionOptionalLineContactor(System.Globalization.CultureInfo currentCulture,
            ICpdElectricalLoad load, ISoftStarterSelection stsSelection, ICpdFeeder feeder)
        {
            ArgumentValidator.AssertNotNull(() => currentCulture);
            ArgumentValidator.AssertNotNull(() => stsSelection);
            ArgumentValidator.AssertNotNull(() => load);
            ArgumentValidator.AssertNotNull(() => feeder);
            if (load.StsSimulationState.AdditionalFunctions.FullSpeedReverseMode)
            {
                return load.StsAppContainer.GetText("Report_RequiredReversingContactor_Description", currentCulture);
            }

            if (SoftStarterFeederComponentsHelper.IsFailsafeContactorRequired(load, feeder))
            {
                return load.StsAppContainer.GetText("Report_RequiredFailsafeContactor_Description", currentCulture);
            }

            if (SoftStarterFeederComponentsHelper.IsLineContactorMandatory(stsSelection))
            {
                return load.StsAppContainer.GetText("RequiredLineContactorATEX_Description", currentCulture);
            }
            return load.StsSimulationState.AdditionalFunctions.SafetyFunctionality
                ? load.StsAppContainer.GetText("Report_RequiredFailsafeContactor_Description", currentCulture)
                : load.StsAppContainer.GetText("Report_OptionalLineContactorATEX_Description", currentCulture);
        }

        /// <summary>
        /// If StsConfigHelper asks for a new app container, one is created for the current culture:
        /// metric for IEC loads, NEMA for all others. Every non-IEC load must be an
        /// ElectricalLoadUlModel, or the cast throws.
        /// </summary>
        public void GetSoftStarters(ICpdInfeed infeed, IEnumerable<ConnectionType> availableConnectionTypes)
        {
            ArgumentValidator.AssertNotNull(infeed, nameof(infeed));
            var curCulture = m_CpdServiceContainer.Backend.CultureProvider.GetCurrentCulture();
            if (StsConfigHelper.IsNewStsAppContainerRequired(m_ElectricalLoad, curCulture))
            {
                if (m_IsElectricalLoadIec)
                {
                    ((ElectricalLoadIecModel)m_ElectricalLoad).StsAppContainer =
                        new StsAppContainer(curCulture.Name, MetricSystem.Metric.ToString());
                }
                else
                {
                    ((ElectricalLoadUlModel)m_ElectricalLoad).StsAppContainer =
                        new StsAppContainer(curCulture.Name, MetricSystem.Nema.ToString());
                }
            }

            // With no app container, only the terminal value at the end is set, and
            // SoftStarterSelection keeps whatever value it had before.
            if (m_ElectricalLoad.StsAppContainer != null)
            {
                DescriptionInsideDelta = m_ElectricalLoad.StsAppContainer.GetText(
                    "InsideDelta_Description", m_CpdServiceContainer.Backend.CultureProvider.GetCurrentCulture());
                var contactorInTheInfeed = m_ElectricalLoad.StsAppContainer.GetText(
                    "Contactor_InTheInfeed_Description", m_CpdServiceContainer.Backend.CultureProvider.GetCurrentCulture());
                // Drops the first and last character of the localized text, so the text needs at
                // least two characters.
                DescriptionInInfeed = contactorInTheInfeed[1..^1];

                if (m_IsElectricalLoadIec)
                {
                    // IEC loads take their altitude from the infeed's maximum installation
                    // altitude. Any other load gets the fixed value 3281.
                    m_ElectricalLoad.StsSimulationState.EnvironmentAndSupply.SiteAltitude =
                        ((IInfeedIec)infeed).MaximumInstallationAltitude.AsDouble();
                }
                else
                {
                    m_ElectricalLoad.StsSimulationState.EnvironmentAndSupply.SiteAltitude = 3281;
                }

                // Environment values are written into the simulation state before that state is
                // passed to GetCpdInterface.
                m_ElectricalLoad.StsSimulationState.EnvironmentAndSupply.Voltage = StsConfigHelper.SetVoltage(m_ElectricalLoad);
                m_ElectricalLoad.StsSimulationState.EnvironmentAndSupply.MaximumAmbientTemperature = GetInsideAirTemperatureFromLoad();
                m_ElectricalLoad.StsSimulationState.EnvironmentAndSupply.Frequency = FrequencyFromLoad;

                var stsCpdInterface = m_ElectricalLoad.StsAppContainer.GetCpdInterface(
                    m_CpdService?.StsNotification, m_ElectricalLoad.StsSimulationState);
                // Copies the interface's bypass and full-speed reverse flags into the feeder's
                // soft-starter configuration.
                m_CpdFeeder.SoftStarterConfig.IsExternalBypassContactorRequired = stsCpdInterface.AdditionalFunctionsSimulation.ExternalBypassOperation.Value;
                m_CpdFeeder.SoftStarterConfig.IsReversingContactorRequired = stsCpdInterface.AdditionalFunctionsSimulation.FullSpeedReverseMode.Value;
                SoftStarterSelection = stsCpdInterface.SoftStarterSelection;
            }

            // Runs even when the app container block was skipped, so it depends on
            // SoftStarterSelection already being set.
            SoftStarterSelection.TypeOfTerminals.Value = GetTypeOfTerminalsValueFromFeeder(availableConnectionTypes);
        }

        /// <summary>
        /// Two results count as equal when the first short-circuit protectors agree on article
        /// number, device type, order count and description, any semiconductor fuse matches, and
        /// the short-circuit capacities agree. If both protector lists are null or empty, the
        /// protector checks compare null with null and pass.
        /// </summary>
        public static bool IsProtectionDevicesResultListed(SoftStarterDeviceSelectionResult softStarterDeviceSelectionResult,
                                                          SoftStarterDeviceSelectionResult selectedResult)
        {
            if (softStarterDeviceSelectionResult == null || selectedResult == null)
            {
                return false;
            }

            if (softStarterDeviceSelectionResult.ShortCircuitProtectors?.FirstOrDefault()?.ArticleNumber !=
                selectedResult.ShortCircuitProtectors?.FirstOrDefault()?.ArticleNumber)
            {
                return false;
            }

            if (!Equals(softStarterDeviceSelectionResult.ShortCircuitProtectors?.FirstOrDefault()?.DeviceType,
                selectedResult.ShortCircuitProtectors?.FirstOrDefault()?.DeviceType))
            {
                return false;
            }

            if (softStarterDeviceSelectionResult.ShortCircuitProtectors?.FirstOrDefault()?.OrderCount !=
                selectedResult.ShortCircuitProtectors?.FirstOrDefault()?.OrderCount)
            {
                return false;
            }

            if (softStarterDeviceSelectionResult.ShortCircuitProtectors?.FirstOrDefault()?.Description !=
                selectedResult.ShortCircuitProtectors?.FirstOrDefault()?.Description)
            {
                return false;
            }

            // The fuse check runs only when the candidate has a fuse. A candidate without one
            // matches a selected result that has one.
            if (softStarterDeviceSelectionResult.SemiconductorFuse != null)
            {
                if (softStarterDeviceSelectionResult.SemiconductorFuse.ArticleNumber != selectedResult.SemiconductorFuse?.ArticleNumber)
                {
                    return false;
                }
            }

            return softStarterDeviceSelectionResult.ShortCircuitCapacityInKa.IsEqual(selectedResult.ShortCircuitCapacityInKa);
        }

        /// <summary>
        /// Rebuilds both lists from the keys of the given items. For example, "AC_DC_110_230V" adds
        /// AC 110 through 230 (all values except 24, 240 and 250) and DC 110, 125, 220 and 230.
        /// Keys can overlap, so duplicates may be added. An unknown key throws. An empty item list
        /// leaves both lists empty, and the getters then return empty arrays instead of the full
        /// defaults.
        /// </summary>
        public void UpdateControlSupplyVoltages(CpdListInputElement controlSupplyVoltageList)
        {
            ArgumentValidator.AssertNotNull(controlSupplyVoltageList, nameof(controlSupplyVoltageList));
            m_AcControlSupplyVoltages = new List<int>();
            m_DcControlSupplyVoltages = new List<int>();

            foreach (var supplyVoltage in controlSupplyVoltageList.Items)
            {
                switch (controlSupplyVoltageList.GetKey(supplyVoltage))
                {
                    case "AC_DC_24V":
                        // Take(1) picks 24 from each array.
                        m_AcControlSupplyVoltages.AddRange(AllAcControlSupplyVoltages.Take(1));
                        m_DcControlSupplyVoltages.AddRange(AllDcControlSupplyVoltages.Take(1));
                        break;
                    case "AC_110_250V":
                        // Skip(1) drops 24 and keeps 110 through 250.
                        m_AcControlSupplyVoltages.AddRange(AllAcControlSupplyVoltages.Skip(1));
                        break;
                    case "AC_115V":
                        m_AcControlSupplyVoltages.Add(115);
                        break;
                    case "AC_230V":
                        m_AcControlSupplyVoltages.Add(230);
                        break;
                    case "AC_DC_110_230V":
                        m_AcControlSupplyVoltages.AddRange(AllAcControlSupplyVoltages.Skip(1).SkipLast(2));
                        m_DcControlSupplyVoltages.AddRange(AllDcControlSupplyVoltages.Skip(1));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(string.Empty);
                }
            }

            // Sorting here lets the getters return ascending values once Distinct removes the
            // duplicates.
            m_AcControlSupplyVoltages.Sort();
            m_DcControlSupplyVoltages.Sort();
        }

        public int[] GetControlSupplyVoltagesForSelectedSoftStarter(VoltageType selectedTypeControlSupplyVoltage)
        {
            // Any voltage type other than Ac gets the DC list.
            return selectedTypeControlSupplyVoltage != VoltageType.Ac ? m_DcControlSupplyVoltages?.Distinct().ToArray() ?? AllDcControlSupplyVoltages
                : m_AcControlSupplyVoltages?.Distinct().ToArray() ?? AllAcControlSupplyVoltages;
        }

        public int[] GetAcControlSupplyVoltages()
        {
            return m_AcControlSupplyVoltages?.Distinct().ToArray() ?? AllAcControlSupplyVoltages;
        }

        public int[] GetDcControlSupplyVoltages()
        {
            return m_DcControlSupplyVoltages?.Distinct().ToArray() ?? AllDcControlSupplyVoltages;
        }

        /// <summary>
        /// Returns null when no eligible soft starters exist or when the data provider reports the
        /// simulation for the feeder's group as invalid. The candidates come from the
        /// SoftStarterSelection property. The softStarterSelection parameter is used only as the
        /// inside-delta fallback.
        /// </summary>
        public string GetSelectedSoftStarterId(ICpdFeeder feeder, ISoftStarterSelection softStarterSelection, ICpdDataProvider cpdDataProvider)
        {
            ArgumentValidator.AssertNotNull(softStarterSelection, nameof(softStarterSelection));
            ArgumentValidator.AssertNotNull(cpdDataProvider, nameof(cpdDataProvider));
            if (!SoftStartersWithoutNonFailsafe.Any())
            {
                return null;
            }

            if (cpdDataProvider.GetStsSimulationInvalidStatus(feeder.LoadFeederGroup))
            {
                return null;
            }

            // The feeder's stored inside-delta flag wins. The selection's flag is used only when
            // the feeder has no soft-starter config.
            var isInsideDelta = feeder.SoftStarterConfig?.IsSoftStarterInsideDelta ?? softStarterSelection.IsSelectedSoftStarterInsideDelta.Value;
            var descriptionAddition = isInsideDelta ? "_InsideDelta" : string.Empty;
            // Inside delta, the identifier carries a suffix. For example, a starter described as
            // "X" matches the identifier "X_InsideDelta". When nothing matches, the result is
            // null.
            return SoftStartersWithoutNonFailsafe.FirstOrDefault(s => s.Description + descriptionAddition == feeder.SoftStarterConfig?.SoftStarterIdentifier)?.Id?.Value;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Removes entries from the passed collection and returns that same collection. Full-speed
        /// reverse on the feeder's associated load removes the inside-delta option. Otherwise, an
        /// identifier containing "_3RW5F" (in any letter case) removes the in-infeed option.
        /// </summary>
        private IEnumerable<string> GetSupportedLineContactors(ICollection<string> lineContactors)
        {
            if (m_CpdFeeder?.AssociatedLoad?.StsSimulationState?.AdditionalFunctions?.FullSpeedReverseMode == true)
            {
                lineContactors.Remove(DescriptionInsideDelta);
            }
            else if (m_CpdFeeder?.SoftStarterConfig?.SoftStarterIdentifier?.Contains("_3RW5F", StringComparison.OrdinalIgnoreCase) == true)
            {
                lineContactors.Remove(DescriptionInInfeed);
            }

            return lineContactors;
        }

        /// <summary>
        /// A starter counts as fail-safe when the feeder's soft-starter identifier contains
        /// "_3RW5F", ignoring letter case.
        /// </summary>
        private IEnumerable<string> GetFailsafeContactorPositions()
        {
            var isFailSafeSoftStarterSelected = m_CpdFeeder?.SoftStarterConfig?.SoftStarterIdentifier != null
                                              && m_CpdFeeder.SoftStarterConfig.SoftStarterIdentifier.Contains("_3RW5F", StringComparison.OrdinalIgnoreCase);

            if (isFailSafeSoftStarterSelected && m_SafetyLevel.Equals("Sil1", StringComparison.OrdinalIgnoreCase))
            {
                // The SIL1 failsafe SoftStarter has a non-failsafe mode which is allowed to use instead
                return new[] { DescriptionNo };
            }

            return RequiredFailsafeContactorOptions(isFailSafeSoftStarterSelected);
        }

        /// <summary>
        /// Not inside delta gives "Yes". Inside delta with a non-fail-safe starter offers the
        /// in-infeed and inside-delta positions. Inside delta with a fail-safe starter offers only
        /// the inside-delta position.
        /// </summary>
        private string[] RequiredFailsafeContactorOptions(bool isFailSafeSoftStarterSelected)
        {
            if (!SoftStarterSelection.IsSelectedSoftStarterInsideDelta.Value)
            {
                return new[] { DescriptionYes };
            }

            if (!isFailSafeSoftStarterSelected)
            {
                return new[] { DescriptionInInfeed, DescriptionInsideDelta };
            }

            return new[] { DescriptionInsideDelta };
        }

        /// <summary>
        /// UL loads read the temperature in Fahrenheit and IEC loads in Celsius. The fallbacks, 104
        /// °F and 40 °C, are the same temperature.
        /// </summary>
        private double GetInsideAirTemperatureFromLoad()
        {
            if (!m_IsElectricalLoadIec)
            {
                return m_CpdFeeder.AirTemperatureInsideCabinet?.GetDouble(Unit.Fahrenheit) ?? 104;
            }

            return m_CpdFeeder.AirTemperatureInsideCabinet?.GetDouble(Unit.DegreeCentiGrade) ?? 40;
        }

        private Frequency GetFrequencyFromLoad()
        {
            // A frequency of exactly 60 gives 60 Hz. Any other value, including a missing net or
            // frequency, gives 50 Hz.
            return m_ElectricalLoad.ElectricalNet?.Frequency?.AsInt() == 60 ? Frequency.Frequency_60Hz : Frequency.Frequency_50Hz;
        }

        #endregion
    }
}
