extern alias LoadSettings;
extern alias MainSwitchPage;
extern alias LoadgroupProtectorPage;
extern alias SoftStarterLoadPage;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.ElectricalLoadProperties;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadFeederProperties;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadgroupProtector;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The designer's report pages (033-036) get their data from the project: the page objects that CpdReportProvider builds
/// for an infeed's main switch, a load group's protector and a load, registered with their templates (036, 033, 034, 035)
/// under the content name that the provider hands to the printing code. The symbols on the pages are WPF drawings: the pages here get no images.
/// </summary>
public class ReportTests
{
    [Fact]
    public void The_main_switch_and_load_pages_show_the_settings_of_the_designed_project()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var infeedGroup = (IReadOnlyExtensibleGroup)infeed.Group;
        var creator = host.Plugin.CreateReportObjectCreator();
        var loadDevice = host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice);
        // The main switch page before any load current is entered.
        var mainSwitch = new MainSwitchObject(creator.MainSwitch, infeedGroup, [], CultureInfo.InvariantCulture);
        var mainSwitchPage = Register(new MainSwitchPage::Reports.Report.LoadFeederPropertiesBusinessObject(),
            new LoadFeederPropertiesObject { MainSwitch = mainSwitch, Name = mainSwitch.MainSwitchSectionName });
        // The user enters the motor's rated data on the load page, which saves the load to its device.
        var motor = Assert.IsType<ElectricalLoadIecModel>(host.Plugin.Environments.Iec.GetElectricalLoads(loadDevice.GetGroup()).Single());
        motor.Power = ValueWithUnit.Create(7500, Unit.Watt);
        motor.Current = ValueWithUnit.Create(15.2, Unit.Ampere);
        host.Plugin.LoadDataProviderIec.SaveElectricalLoad((IDevice)loadDevice, motor);

        var load = new ElectricalLoadPropertiesObject(creator.ElectricalLoad, infeedGroup, loadDevice, [], [], CultureInfo.InvariantCulture);
        var loadPage = Register(new LoadSettings::Reports.Report.LoadFeederPropertiesBusinessObject(),
            new LoadFeederPropertiesObject { ElectricalLoadProperties = load, Name = load.Name });

        // The host's defaults that the infeed took: 400 V AC, 50 Hz, 50 kA.
        Assert.Equal(["AC 400", "50", "50"], Values(mainSwitchPage.MainSwitch.MainSwitchInfeedSettings.Rows, r => r.Value2).Skip(1));
        Assert.Contains(infeed.Group.GetGroups(), group => group.Id == mainSwitch.Group.Id);
        Assert.Equal(loadDevice.GetName(), loadPage.ElectricalLoadProperties.Name);
        Assert.Equal(["7.5", "15.2"], Values(loadPage.ElectricalLoadProperties.ElectricalLoadSettingsTable.Rows, r => r.Value2).Skip(1).Take(2));
        Assert.Equal(["AC 400", "50", "50"], Values(loadPage.ElectricalLoadProperties.InfeedSettingsTable.Rows, r => r.Value2).Skip(1).Take(3));
    }

    [Fact]
    public void The_load_group_protector_page_shows_the_load_group_of_the_designed_project()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        var loadGroup = host.Plugin.HybridStarterHelper.CreateLoadgroupGroup(infeed.Group, host.Graph);
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(loadGroup) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, host.Graph);
        var loadDevice = host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice);
        var motor = Assert.IsType<ElectricalLoadIecModel>(host.Plugin.Environments.Iec.GetElectricalLoads(loadDevice.GetGroup()).Single());
        motor.Current = ValueWithUnit.Create(15.2, Unit.Ampere);
        host.Plugin.LoadDataProviderIec.SaveElectricalLoad((IDevice)loadDevice, motor);

        // As CpdReportProvider.AddLoadGroupProtector builds it.
        var creator = host.Plugin.CreateReportObjectCreator();
        var protector = new LoadgroupProtectorReportObject(creator.LoadgroupProtector, (IReadOnlyExtensibleGroup)loadGroup, [], CultureInfo.InvariantCulture);
        var page = Register(new LoadgroupProtectorPage::Reports.Report.LoadFeederPropertiesBusinessObject(),
            new LoadFeederPropertiesObject { LoadgroupProtector = protector, Name = protector.LoadgroupProtectorSectionName }).LoadgroupProtector;

        Assert.Equal(loadGroup.GetName(), page.LoadgroupHeader.SettingsName);
        // The infeed's settings (400 V AC, 50 Hz, 50 kA) and the load group's sum current from its motor feeder.
        Assert.Equal(["AC 400", "50", "50"], Values(page.InfeedSettings.Rows, r => r.Value2).Skip(1).Take(3));
        Assert.Equal("15.2", Values(page.ProtectorConfiguration.Rows, r => r.Value2)[1]);
    }

    [Fact]
    public void The_soft_starter_load_page_shows_the_soft_started_motor_of_the_designed_project()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(
            new CreateLoadFeederGroupInfo(infeed.Group) { ElectricalLoadType = CpdElectricalLoadType.MotorSoftStarted }, host.Graph);
        var creator = host.Plugin.CreateReportObjectCreator();
        var loadDevice = host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice);
        // The user enters the motor's rated power on the soft-starter page, which saves its simulation state to the load.
        var motor = Assert.IsType<ElectricalLoadIecModel>(host.Plugin.Environments.Iec.GetElectricalLoads(loadDevice.GetGroup()).Single());
        motor.StsSimulationState.MotorState.RatedPower = 7.5;
        host.Plugin.LoadDataProviderIec.SaveElectricalLoad((IDevice)loadDevice, motor);

        // CpdReportProvider prints a soft-started motor with the soft-starter template (035).
        Assert.True(creator.ElectricalLoad.IsSoftstarterLoad(loadDevice));
        var load = new ElectricalLoadPropertiesObject(creator.ElectricalLoad, (IReadOnlyExtensibleGroup)infeed.Group, loadDevice, [], [], CultureInfo.InvariantCulture);
        var page = Register(new SoftStarterLoadPage::Reports.Report.LoadFeederPropertiesBusinessObject(),
            new LoadFeederPropertiesObject { ElectricalLoadProperties = load, Name = load.Name, IsSoftStarter = true });

        Assert.Equal(loadDevice.GetName(), page.ElectricalLoadProperties.Name);
        // The motor's rated power as entered, then its poles; the infeed's 400 V AC, 50 Hz, 50 kA.
        Assert.Equal(["7.5", "4"], Values(page.ElectricalLoadProperties.SoftStarterMotorTable.Rows, r => r.Value2).Skip(1).Take(2));
        Assert.Equal(["AC 400", "50", "50"], Values(page.ElectricalLoadProperties.InfeedSettingsTable.Rows, r => r.Value2).Skip(1).Take(3));
    }

    /// <summary>As the printing code does: the template's business object, the page under the provider's content name.</summary>
    private static T Register<T>(T businessObject, LoadFeederPropertiesObject page) where T : StiBusinessObject
    {
        var report = new StiReport();
        report.Dictionary.BusinessObjects.Add(businessObject);
        report.RegBusinessObject("LoadFeederProperties", "LoadFeederProperties", page);
        report.Dictionary.SynchronizeBusinessObjects(5);
        return Assert.IsType<T>(report.Dictionary.BusinessObjects["LoadFeederProperties"]);
    }

    private static List<string> Values<TRows>(TRows rows, System.Func<TRows, string> value) where TRows : StiBusinessObject
    {
        var values = new List<string>();
        for (rows.Position = 0; rows.Position < rows.Count; rows.Position++)
        {
            values.Add(value(rows));
        }

        return values;
    }
}
