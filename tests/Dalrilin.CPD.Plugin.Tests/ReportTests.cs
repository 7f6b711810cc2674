using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.LoadFeederProperties;
using Siemens.Dalrilin.CPD.Product.Reporting.Objects.MainSwitch;
using Stimulsoft.Report;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The designer's report pages (033-036) get their data from the project: the page object that CpdReportProvider builds
/// for an infeed's main switch, registered with the main-switch template (036) under the content name that the provider
/// hands to the printing code. The main switch symbol is a WPF drawing: the page here gets no image.
/// </summary>
public class ReportTests
{
    [Fact]
    public void The_main_switch_page_shows_the_infeed_settings_of_the_designed_project()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph, host.Store.Project, "test");
        var creator = host.Plugin.CreateReportObjectCreator();
        var mainSwitch = new MainSwitchObject(creator.MainSwitch, (IReadOnlyExtensibleGroup)infeed.Group, [], CultureInfo.InvariantCulture);
        var page = new LoadFeederPropertiesObject { MainSwitch = mainSwitch, Name = mainSwitch.MainSwitchSectionName, Bookmark = mainSwitch.MainSwitchSectionName };

        var report = new StiReport();
        report.Dictionary.BusinessObjects.Add(new Reports.Report.LoadFeederPropertiesBusinessObject());
        report.RegBusinessObject("LoadFeederProperties", "LoadFeederProperties", page);
        report.Dictionary.SynchronizeBusinessObjects(5);

        var content = Assert.IsType<Reports.Report.LoadFeederPropertiesBusinessObject>(report.Dictionary.BusinessObjects["LoadFeederProperties"]);
        var rows = content.MainSwitch.MainSwitchInfeedSettings.Rows;
        var values = new List<string>();
        for (rows.Position = 0; rows.Position < rows.Count; rows.Position++)
        {
            values.Add(rows.Value2);
        }

        // The host's defaults that the infeed took: 400 V AC, 50 Hz, 50 kA.
        Assert.Equal(["AC 400", "50", "50"], values.Skip(1));
        Assert.Contains(infeed.Group.GetGroups(), group => group.Id == mainSwitch.Group.Id);
    }
}
