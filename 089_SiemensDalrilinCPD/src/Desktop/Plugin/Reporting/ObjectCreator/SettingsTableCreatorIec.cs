/*
 * Builds the feeder settings table that appears in a report for an IEC feeder. The public
 * CreateTable looks at the feeder's associated load and hands the feeder to one of several private
 * builders. Each builder wraps the feeder and the service container in a FeederSettingsResources
 * and appends label/value rows in a fixed order, which is the order they appear in the report.
 * Most builders then add cable rows through the base helper
 * GetCableCharacteristicsInsideProperties. The rows go to TableReportingObjectCreator with the
 * base StrSettings and StrValue column headers. When no branch applies, an empty
 * TableReportingObject is returned rather than null.
 */
namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator
{
    using System.Collections.Generic;
    using Siemens.Dalrilin.CableDimensioning.Common;
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
    using Siemens.Dalrilin.CPD.Product.Reporting;
    using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
    using Siemens.Dalrilin.CPD.SLD;

    /// <summary>
    /// IEC variant of the settings table creator; the service container and service it reads come
    /// in through the base constructor.
    /// </summary>
    internal class SettingsTableCreatorIec : SettingsTableCreatorBase
    {
        public SettingsTableCreatorIec(ICpdServiceContainer cpdServiceContainer, ICpdService cpdService)
            : base(cpdServiceContainer, cpdService)
        {
        }

        /// <summary>
        /// Branches are tested top to bottom and the first match wins, so order matters: a power
        /// supply load that is also user-defined goes to the power-supply builder because
        /// IsPowerSupplyLoad is checked first. Example of the fallback: a user-defined load of some
        /// other kind that is not soft-started fails both the user-defined and the standard-load
        /// tests, so it gets an empty table.
        /// </summary>
        public TableReportingObject CreateTable(IFeederIec feeder)
        {
            // AssociatedLoad is read with no null check, so callers must pass a feeder that has a
            // load.
            if (feeder.AssociatedLoad.IsPowerSupplyLoad)
            {
                return this.CreateFeederPowerSupply_And_Sinamics_SettingsTable(feeder);
            }
            else if (feeder.AssociatedLoad.IsUserDefinedLoad && (feeder.AssociatedLoad.UserDefinedLoad.KindOfLoad == KindOfLoad.AC1 || feeder.AssociatedLoad.UserDefinedLoad.KindOfLoad == KindOfLoad.AC3_VFD || feeder.AssociatedLoad.UserDefinedLoad.KindOfLoad == KindOfLoad.AC21_Heater))
            {
                return this.CreateFeederUserDefinedSettingsTable(feeder);
            }
            else if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.PowerSocket)
            {
                return this.CreatePowerSocketFeederSettingsTable(feeder);
            }
            else if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.PowerSocket)
            {
                return this.CreateFeederPowerSupply_And_Sinamics_SettingsTable(feeder);
            }
            else if (!feeder.AssociatedLoad.IsUserDefinedLoad && feeder.AssociatedLoad.LoadType != CpdElectricalLoadType.MotorSoftStarted)
            {
                return this.CreateFeederSettingsTableIec(feeder);
            }
            else if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted)
            {
                return this.CreateStsFeederSettingsTableIec(feeder);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Passes null as the service to the resources object; only the soft-starter builder passes
        /// the real service.
        /// </summary>
        private TableReportingObject CreateFeederPowerSupply_And_Sinamics_SettingsTable(IFeederIec feeder)
        {
            var resources = new FeederSettingsResources(this.CpdServiceContainer, feeder, null);

            var stringTableRows = new List<TableRowReportingObject>();

            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfProtection, resources.Value_TypeOfProtectionDevice));

            // The null-conditional means a feeder without a user-defined configuration skips the
            // connection-type row instead of throwing.
            if (feeder.UserDefinedConfig?.ShortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.MotorStarterProtector_3RV20)
            {
                stringTableRows.Add(new TableRowReportingObject(resources.Text_ConnectionType, resources.Value_ConnectionType));
            }

            stringTableRows.Add(new TableRowReportingObject(resources.Text_TemperatureInsideCabinet, resources.Value_TemperatureInsideCabinet));
            // The shared row list is passed in and this call comes last, so any rows it appends
            // follow the cabinet temperature row.
            GetCableCharacteristicsInsideProperties(resources, stringTableRows);

            // The headers come from the base class, and the caption is the feeder-settings title.
            return TableReportingObjectCreator.CreateTable(
                StrSettings,
                StrValue,
                resources.Text_FeederSettings,
                stringTableRows);
        }

        /// <summary>
        /// Used for user-defined AC1, AC3_VFD and AC21_Heater loads. Hint and warning rows use an
        /// empty label, so they read as notes under the row just before them.
        /// </summary>
        private TableReportingObject CreateFeederUserDefinedSettingsTable(IFeederIec feeder)
        {
            var resources = new FeederSettingsResources(this.CpdServiceContainer, feeder, null);

            var stringTableRows = new List<TableRowReportingObject>();

            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfProtection, resources.Value_TypeOfProtectionDevice));
            // The hint row is added only when the resource yields non-empty text; null and an
            // empty string both skip it.
            if (!string.IsNullOrEmpty(resources.Value_ProtectionTypeHint))
            {
                stringTableRows.Add(new TableRowReportingObject(string.Empty, resources.Value_ProtectionTypeHint));
            }

            stringTableRows.Add(new TableRowReportingObject(resources.Text_ModeForRatedCurrentDetermination, resources.Value_ModeForRatedCurrentDetermination));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_MinRatedCurrentOfShortCircuitDevice, resources.Value_MaxRatedCurrentOfProtectionDevice));
            // The rated-current note is added only when the feeder says it should be shown, and it
            // sits right under the rated-current row it refers to.
            if (feeder.ShowUserDefinedRatedCurrentWarnMsg())
            {
                stringTableRows.Add(new TableRowReportingObject(string.Empty, resources.Value_MaxRatedCurrentOfProtectionDeviceInfoText));
            }

            // The tripping characteristics row applies only to the CircuitBreaker_3RV device type.
            // UserDefinedConfig is dereferenced directly here, so it must be set on this path.
            if (feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.CircuitBreaker_3RV)
            {
                stringTableRows.Add(new TableRowReportingObject(resources.Text_TrippingCharacteristics, resources.Value_TrippingCharacteristics));
            }

            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfControlSupplyVoltage, resources.Value_TypeOfControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ControlSupplyVoltage, resources.Value_ControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ConnectionType, resources.Value_ConnectionType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TemperatureInsideCabinet, resources.Value_TemperatureInsideCabinet));

            // The temperature note follows the cabinet temperature row it qualifies; moving it
            // would detach it from that row in the report.
            if (feeder.ShowFeederTemperatureWarningFused())
            {
                stringTableRows.Add(new TableRowReportingObject(string.Empty, resources.Value_FeederTemperatureWarningFused));
            }

            GetCableCharacteristicsInsideProperties(resources, stringTableRows);
            return TableReportingObjectCreator.CreateTable(
                StrSettings,
                StrValue,
                resources.Text_FeederSettings,
                stringTableRows);
        }

        /// <summary>
        /// Power-socket table, titled with the RCBO configuration caption rather than the
        /// feeder-settings caption. Every row is unconditional, so the table always has these six
        /// rows before the cable rows.
        /// </summary>
        private TableReportingObject CreatePowerSocketFeederSettingsTable(IFeederIec feeder)
        {
            var resources = new FeederSettingsResources(this.CpdServiceContainer, feeder, null);

            var stringTableRows = new List<TableRowReportingObject>();

            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfProtection, resources.Value_RCBO_TypeOfProtection));
            // This hint row uses a single space as its label, where the other builders use an
            // empty string for note rows.
            stringTableRows.Add(new TableRowReportingObject(" ", resources.Value_ProtectionType5SUSelectionHint));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ResidualCurrentType, resources.Value_ResidualCurrentType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TrippingCharacteristics, resources.Value_RCBO_TrippingCharacteristics));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_RatedCurrentRCBO, resources.Value_RatedCurrentRCBO));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TemperatureInsideCabinet, resources.Value_TemperatureInsideCabinet));
            GetCableCharacteristicsInsideProperties(resources, stringTableRows);

            return TableReportingObjectCreator.CreateTable(
                StrSettings,
                StrValue,
                resources.Text_RCBOConfiguration,
                stringTableRows);
        }

        /// <summary>
        /// General IEC table for standard loads. The failsafe row depends on a null check only, so
        /// an empty string still produces a row, while null omits it.
        /// </summary>
        private TableReportingObject CreateFeederSettingsTableIec(IFeederIec feeder)
        {
            var resources = new FeederSettingsResources(this.CpdServiceContainer, feeder, null);

            var stringTableRows = new List<TableRowReportingObject>();

            stringTableRows.Add(new TableRowReportingObject(resources.Text_SwitchingTechnology, resources.Value_SwitchingTechnology));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_StarterType, resources.Value_StarterType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfProtection, resources.Value_TypeOfProtection));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_OverloadProtection, resources.Value_OverloadProtection));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_CoordinationType, resources.Value_CoordinationType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfControlSupplyVoltage, resources.Value_TypeOfControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ControlSupplyVoltage, resources.Value_ControlSupplyVoltage));
            if (resources.Value_FailsafeSupport != null)
            {
                stringTableRows.Add(new TableRowReportingObject(resources.Text_FailsafeSupport, resources.Value_FailsafeSupport));
            }

            stringTableRows.Add(new TableRowReportingObject(resources.Text_Class, resources.Value_Class));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ConnectionType, resources.Value_ConnectionType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TemperatureInsideCabinet, resources.Value_TemperatureInsideCabinet));
            // The hybrid hint appears only for hybrid switching technology and sits directly below
            // the cabinet temperature row it explains.
            if (feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
            {
                stringTableRows.Add(new TableRowReportingObject(string.Empty, resources.Value_TemperatureInsideCabinetHybridHint));
            }

            GetCableCharacteristicsInsideProperties(resources, stringTableRows);
            return TableReportingObjectCreator.CreateTable(
                StrSettings,
                StrValue,
                resources.Text_FeederSettings,
                stringTableRows);
        }

        /// <summary>
        /// Soft-starter table. It is the only IEC builder that passes the service to
        /// FeederSettingsResources, and it adds no cable-characteristic rows. Cabinet temperature
        /// comes first here, not near the end as in the other builders.
        /// </summary>
        private TableReportingObject CreateStsFeederSettingsTableIec(IFeederIec feeder)
        {
            var resources = new FeederSettingsResources(this.CpdServiceContainer, feeder, this.CpdService);

            var stringTableRows = new List<TableRowReportingObject>();
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TemperatureInsideCabinet, resources.Value_TemperatureInsideCabinet));
            // The article number is read straight from SoftStarterConfig, so a soft-started feeder
            // must have that configuration set.
            stringTableRows.Add(new TableRowReportingObject(resources.Text_SoftStarter, feeder.SoftStarterConfig.FullArticleNumber));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_RatedCurrentForSelectedSoftStarter, resources.Value_RatedCurrentForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_EstimatedStartingTimeForSelectedSoftStarter, resources.Value_EstimatedStartingTimeForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_MaxStartsPerHourForSelectedSoftStarter, resources.Value_MaxStartsPerHourForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ThermalLoadPercentageForSelectedSoftStarter, resources.Value_ThermalLoadPercentageForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ClassForSelectedSoftStarter, resources.Value_ClassForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_CoordinationType, resources.Value_CoordinationType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfProtection, resources.Value_TypeOfProtection));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfControlSupplyVoltage, resources.Value_TypeOfControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ControlSupplyVoltage, resources.Value_ControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ConnectionType, resources.Value_ConnectionType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_OptionalLineContactor, resources.Value_OptionalLineContactor));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_RatedOperationalVoltage, resources.Value_RatedOperationalVoltage));
            return TableReportingObjectCreator.CreateTable(
                StrSettings,
                StrValue,
                resources.Text_FeederSettings,
                stringTableRows);
        }
    }
}
