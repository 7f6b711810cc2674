/*
 * Builds the localized label and value strings for the report section on a UL feeder's settings.
 * Text_ properties fetch labels from TextProvider or from the associated load's STS app container,
 * and Value_ properties read the feeder configuration or the chosen soft starter; most are passed
 * through PlaceholderIfNullOrEmpty. Only for a MotorDirectlySwitched load does the constructor
 * make sure an STS app container exists, take the soft starter selection from its CPD interface
 * and pick one soft starter. For any other load the soft starter selection and the selected soft
 * starter stay null. Every property is recomputed on each read.
 */
using System;
using System.Linq;
using System.Threading;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;
using STS_3RW.Model;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper
{
    internal class FeederSettingsUlResources : ReportResourceHelper
    {
        private readonly IFeederUl m_Feeder;
        private readonly ISoftStarterSelection m_SoftStarterSelection;
        private readonly ICpdServiceContainer m_Service;
        /// <summary>
        /// Set only during construction by SetSelectedSoftStarter; stays null for other load types
        /// or an empty candidate list, so the five Value_…ForSelectedSoftStarter properties fall
        /// back to the placeholder.
        /// </summary>
        private ISoftStarter? m_SelectedSoftStarter;

        public string Text_FeederSettings => PlaceholderIfNullOrEmpty(TextProvider.GetText("FeederULConfigHeadLine"));
        public string Text_StarterType => PlaceholderIfNullOrEmpty(TextProvider.GetText("StartType"));
        public string Text_ConstructionType => PlaceholderIfNullOrEmpty(TextProvider.GetText("ConstructionType"));
        public string Text_OverloadProtection => PlaceholderIfNullOrEmpty(TextProvider.GetText("OverloadProtection"));
        public string Text_CoordinationType => PlaceholderIfNullOrEmpty(TextProvider.GetText("CoordinationType"));
        public string Text_TypeOfControlSupplyVoltage => PlaceholderIfNullOrEmpty(TextProvider.GetText("TypeControlSupplyVoltage"));
        public string Text_ControlSupplyVoltage => PlaceholderIfNullOrEmpty(TextProvider.GetText("ControlSupplyVoltage"));
        public string Text_ConnectionType => PlaceholderIfNullOrEmpty(TextProvider.GetText("ConnectionType"));
        public string Text_RatedOperationalVoltage => PlaceholderIfNullOrEmpty(m_SoftStarterSelection?.RatedOperationalVoltage.DisplayText);
        /// <summary>
        /// Prefers the voltage stored in the feeder's soft starter config and falls back to the
        /// first item the selection offers when that is null.
        /// </summary>
        public string Value_RatedOperationalVoltage => PlaceholderIfNullOrEmpty(m_Feeder?.SoftStarterConfig?.RatedOperationalVoltage ?? m_SoftStarterSelection?.RatedOperationalVoltage.Items.FirstOrDefault());
        public string Text_TypeOfProtection => PlaceholderIfNullOrEmpty(TextProvider.GetText("TypeOfProtection"));
        /// <summary>
        /// When protection is integrated in the motor starter a fixed text is shown; otherwise the
        /// ProtectionType enum name is the lookup key.
        /// </summary>
        public string Value_TypeOfProtection => m_Feeder.IsProtectionTypeIntegratedInMotorStarter() ? PlaceholderIfNullOrEmpty(TextProvider.GetText("InMotorStarter")) : PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Feeder?.ProtectionType.ToString()));
        public string Text_SoftStarter => TextProvider.GetText("Cpd_SoftStarter");
        /// <summary>
        /// These labels come from the STS container in the backend's current culture, and the unit
        /// suffix is appended after the placeholder check, so even a placeholder is shown as
        /// placeholder plus " [A]".
        /// </summary>
        public string Text_RatedCurrentForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_Feeder?.AssociatedLoad?.StsAppContainer.GetText("RatedCurrent_Description", m_Service.Backend.CultureProvider.GetCurrentCulture())) + " [A]";
        public string Text_ThermalLoadPercentageForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_Feeder?.AssociatedLoad?.StsAppContainer.GetText("SelectionTab_ThermalLoad_Description", m_Service.Backend.CultureProvider.GetCurrentCulture())) + " [%]";
        public string Text_EstimatedStartingTimeForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_Feeder?.AssociatedLoad?.StsAppContainer.GetText("ApplicationParameters_RealStartingTime_Description", m_Service.Backend.CultureProvider.GetCurrentCulture())) + " [s]";
        public string Text_MaxStartsPerHourForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_Feeder?.AssociatedLoad?.StsAppContainer.GetText("ModelPropertyDescription_NumberOfStartsPerHour", m_Service.Backend.CultureProvider.GetCurrentCulture()));
        public string Text_ClassForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_Feeder?.AssociatedLoad?.StsAppContainer.GetText("SelectionTab_OLType_Description", m_Service.Backend.CultureProvider.GetCurrentCulture()));
        /// <summary>
        /// Numbers are formatted with the base helper's CurrentCulture, which may differ from the
        /// backend culture used for the labels above.
        /// </summary>
        public string Value_RatedCurrentForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.RatedCurrent.Value.ToString(CurrentCulture));
        public string Value_ThermalLoadPercentageForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.ThermalLoadPercentage.Value.ToString(CurrentCulture));
        public string Value_EstimatedStartingTimeForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.RealStartingTime.ToString(CurrentCulture));
        public string Value_MaxStartsPerHourForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.MaxNumStartsPerHour.Value.ToString(CurrentCulture));
        public string Value_ClassForSelectedSoftStarter => PlaceholderIfNullOrEmpty(m_SelectedSoftStarter?.OverloadClass.Value.ToString(CurrentCulture));
        public string Text_OptionalLineContactor => PlaceholderIfNullOrEmpty(SoftStartedLoadFeederConfiguratorHelper.GetDescriptionOptionalLineContactor(CurrentCulture, m_Feeder.AssociatedLoad, m_SoftStarterSelection, m_Feeder));

        public string Value_OptionalLineContactor
        {
            get
            {
                // Not required gives "No"; required and inside delta picks one of two container
                // texts; required outside delta gives "Yes".
                if (!m_Feeder.SoftStarterConfig.IsLineContactorRequired)
                {
                    return PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_No"));
                }

                if (m_Feeder.SoftStarterConfig.IsSoftStarterInsideDelta)
                {
                    if (m_Feeder.SoftStarterConfig.IsLineContactorInsideDelta)
                    {
                        return PlaceholderIfNullOrEmpty(m_Feeder?.AssociatedLoad?.StsAppContainer.GetText("InsideDelta_Description", m_Service.Backend.CultureProvider.GetCurrentCulture()));
                    }
                    else
                    {
                        var text = PlaceholderIfNullOrEmpty(m_Feeder?.AssociatedLoad?.StsAppContainer.GetText("Contactor_InTheInfeed_Description", m_Service.Backend.CultureProvider.GetCurrentCulture()));
                        // The range drops the first and last character, so a 7-character text
                        // yields its 5 inner characters.
                        return text[1..^1];
                    }
                }

                return PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_Yes"));
            }
        }

        public string Text_TemperatureInsideCabinet => PlaceholderIfNullOrEmpty(TextProvider.GetText("TemperatureInCabinet"));
        public string Text_NumberOfLoadedCircuits => PlaceholderIfNullOrEmpty(TextProvider.GetText("NoOfLoadedConductorsInDuct"));
        public string Text_MaxTerminalTemp => PlaceholderIfNullOrEmpty(TextProvider.GetText("MaxTerminalTemperature"));
        /// <summary>
        /// The key is "Cpd_" plus the StartType's string form, for example "Cpd_" followed by the
        /// enum name.
        /// </summary>
        public string Value_StarterType => PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_" + m_Feeder?.StartType));

        public string Value_ConstructionType => PlaceholderIfNullOrEmpty(TextProvider.GetText("ConstructionType_" + m_Feeder?.ConstructionType));
        public string Value_OverloadProtection => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Feeder.OverloadProtection.ToString()));
        public string Value_CoordinationType => TextProvider.GetText(m_Feeder.CoordinationType.ToString());
        /// <summary>
        /// With no control supply voltage the Ac type name is used as the key, so a type is still
        /// shown while the voltage value on the next line becomes the placeholder.
        /// </summary>
        public string Value_TypeOfControlSupplyVoltage => PlaceholderIfNullOrEmpty(TextProvider.GetText("Cpd_" + (m_Feeder.ControlSupplyVoltage?.VoltageType.ToString() ?? VoltageType.Ac.ToString())));
        public string Value_ControlSupplyVoltage => PlaceholderIfNullOrEmpty(m_Feeder.ControlSupplyVoltage?.Maximum.ToString(CurrentCulture));
        public string Value_ConnectionType => PlaceholderIfNullOrEmpty(TextProvider.GetText(m_Feeder?.ConnectionType.ToString()));

        public string Value_TemperatureInsideCabinet => PlaceholderIfNullOrEmpty(m_Feeder?.AirTemperatureInsideCabinet.AsDisplayValue(CurrentCulture));
        public string Value_NumberOfLoadedCircuits => PlaceholderIfNullOrEmpty(m_Feeder?.CableInside?.NoOfLoadedConductorsInDuct.ToString(CurrentCulture));
        /// <summary>
        /// The terminal temperature is converted to a whole number before formatting.
        /// </summary>
        public string Value_MaxTerminalTemp => PlaceholderIfNullOrEmpty(m_Feeder?.CableInside.MaximumTerminalTemperature.ToInt().ToString(CurrentCulture));

        /// <summary>
        /// cpdService is optional; when it is null, a null notification is passed on to
        /// GetCpdInterface.
        /// </summary>
        public FeederSettingsUlResources(ICpdServiceContainer service, IFeederUl feeder, ICpdService? cpdService = null) : base(service)
        {
            m_Feeder = feeder;
            m_Service = service;

            // Only this load type gets a soft starter selection; for all others the soft starter
            // fields keep their null default.
            if (m_Feeder?.AssociatedLoad?.LoadType == CpdElectricalLoadType.MotorDirectlySwitched)
            {
                // The container must exist before GetSoftStarterSelection reads it, so this call
                // comes first.
                InitStsAppContainerIfNull(service);
                m_SoftStarterSelection = GetSoftStarterSelection(cpdService);
            }
        }

        private void InitStsAppContainerIfNull(ICpdServiceContainer service)
        {
            var appContainer = m_Feeder?.AssociatedLoad?.StsAppContainer;

            // The setter is reached through the concrete ElectricalLoadUlModel type; the new
            // container gets the current culture's name and the default MetricSystem's name, and
            // the thread then blocks for 100 ms.
            if (appContainer is null)
            {
                ((ElectricalLoadUlModel)m_Feeder?.AssociatedLoad)!.StsAppContainer = new StsAppContainer(service.Backend.CultureProvider.GetCurrentCulture().Name, default(MetricSystem).ToString());
                Thread.Sleep(100);
            }
        }

        private ISoftStarterSelection? GetSoftStarterSelection(ICpdService? cpdService)
        {
            // Both the notification and the load's simulation state are handed to the container to
            // obtain the CPD interface, whose SoftStarterSelection is returned and also used to
            // pick the selected soft starter.
            var softStarterSelection = m_Feeder?.AssociatedLoad?.StsAppContainer.GetCpdInterface(cpdService?.StsNotification, m_Feeder?.AssociatedLoad?.StsSimulationState)?.SoftStarterSelection;
            SetSelectedSoftStarter(softStarterSelection);
            return softStarterSelection;
        }

        private void SetSelectedSoftStarter(ISoftStarterSelection? softStarterSelection)
        {
            // With safety functionality on, only soft starters whose Family equals "_3RW5F" are
            // candidates; otherwise the whole collection is.
            var enumerable = m_Feeder?.AssociatedLoad?.StsSimulationState.AdditionalFunctions.SafetyFunctionality == true ?
                softStarterSelection?.SoftStarters?.Collection.Where(s => s.Family.Equals("_3RW5F")) :
                softStarterSelection?.SoftStarters?.Collection;

            // The Any check guards the First fallback below, which would throw on an empty
            // sequence.
            if (enumerable?.Any() == true)
            {
                // A match needs the identifier to equal the Description, plus InsideDeltaPostFix
                // when the soft starter is inside delta, ignoring case; a null identifier or no
                // match selects the first candidate.
                m_SelectedSoftStarter = enumerable.FirstOrDefault(s =>
                    m_Feeder.SoftStarterConfig.SoftStarterIdentifier != null
                    && m_Feeder.SoftStarterConfig.SoftStarterIdentifier.Equals(
                        s.Description + (m_Feeder.SoftStarterConfig.IsSoftStarterInsideDelta ? CalculationConstants.InsideDeltaPostFix : string.Empty),
                        StringComparison.OrdinalIgnoreCase)) ?? enumerable.First();
            }
        }
    }
}
