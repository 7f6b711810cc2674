using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Load.PlugIn.Types;
using Desktop.Load.UI.PrintingNewGen;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Load.UI.Tests;

/// <summary>
/// The constant load and load cycle print reports of 168 on a small project. 168's data sources (LoadCycleDataSource and
/// those under it) format every label and value through the WPF IFormatHelper, which a test can neither implement (its
/// members return System.Windows.Controls.Image) nor fake at run time: the test hands in the data source factory through
/// the resolver, as 190 registers it, with a data source that the test makes.
/// </summary>
public class LoadCycleReportTests
{
    private static IReadOnlyDevice Device(string id, DeviceType type, string groupId) => Fake<IReadOnlyDevice>.Of((name, _) => name switch
    {
        "get_Id" => id,
        "get_DeviceType" => type,
        "GetGroup" => Fake<IReadOnlyGroup>.Of((member, _) => member == "get_Id" ? groupId : null),
        _ => null
    });

    [Fact]
    public void ConstantLoadReport_PrintsEachConstantLoad_WithItsValues_InConstantLoadMode()
    {
        var labels = new GeneralLabelsData { GroupName = "Axis 1" };
        var values = new PrintableTable<ParameterRow> { HeaderText = "Input parameters" };
        var constantLoad = Fake<ILoadCycleDataSource>.Of((name, _) => name switch
        {
            "get_IsConstantLoad" => true,
            // Both flags set: the constant load wins over the imported cycle.
            "get_IsLoadCycleImport" => true,
            "GetGeneralLabels" => labels,
            "GetConstantLoadValues" => values,
            _ => null
        });
        var importedCycle = Fake<ILoadCycleDataSource>.Of((name, _) => name == "get_IsLoadCycleImport" ? true : null);
        var factory = Fake<ILoadCycleDataSourceFactory>.Of((name, args) => name != "GetLoadCycleDataSource" ? null : (string)args[0] switch
        {
            "load-group-1" => constantLoad,
            "load-group-2" => importedCycle,
            _ => null
        });
        var resolver = Fake<IInstanceProvider>.Of((name, _) => name == "Resolve" ? factory : null);
        var constantLoadDevice = Device("constant-load", ConstantLoadDeviceType.GetInstance(), "load-group-1");
        var loadCycleDevice = Device("load-cycle", LoadCycleDeviceType.GetInstance(), "load-group-2");
        var constantLoadReport = new ConstantLoadReportProvider();
        constantLoadReport.Configure(resolver);
        var loadCycleReport = new LoadCycleReportProvider();
        loadCycleReport.Configure(resolver);

        var result = Assert.IsType<PrintReportResult>(Assert.Single(constantLoadReport.CreateResults(new IReadOnlyAccessor[] { loadCycleDevice, constantLoadDevice })));

        Assert.Same(constantLoadDevice, result.Sources.Single());
        Assert.Equal("Templates\\LoadCycleDeviceProperties_NewGen.dll", result.TemplatePath);
        var report = Assert.IsType<LoadCycleDevicePropertiesReportObject>(result.Content);
        // The data source is looked up by the id of the device's group.
        Assert.Same(labels, report.GeneralLabels);
        Assert.Same(values, report.ConstantLoadValues);
        Assert.Equal((int)LoadCycleMode.ConstantLoad, report.Mode);
        // The load cycle report prints only the load cycle device, an imported cycle in import mode.
        var cycleResult = Assert.IsType<PrintReportResult>(Assert.Single(loadCycleReport.CreateResults(new IReadOnlyAccessor[] { loadCycleDevice, constantLoadDevice })));
        Assert.Same(loadCycleDevice, cycleResult.Sources.Single());
        Assert.Equal((int)LoadCycleMode.Import, Assert.IsType<LoadCycleDevicePropertiesReportObject>(cycleResult.Content).Mode);
    }
}
