/*
 * Builds the label and value strings for the feeder-settings section of a report from one IEC
 * feeder's configuration. Label properties look up localized texts by key. Value properties turn
 * the feeder's enum settings into text keys, or format its numbers with the report culture. For
 * motor loads that are soft-started, the constructor first makes sure the load has an STS app
 * container, then gets the soft starter selection from it, then picks one soft starter; the
 * soft-starter properties read those three results. Each property is computed again every time it
 * is read, so its text always reflects the feeder's current state and culture.
 */
using System;
using System.Linq;
using System.Threading;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper
{
    /// <summary>
    /// Report resource helper for one feeder; TextProvider, CurrentCulture and
    /// PlaceholderIfNullOrEmpty come from ReportResourceHelper.
    /// </summary>
    internal class FeederSettingsResources : ReportResourceHelper
    {
        /// <summary>
        /// Many value properties read this without a null check, so a report that uses them needs a
        /// non-null feeder.
        /// </summary>
        private readonly IFeederIec                  m_FeederIec;
        /// <summary>
        /// Set only when the associated load is MotorSoftStarted; for any other load it stays null,
        /// and the properties that read it pass null on to PlaceholderIfNullOrEmpty.
        /// </summary>
        private readonly ISoftStarterSelection m_SoftStarterSelection;
        private readonly ICpdServiceContainer        m_Service;
        /// <summary>
        /// Filled at most once, from the constructor path through GetSoftStarterSelection; it stays
        /// null if the load is not soft-started or the selection yields no items.
        /// </summary>
        private          ISoftStarter                m_SelectedSoftStarter;

        /// <summary>
        /// Each label passes a fixed text key to TextProvider and wraps the result in
        /// PlaceholderIfNullOrEmpty.
        /// </summary>
        public string Text_FeederSettings =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("FeederIecConfigHeadLine"));

        public string Text_StarterType =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("StartType"));

        public string Text_TypeOfProtection =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("TypeOfProtection"));

        public string Text_MinRatedCurrentOfShortCircuitDevice =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("MinRatedCurrentOfSwitchingDevices"));

        public string Text_OverloadProtection =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("OverloadProtection"));

        public string Text_CoordinationType =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("CoordinationType"));

        public string Text_TypeOfControlSupplyVoltage =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("TypeControlSupplyVoltage"));

        public string Text_ControlSupplyVoltage =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("ControlSupplyVoltage"));

        public string Text_FailsafeSupport =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("FailSafeSupport"));

        public string Text_Class =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("OverloadClass"));

        public string Text_ConnectionType =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("ConnectionType"));

        public string Text_NumberOfLoadedCircuits =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("NumOfCableInDuct"));

        public string Text_MethodOfInstallation =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("CableInstallationMethod"));

        public string Text_CableType =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("CableType"));

        public string Text_TemperatureInsideCabinet =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("TemperatureInCabinet"));

        public string Text_ModeForRatedCurrentDetermination =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("ModeForRatedCurrentDetermination"));

        public string Text_InfoText =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("UserDefinedDeviceSelectionHint"));

        public string Text_TrippingCharacteristics =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("TrippingClass"));

        public string Text_SwitchingTechnology =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("SwitchingTechnology"));

        /// <summary>
        /// Unlike the other labels, this text is returned without PlaceholderIfNullOrEmpty, so a
        /// null or empty lookup result reaches the report unchanged.
        /// </summary>
        public string Text_SoftStarter =>
            TextProvider.GetText("Cpd_SoftStarter");

        /// <summary>
        /// Soft-starter labels come from the load's STS app container, using the culture from the
        /// service backend rather than TextProvider. The unit suffix is appended after wrapping, so
        /// it is added to whatever PlaceholderIfNullOrEmpty returns. If the feeder or its load is
        /// null, the ?. chain gives null before any lookup happens.
        /// </summary>
        public string Text_RatedCurrentForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_FeederIec?.AssociatedLoad?.StsAppContainer
                .GetText("RatedCurrent_Description", m_Service.Backend.CultureProvider.GetCurrentCulture())) + " [A]";

        public string Text_ThermalLoadPercentageForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_FeederIec?.AssociatedLoad?.StsAppContainer
                .GetText("SelectionTab_ThermalLoad_Description",
                         m_Service.Backend.CultureProvider.GetCurrentCulture()))            + " [%]";

        public string Text_EstimatedStartingTimeForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_FeederIec?.AssociatedLoad?.StsAppContainer
                .GetText("ApplicationParameters_RealStartingTime_Description",
                         m_Service.Backend.CultureProvider.GetCurrentCulture()))            + " [s]";

        public string Text_MaxStartsPerHourForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_FeederIec?.AssociatedLoad?.StsAppContainer
                .GetText("ModelPropertyDescription_NumberOfStartsPerHour", m_Service.Backend.CultureProvider.GetCurrentCulture()));

        public string Text_ClassForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_FeederIec?.AssociatedLoad?.StsAppContainer
                .GetText("SelectionTab_OLType_Description", m_Service.Backend.CultureProvider.GetCurrentCulture()));

        /// <summary>
        /// The text key is "Cpd_" plus the start type's name; with a null feeder the key is just
        /// "Cpd_".
        /// </summary>
        public string Value_StarterType =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText($"Cpd_{m_FeederIec?.StartType}"));

        /// <summary>
        /// Protection built into the motor starter uses the fixed "InMotorStarter" text; otherwise
        /// the ProtectionType name itself is the text key.
        /// </summary>
        public string Value_TypeOfProtection =>
            m_FeederIec.IsProtectionTypeIntegratedInMotorStarter()
                ? PlaceholderIfNullOrEmpty(TextProvider.GetText("InMotorStarter"))
                : PlaceholderIfNullOrEmpty(TextProvider.GetText(m_FeederIec?.ProtectionType.ToString()));

        public string Value_TypeOfProtectionDevice =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText(m_FeederIec?.UserDefinedConfig?.ShortCircuitProtectionDeviceType
                                                                     .ToString()));

        /// <summary>
        /// Formats the configured maximum current as a number in CurrentCulture; it is not
        /// translated. UserDefinedConfig is dereferenced directly, so it must not be null.
        /// </summary>
        public string Value_MaxRatedCurrentOfProtectionDevice =>
            PlaceholderIfNullOrEmpty(m_FeederIec.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice
                                                .ToString(CurrentCulture));

        /// <summary>
        /// The InMCB case uses its own "InMCBIec" key. Every other value uses the enum's
        /// GetDescription result as the key.
        /// </summary>
        public string Value_OverloadProtection => m_FeederIec.OverloadProtection == CpdOverloadProtection.InMCB
            ? PlaceholderIfNullOrEmpty(TextProvider.GetText("InMCBIec"))
            : PlaceholderIfNullOrEmpty(TextProvider.GetText(m_FeederIec.OverloadProtection.GetDescription()));

        public string Value_CoordinationType => PlaceholderIfNullOrEmpty(TextProvider
                                                                        .GetText(m_FeederIec.CoordinationType
                                                                                            .ToString()));

        /// <summary>
        /// When the control supply is built into the motor starter, null goes to
        /// PlaceholderIfNullOrEmpty; otherwise the key is "Cpd_" plus the voltage type name.
        /// </summary>
        public string Value_TypeOfControlSupplyVoltage =>
            m_FeederIec.IsControlSupplyVoltageIntegratedInMotorStarter()
                ? PlaceholderIfNullOrEmpty(null)
                : PlaceholderIfNullOrEmpty(
                                           TextProvider
                                              .GetText("Cpd_" + m_FeederIec.ControlSupplyVoltage?.VoltageType
                                                                         .ToString()));

        /// <summary>
        /// Shows the supply's Maximum value, formatted in CurrentCulture, as the voltage.
        /// </summary>
        public string Value_ControlSupplyVoltage => m_FeederIec.IsControlSupplyVoltageIntegratedInMotorStarter()
            ? PlaceholderIfNullOrEmpty(TextProvider.GetText("InMotorStarter"))
            : PlaceholderIfNullOrEmpty(m_FeederIec.ControlSupplyVoltage?.Maximum.ToString(CurrentCulture));

        /// <summary>
        /// Returns plain null, not a wrapped placeholder, when the feeder does not support
        /// fail-safe selection. This lets a report tell "not applicable" apart from a missing text.
        /// </summary>
        public string Value_FailsafeSupport => m_FeederIec.IsFailSafeSupportSelectionSupported()
            ? PlaceholderIfNullOrEmpty(
                                       TextProvider
                                          .GetText(m_FeederIec.HasFailSafeSupport
                                                       ? "Cpd_Yes"
                                                       : "Cpd_No"))
            : null;

        /// <summary>
        /// The overload class enum name is used directly as the text key.
        /// </summary>
        public string Value_Class => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_FeederIec.OverloadClass
                                                                                              .ToString()));

        public string Value_ConnectionType => PlaceholderIfNullOrEmpty(TextProvider
                                                                      .GetText(m_FeederIec?.ConnectionType
                                                                                          .ToString()));

        /// <summary>
        /// The duct load count is a number formatted in CurrentCulture; a null cable gives null.
        /// </summary>
        public string Value_NumberOfLoadedCircuits => PlaceholderIfNullOrEmpty(m_FeederIec?.CableInside?
                                                                                           .NoOfLoadsInDuct
                                                                                           .ToString(CurrentCulture));

        /// <summary>
        /// Key example: an installation method named X gives "InstallationMethod_X"; a null
        /// CableInside gives just "InstallationMethod_".
        /// </summary>
        public string Value_MethodOfInstallation => PlaceholderIfNullOrEmpty(TextProvider
                                                                            .GetText("InstallationMethod_" +
                                                                                m_FeederIec.CableInside?
                                                                                           .IecInstallationMethod
                                                                                           .ToString()));

        /// <summary>
        /// The key joins two enum names: conductor material A with isolation B gives "A_with_B".
        /// </summary>
        public string Value_CableType => PlaceholderIfNullOrEmpty(TextProvider
                                                                 .GetText(m_FeederIec?.CableInside?
                                                                                      .ConductorMaterial.ToString() +
                                                                          "_with_" + m_FeederIec?.CableInside?
                                                                             .Isolation.ToString()));

        /// <summary>
        /// AsDisplayValue is called with CurrentCulture and false; a null temperature gives null.
        /// </summary>
        public string Value_TemperatureInsideCabinet =>
            PlaceholderIfNullOrEmpty(m_FeederIec?.AirTemperatureInsideCabinet?.AsDisplayValue(CurrentCulture, false));

        /// <summary>
        /// Returned without PlaceholderIfNullOrEmpty, like Text_SoftStarter.
        /// </summary>
        public string Value_TemperatureInsideCabinetHybridHint =>
            TextProvider.GetText("TemperatureHybridHorizontalMountingHint");

        public string Value_FeederTemperatureWarningFused =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("FeederTemperatureWarningFusedText"));

        /// <summary>
        /// Picks one of two radio-button texts from the IsRatedCurrentDeterminedByLoad flag.
        /// </summary>
        public string Value_ModeForRatedCurrentDetermination => m_FeederIec.UserDefinedConfig
                                                                           .IsRatedCurrentDeterminedByLoad
            ? PlaceholderIfNullOrEmpty(TextProvider.GetText("DefinedByLoadRadioButton"))
            : PlaceholderIfNullOrEmpty(TextProvider.GetText("SetManuallyRadioButtonText"));

        public string Value_MaxRatedCurrentOfProtectionDeviceInfoText =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("MaxRatedCurrentOfProtectionDeviceInfoText"));

        /// <summary>
        /// The tripping class enum name is shown as is, without a text lookup.
        /// </summary>
        public string Value_TrippingCharacteristics =>
            PlaceholderIfNullOrEmpty(m_FeederIec?.UserDefinedConfig.TrippingClass.ToString());

        public string Value_SwitchingTechnology =>
            PlaceholderIfNullOrEmpty(TextProvider
                                    .GetText(m_FeederIec?.SwitchingTechnology.GetDescription()));

        public string Value_3VAMotorStarterProtectorHintText =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("Hint3VATrippingClass"));

        /// <summary>
        /// The label text comes from SoftStartedLoadFeederConfiguratorHelper.
        /// m_SoftStarterSelection may be null here when the load is not soft-started.
        /// </summary>
        public string Text_OptionalLineContactor => PlaceholderIfNullOrEmpty(
                                                                             SoftStartedLoadFeederConfiguratorHelper
                                                                                .GetDescriptionOptionalLineContactor(
                                                                                  CurrentCulture,
                                                                                  m_FeederIec.AssociatedLoad,
                                                                                  m_SoftStarterSelection,
                                                                                  m_FeederIec));

        /// <summary>
        /// Decision order: if no line contactor is required, the result is "Cpd_No". If one is
        /// required but the soft starter is not inside delta, it is "Cpd_Yes". If both are inside
        /// delta, it is the InsideDelta text. Otherwise it is the infeed text with its first and
        /// last characters removed: Substring(1, Length - 2) turns a 10-character text into its
        /// middle 8 characters. That text is fetched twice, once for its content and once for its
        /// length, and it must be at least two characters long or Substring throws.
        /// </summary>
        public string Value_OptionalLineContactor =>
            m_FeederIec.SoftStarterConfig.IsLineContactorRequired
                ? m_FeederIec.SoftStarterConfig.IsSoftStarterInsideDelta
                    ? m_FeederIec.SoftStarterConfig.IsLineContactorInsideDelta
                        ? PlaceholderIfNullOrEmpty(m_FeederIec?.AssociatedLoad?.StsAppContainer
                                                              .GetText("InsideDelta_Description",
                                                                       m_Service.Backend.CultureProvider
                                                                                .GetCurrentCulture()))
                        : PlaceholderIfNullOrEmpty(m_FeederIec?.AssociatedLoad?.StsAppContainer
                                                              .GetText("Contactor_InTheInfeed_Description",
                                                                       m_Service.Backend.CultureProvider
                                                                                .GetCurrentCulture()))
                            .Substring(1, PlaceholderIfNullOrEmpty(m_FeederIec?.AssociatedLoad?.StsAppContainer
                                                                               .GetText("Contactor_InTheInfeed_Description",
                                                                                m_Service.Backend.CultureProvider
                                                                                 .GetCurrentCulture())).Length - 1 -
                                                                    1)
                : PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_Yes"))
                : PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_No"));

        /// <summary>
        /// The label is the selection's own display text for rated operational voltage; it is null
        /// when there is no selection.
        /// </summary>
        public string Text_RatedOperationalVoltage =>
            PlaceholderIfNullOrEmpty(m_SoftStarterSelection?.RatedOperationalVoltage
                                                            .DisplayText);

        /// <summary>
        /// Prefers the voltage stored in the feeder's soft starter configuration. If that is null,
        /// it falls back to the first item of the selection's voltage list.
        /// </summary>
        public string Value_RatedOperationalVoltage =>
            PlaceholderIfNullOrEmpty(m_FeederIec?.SoftStarterConfig?.RatedOperationalVoltage ??
                                     m_SoftStarterSelection?.RatedOperationalVoltage.Items.FirstOrDefault());

        /// <summary>
        /// The selected-starter values are formatted in CurrentCulture and are null when no soft
        /// starter was selected.
        /// </summary>
        public string Value_RatedCurrentForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.RatedCurrent.Value
                                                          .ToString(CurrentCulture));

        public string Value_ThermalLoadPercentageForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.ThermalLoadPercentage.Value
                                                          .ToString(CurrentCulture));

        public string Value_EstimatedStartingTimeForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.RealStartingTime
                                                          .ToString(CurrentCulture));

        public string Value_MaxStartsPerHourForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.MaxNumStartsPerHour.Value
                                                          .ToString(CurrentCulture));

        public string Value_ClassForSelectedSoftStarter =>
            PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.OverloadClass.Value
                                                          .ToString(CurrentCulture));

        /// <summary>
        /// The hint text comes entirely from FeederIecUserDefinedHelper and is not wrapped.
        /// </summary>
        public string Value_ProtectionTypeHint =>
            FeederIecUserDefinedHelper.GetProtectionTypeHintText(TextProvider, m_FeederIec);

        public string Text_ResidualCurrentType =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("ResidualCurrentType"));

        /// <summary>
        /// The residual current type enum name is shown without a text lookup; PowerSocketConfig
        /// must be non-null.
        /// </summary>
        public string Value_ResidualCurrentType =>
            PlaceholderIfNullOrEmpty(m_FeederIec.PowerSocketConfig.ResidualCurrentType.ToString());

        public string Text_RatedCurrentRCBO =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("RatedCurrentOfRcbo"));

        /// <summary>
        /// A numeric rating formatted in CurrentCulture, not translated.
        /// </summary>
        public string Value_RatedCurrentRCBO =>
            PlaceholderIfNullOrEmpty(m_FeederIec.PowerSocketConfig.RatedCurrentRcbo.ToString(CurrentCulture));
        
        public string Text_RCBOConfiguration =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("RCBOConfiguration"));
        
        public string Value_RCBO_TypeOfProtection =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("RCBO_5SU1_5SV1"));
        
        /// <summary>
        /// Like the residual current type, this tripping class is shown as its raw enum name.
        /// </summary>
        public string Value_RCBO_TrippingCharacteristics =>
            PlaceholderIfNullOrEmpty(m_FeederIec.PowerSocketConfig.TrippingClass.ToString());

        public string Value_ProtectionType5SUSelectionHint =>
            PlaceholderIfNullOrEmpty(TextProvider.GetText("ProtectionTypeRCBOSelectionHint"));

        /// <summary>
        /// cpdService is optional; a null value only means GetCpdInterface receives a null
        /// notification argument.
        /// </summary>
        public FeederSettingsResources(ICpdServiceContainer service, IFeederIec feeder,
                                       ICpdService cpdService = null) :
            base(service)
        {
            m_FeederIec = feeder;
            m_Service   = service;

            // The soft-starter setup runs only for MotorSoftStarted loads, so for every other load
            // both soft-starter fields stay null.
            if (m_FeederIec?.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorSoftStarted)
            {
                // Must run before GetSoftStarterSelection, which reads the StsAppContainer that
                // this call may create.
                InitStsAppContainerIfNull(service);
                m_SoftStarterSelection = GetSoftStarterSelection(cpdService);
            }
        }

        /// <summary>
        /// Creates an STS app container for the associated load when it has none, using the
        /// backend's current culture name and the metric system.
        /// </summary>
        private void InitStsAppContainerIfNull(ICpdServiceContainer service)
        {
            if (m_FeederIec?.AssociatedLoad?.StsAppContainer is null)
            {
                // The load is cast with as; if it is not an ElectricalLoadIecModel, the result is
                // null and the assignment below throws. So the load must be of that type whenever
                // its container is missing.
                var electricalLoadIecModel = m_FeederIec?.AssociatedLoad as ElectricalLoadIecModel;
                var language = service.Backend.CultureProvider.GetCurrentCulture().Name;
                var metricSystem = STS_3RW.Model.MetricSystem.Metric;
                electricalLoadIecModel.StsAppContainer = new StsAppContainer(language, metricSystem.ToString());
                // Blocks the calling thread for 100 ms after the container is created and before
                // the selection is requested from it.
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Asks the load's container for its CPD interface, passing the optional notification and
        /// the load's simulation state. Each ?. step gives null if its input is null, so the result
        /// can be null.
        /// </summary>
        private ISoftStarterSelection GetSoftStarterSelection(ICpdService cpdService)
        {
            var softStarterSelection = m_FeederIec?.AssociatedLoad?.StsAppContainer
                                                  ?.GetCpdInterface(cpdService?.StsNotification,
                                                                    m_FeederIec?.AssociatedLoad?.StsSimulationState)
                                                  ?.SoftStarterSelection;

            // Chooses the selected soft starter as a side effect, before the selection is returned
            // to the constructor for storage.
            SetSelectedSoftStarter(softStarterSelection);

            return softStarterSelection;
        }

        /// <summary>
        /// Picks the soft starter that matches the feeder's stored identifier, falling back to the
        /// first candidate.
        /// </summary>
        private void SetSelectedSoftStarter(ISoftStarterSelection softStarterSelection)
        {
            // When the simulation state has safety functionality switched on, only soft starters
            // whose Family equals "_3RW5F" are candidates; otherwise the whole collection is used.
            // StsSimulationState is dereferenced without a null check.
            var items = m_FeederIec?.AssociatedLoad?.StsSimulationState.AdditionalFunctions.SafetyFunctionality == true
                ? softStarterSelection?.SoftStarters?.Collection.Where(s => s.Family.Equals("_3RW5F"))
                : softStarterSelection?.SoftStarters?.Collection;

            // Leaves m_SelectedSoftStarter unchanged (null) when there are no candidates, so First
            // below never runs on an empty sequence.
            if (items != null && items.Any())
            {
                // Matching ignores case and compares the identifier with the Description, plus
                // "_InsideDelta" when the starter is inside delta. For example, Description "ABC"
                // inside delta must match identifier "abc_insidedelta". A null identifier matches
                // nothing, so the first candidate is used.
                m_SelectedSoftStarter = items.FirstOrDefault(s => m_FeederIec.SoftStarterConfig.SoftStarterIdentifier !=
                                                                  null &&
                                                                  m_FeederIec.SoftStarterConfig.SoftStarterIdentifier
                                                                             .Equals(s.Description +
                                                                                     (m_FeederIec.SoftStarterConfig
                                                                                                 .IsSoftStarterInsideDelta
                                                                                          ? "_InsideDelta"
                                                                                          : string.Empty),
                                                                                     StringComparison
                                                                                        .OrdinalIgnoreCase)) ??
                                        items.First();
            }
        }
    }
}
