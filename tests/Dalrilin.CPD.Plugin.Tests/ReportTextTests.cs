using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CalculationReport;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.Reporting;
using Siemens.Dalrilin.CPD.Product.Statistics;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The designer's print data for a project with a group. CpdReportProvider.GetPrintData opens with the disclaimer page, a
/// LegalCalculationIecReport whose constructor builds a WPF FlowDocument (not on this machine); the test starts at the
/// member below it that reads the texts, its base constructor CalculationReportBase, with the text provider the provider
/// makes from the host's backend. A feeder's settings table reads its labels and prefixed enum values through the same
/// provider.
/// </summary>
public class ReportTextTests
{
    [Fact]
    public void The_print_data_of_a_project_with_a_group_reads_its_report_texts()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        // The provider as RegisterReportingListners joins it (OnConfigured stops before it here, at the modules' WPF icons).
        var statistics = (CpdStatistics)typeof(CpdDesktopPlugin).GetField("m_Statistics", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(host.Plugin);
        var provider = new CpdReportProvider(host.Plugin.CreateReportObjectCreator(), statistics, host.Plugin.DisclaimerService);
        Assert.True(provider.CanPrint([infeed.Group]));

        // As CreateResult_Disclaimer builds its page: LegalCalculationIecReport(null, null, new TextProvider(backend), ...).
        var texts = new TextProvider(host.Plugin.Services.Backend.CultureProvider, host.Plugin.Services.Backend.TranslatorFactory);
        var disclaimer = new CalculationReportBase(null, null, texts);

        Assert.Equal("Disclaimer", texts.GetText("Disclaimer_Headline"));
        Assert.Equal("Note", disclaimer.Hint);
        Assert.Equal("Cable length [m]:", disclaimer.CableLength);
        Assert.Equal("Infeed impedance [mOhm]:", disclaimer.InfeedImpedance);
        Assert.Equal(2, disclaimer.InfoAssumptionPoints.Count);
        Assert.All(disclaimer.CalculationAssumptionPoints.Concat(disclaimer.InfoAssumptionPoints), point => Assert.EndsWith(".", point));
    }

    [Fact]
    public void The_feeder_settings_table_of_a_motor_feeder_reads_its_labels()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var loadDevice = host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice);

        // As CpdReportProvider.CreateDeviceReportingObject builds a load's feeder page: the feeder group under the load's
        // group, handed to the report object creator's feeder part, whose SettingsTableCreatorIec labels its rows
        // through FeederSettingsResources and 085's TextProvider.
        var table = host.Plugin.CreateReportObjectCreator().Feeder.CreateSettingsTable(loadDevice.GetGroup().GetGroups().First());

        Assert.Equal("Load feeder settings", table.SettingsName);
        Assert.Equal(["Switching technology", "Start type", "Type of protection", "Overload protection", "Type of coordination",
            "Type of control supply voltage", "Control supply voltage"], table.Rows.Select(row => row.Value1).Take(7));
        Assert.All(table.Rows, row => Assert.DoesNotContain(row.Value1, new[] { null, "-" }));
        // Values the table builds from a prefix and the feeder's start type ("Cpd_Direct") and control supply voltage ("Cpd_Dc").
        Assert.Equal(["Direct-on-line", "DC"], new[] { table.Rows[1].Value2, table.Rows[5].Value2 });
        // Values the table reads by the enum member: protection type and overload class by name, overload protection and
        // switching technology by [Description].
        Assert.Equal(["Fused", "Thermal overload relay", "Class 10"], new[] { table.Rows[2].Value2, table.Rows[3].Value2, table.Rows[7].Value2 });
        Assert.All(table.Rows, row => Assert.DoesNotContain(row.Value2, new[] { null, "-" }));
    }

    [Fact]
    public void The_infeed_settings_table_of_a_ul_infeed_on_dc_reads_its_system_configuration_and_voltage()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperUl.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        // As the UL infeed page stores its system configuration (InfeedUlSettingsViewModel.Save), in the host's graph.
        ((UlElectricalNetPropertiesModel)infeed.InfeedSettings.ElectricalNet).SystemConfiguration = UlSystemConfiguration.DC;
        ((UlElectricalNetPropertiesModel)infeed.InfeedSettings.ElectricalNet).NominalVoltage = UlMainCircuitVoltage.DC24;
        host.Plugin.InfeedHelperUl.GetSaveInfeedSettingsCommand(infeed).Execute(host.Graph);

        // As the report's infeed page builds its settings table (InfeedObject), through InfeedUlSettingsResources.
        var table = host.Plugin.CreateReportObjectCreator().Infeed.CreateInfeedSettingsTable((IReadOnlyExtensibleGroup)infeed.Group);

        Assert.Equal("DC", table.Rows.Single(row => row.Value1 == "System configuration").Value2);
        // The voltage by its [Description], in the form of "AC 480".
        Assert.Equal("DC 24", table.Rows.Single(row => row.Value1 == "Nominal voltage [V]").Value2);
    }
}
