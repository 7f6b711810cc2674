/*
 * Checks that MotorModuleReportProvider makes one print result per motor module and fills it from
 * the data source its factory returns for the device's axis. The provider is configured with a
 * dictionary-backed resolver holding a factory fake and a feature toggle fake. The factory fake
 * records each request and always hands back the same data source, and the test then finds that
 * source's parts unchanged in the report object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Converter.Infrastructure.PrintingNewGen;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.PlugInTypes.Tests;

/// <summary>
/// The motor module report of 137 on a small project. 137's data sources and their factories format through the
/// IFormatHelper of 119, whose only implementation (130's FormatHelper) can't load here (its icon and image members
/// return System.Windows.Controls.Image): the test hands in the data source factory through the resolver, as 190
/// registers it, with a data source that the test makes.
/// </summary>
public class MotorModuleReportTests
{
    private sealed class Resolver(Dictionary<Type, object> instances) : IInstanceProvider
    {
        /// <summary>
        /// Unregistered types resolve to default, which is null for the interfaces used here; the
        /// name overload and IsRegistered ignore the name and look only at the type.
        /// </summary>
        public T Resolve<T>() => instances.TryGetValue(typeof(T), out var instance) ? (T)instance : default;

        public T Resolve<T>(string registeredName) => Resolve<T>();

        public bool IsRegistered<T>(string name) => instances.ContainsKey(typeof(T));
    }

    /// <summary>
    /// The axis id the factory receives comes from the id of the device's group, so each device
    /// fake returns a group that answers only Id.
    /// </summary>
    private static IReadOnlyDevice Device(string id, DeviceType type, string axisId) => Fake<IReadOnlyDevice>.Of((name, _) => name switch
    {
        "get_Id" => id,
        "get_DeviceType" => type,
        "GetGroup" => Fake<IReadOnlyGroup>.Of((member, _) => member == "get_Id" ? axisId : null),
        _ => null
    });

    [Fact]
    public void MotorModuleReport_IsFilledForEachMotorModule_FromTheDataSourceOfItsAxis()
    {
        var labels = new GeneralLabelsData { GroupName = "Axis 1" };
        var articleNumbers = new TableData { HeaderText = "Article numbers:" };
        var catalog = new CatalogData { HeaderText = "Motor module data" };
        var dataSource = Fake<IMotorModuleDataSource>.Of((name, _) => name switch
        {
            "GetGeneralLabels" => labels,
            "GetArticleNumbers" => articleNumbers,
            "GetCatalogData" => catalog,
            "GetProductImage" => new byte[] { 7 },
            _ => null
        });
        var requests = new List<(string Device, string Axis, bool Logging)>();
        // Every call on the factory, whatever the member, is read as device, axis id and logging
        // flag from its first three arguments.
        var factory = Fake<IMotorModuleDataSourceFactory>.Of((name, args) =>
        {
            requests.Add((((IReadOnlyAccessor)args[0]).Id, (string)args[1], (bool)args[2]));
            return dataSource;
        });
        // EnableArticleTextLogging is on, so the factory is expected to receive true as its
        // logging flag.
        var toggles = Fake<IFeatureToggleState>.Of((name, _) => name == "get_EnableArticleTextLogging" ? true : null);
        var provider = new MotorModuleReportProvider();
        provider.Configure(new Resolver(new() { [typeof(IMotorModuleDataSourceFactory)] = factory, [typeof(IFeatureToggleState)] = toggles }));
        var motorModule = Device("motor-module-1", MotorModuleDeviceType.GetInstance(), "axis-1");
        var motor = Device("motor-1", DeviceType.OtherDevice, "axis-1");

        // The plain device of type OtherDevice produces no result; only the motor module does, so
        // exactly one result is expected.
        var result = Assert.IsType<PrintReportResult>(Assert.Single(provider.CreateResults(new[] { motor, motorModule })));

        Assert.Equal(("MotorModuleDevicePropertiesData", @"Templates\MotorModuleDeviceProperties.dll"), (result.ContentName, result.TemplatePath));
        Assert.Same(motorModule, result.Sources.Single());
        Assert.Equal(new[] { ("motor-module-1", "axis-1", true) }, requests);
        var report = Assert.IsType<MotorModuleDevicePropertiesReportObject>(result.Content);
        // Assert.Same requires the report to hold the data source's own objects rather than copies
        // of them.
        Assert.Same(labels, report.GeneralLabels);
        Assert.Same(articleNumbers, report.ArticleNumbers);
        Assert.Same(catalog, report.CatalogData);
        Assert.Equal(new byte[] { 7 }, report.ProductImage);
    }
}
