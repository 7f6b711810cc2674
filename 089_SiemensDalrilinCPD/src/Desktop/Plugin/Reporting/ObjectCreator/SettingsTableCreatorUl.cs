/*
 * Builds the settings table that appears in a report for a UL feeder, all in one method. The rows
 * depend on the associated load: soft-started motors get the soft-starter rows, other loads get
 * the starter rows, and a feeder with no load gets neither block. Next, infeed settings from the
 * service's UL infeed helper decide whether cabinet temperature, loaded-circuit count and maximum
 * terminal temperature rows are added. The rows then go to TableReportingObjectCreator under the
 * feeder-settings title.
 */
namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator;
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Reporting;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

internal class SettingsTableCreatorUl : SettingsTableCreatorBase
{
    public SettingsTableCreatorUl(ICpdServiceContainer cpdServiceContainer, ICpdService cpdService)
        : base(cpdServiceContainer, cpdService)
    {
    }

    public TableReportingObject CreateTable(IFeederUl feeder)
    {
        // The service is passed to the resources object for every UL feeder, not only soft-started
        // ones.
        var resources = new FeederSettingsUlResources(this.CpdServiceContainer, feeder, this.CpdService);

        var stringTableRows = new List<TableRowReportingObject>();
        // This row is built before the branch, but only the non-soft-started block adds it.
        var overloadprotection = new TableRowReportingObject(resources.Text_OverloadProtection, resources.Value_OverloadProtection);

        // The two load blocks exclude each other. With a null load neither runs, and only the
        // infeed-dependent rows can appear.
        if (feeder.AssociatedLoad != null && feeder.AssociatedLoad.LoadType != CpdElectricalLoadType.MotorSoftStarted)
        {
            stringTableRows.Add(new TableRowReportingObject(resources.Text_StarterType, resources.Value_StarterType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ConstructionType, resources.Value_ConstructionType));
            stringTableRows.Add(overloadprotection);
            stringTableRows.Add(new TableRowReportingObject(resources.Text_CoordinationType, resources.Value_CoordinationType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfControlSupplyVoltage, resources.Value_TypeOfControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ControlSupplyVoltage, resources.Value_ControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ConnectionType, resources.Value_ConnectionType));
        }

        // SoftStarterConfig is read directly here, so a soft-started UL feeder must have it set.
        if (feeder.AssociatedLoad != null && feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted)
        {
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TemperatureInsideCabinet, resources.Value_TemperatureInsideCabinet));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_SoftStarter, feeder.SoftStarterConfig.FullArticleNumber));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_RatedCurrentForSelectedSoftStarter, resources.Value_RatedCurrentForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_EstimatedStartingTimeForSelectedSoftStarter, resources.Value_EstimatedStartingTimeForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_MaxStartsPerHourForSelectedSoftStarter, resources.Value_MaxStartsPerHourForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ThermalLoadPercentageForSelectedSoftStarter, resources.Value_ThermalLoadPercentageForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ClassForSelectedSoftStarter, resources.Value_ClassForSelectedSoftStarter));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ConstructionType, resources.Value_ConstructionType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TypeOfControlSupplyVoltage, resources.Value_TypeOfControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ControlSupplyVoltage, resources.Value_ControlSupplyVoltage));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_ConnectionType, resources.Value_ConnectionType));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_OptionalLineContactor, resources.Value_OptionalLineContactor));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_RatedOperationalVoltage, resources.Value_RatedOperationalVoltage));
        }

        // Each step is null-conditional, so a missing service, data provider or helper gives null
        // instead of throwing.
        var infeedSettings = this.CpdService?.CpdDataProvider?.InfeedHelperUl?.GetInfeedSettings(feeder);
        // The three rows are added when the settings are null, when the electrical net is null, or
        // when the cabinet standard is anything other than UL508. Only a resolved UL508 standard
        // leaves them out.
        if (infeedSettings is null || infeedSettings.ElectricalNet?.ElectricalStandardInsideCabinet != Siemens.Dalrilin.CableDimensioning.Common.Ul.Standard.UL508)
        {
            stringTableRows.Add(new TableRowReportingObject(resources.Text_TemperatureInsideCabinet, resources.Value_TemperatureInsideCabinet));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_NumberOfLoadedCircuits, resources.Value_NumberOfLoadedCircuits));
            stringTableRows.Add(new TableRowReportingObject(resources.Text_MaxTerminalTemp, resources.Value_MaxTerminalTemp));
        }

        // This uses the same headers and the same feeder-settings caption as the IEC feeder
        // tables.
        return TableReportingObjectCreator.CreateTable(
            StrSettings,
            StrValue,
            resources.Text_FeederSettings,
            stringTableRows);
    }
}
