/*
 * Checks that the motor device-properties provider yields exactly one print result for a rotary
 * motor device and none for the drive system device passed alongside it. The project, axis,
 * portfolio and motor are fakes arranged so that the provider sees a servo solution. The collector
 * selector hands back a composite collector built from recording fakes of its data parts. The
 * assertions follow the arguments of the selector request, the template path and content name, the
 * report fields taken from the parts, and the order in which the parts are initialized, read and
 * released.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.UI.Printing;
using Desktop.Motor.UI.Printing.DataCollector;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.DevicePropertiesReportObject;
using Desktop.Motor.UI.Printing.FeatureToggle;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Motor.DomainModel;
using BrakeRequired = Shared.Motor.DomainModel.Enums.BrakeRequired;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Motor.Printing.Tests;

/// <summary>
/// The motor device-properties report of 184 on a small project: the provider as the print module initializes it,
/// its collector strategy and 184's collector factory. The data parts that format the motor's values go through the
/// WPF IFormatHelper, which can't load here: the collector selector that 190 registers hands in a report assembled
/// from data parts that the test makes, so the test follows the provider, strategy, factory and composite collector.
/// </summary>
public class MotorDevicePropertiesReportTests
{
    /// <summary>
    /// Lookups are by exact type only: a type missing from the dictionary gives default, which is
    /// null for the interfaces used here.
    /// </summary>
    private sealed class Resolver(Dictionary<Type, object> instances) : IInstanceProvider
    {
        public T Resolve<T>() => instances.TryGetValue(typeof(T), out var instance) ? (T)instance : default;

        /// <summary>
        /// The registered name is ignored, so both Resolve overloads return the same instance for a
        /// type.
        /// </summary>
        public T Resolve<T>(string registeredName) => Resolve<T>();

        /// <summary>
        /// The name is ignored here too; only the presence of the type key counts.
        /// </summary>
        public bool IsRegistered<T>(string name) => instances.ContainsKey(typeof(T));
    }

    /// <summary>
    /// Builds a fake of a data-part interface that logs every member call as InterfaceName.Member
    /// into the shared list. It returns value only from the member named by collect and null from
    /// every other member, so Initialize and Deinitialize calls are logged but do nothing.
    /// </summary>
    private static T Part<T>(List<string> calls, string collect, object value) where T : class => Fake<T>.Of((name, _) =>
    {
        calls.Add(typeof(T).Name + "." + name);
        // Example: Part<ICatalogData>(calls, "CollectMotorDataBlockUpperLeft", rows) logs
        // "ICatalogData.CollectMotorDataBlockUpperLeft" and returns rows.
        return name == collect ? value : null;
    });

    [Fact]
    public void MotorReport_IsFilledForEachMotorDevice_OnTheTemplateOfANewCollectorAxis()
    {
        var servoPortfolio = Fake<IPortfolioSettings>.Of((name, _) => name switch
        {
            "GetMotorSolution" => MotorSolution.Servo,
            "GetGearBoxForPortfolio" => new GearboxPortfolio(),
            _ => null
        });
        // Only the brake requirement is set, to Yes; the selector request is later expected to
        // carry true for it.
        var spec = new MotorDimensioningSpecifications(BrakeRequired.Yes, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
        var motor = Fake<IMotor>.Of((name, _) => name == "GetMotorDimensioningSpecifications" ? spec : null);
        var axis = Fake<IAxis>.Of((name, _) => name switch
        {
            "GetPortfolioSettings" => servoPortfolio,
            "GetMotor" => motor,
            _ => null
        });
        // Only the device id motor-1 maps to the axis; any other id gives null.
        var project = Fake<IProject>.Of((name, args) => name == "GetAxisByDevice" && (string)args[0] == "motor-1" ? axis : null);
        var device = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "motor-1",
            "get_DeviceType" => RotaryMotorDeviceType.GetInstance(),
            _ => null
        });
        // The drive system device is passed in first, and the single result shows that it produces
        // no report here.
        var driveSystem = Fake<IReadOnlyDevice>.Of((name, _) => name switch
        {
            "get_Id" => "drive-system-1",
            "get_DeviceType" => DriveSystemDeviceType.GetInstance(),
            _ => null
        });

        var calls = new List<string>();
        var typeDescription = new TypeDescriptionData { TypeDescription = "1FK7 synchronous motor" };
        var catalogRows = new DataRowList<CatalogDataRow>();
        // Three of the six parts return null from their collect member; the report fields read
        // from the other three are checked by reference.
        var collector = new MotorOrDriveSystemDataCollector(
            Part<IBaseDataCollector>(calls, "GetGeneralLabels", new GeneralLabelsData { GroupName = "Axis 1" }),
            Part<IReportHeadData>(calls, "CollectTypeDescription", typeDescription),
            Part<ICatalogData>(calls, "CollectMotorDataBlockUpperLeft", catalogRows),
            Part<IConfigurationData>(calls, "CollectDetailsAndOptions", null),
            Part<IDimensioningData>(calls, "CollectChartData", null),
            Part<IMainsMotorAtConverterCatalogDataExtension>(calls, "CollectMainsMotorAtConverterCatalogData", null));
        var collectorRequests = new List<object[]>();
        // Records the arguments of every request and returns the same collector each time, so the
        // test can check what the provider asked for.
        var collectorSelector = Fake<IPrintDataCollectorSelectorForNewDataCollector>.Of((name, args) =>
        {
            if (name != "CreateDataCollectorToUseForNewDataCollector") return null;
            collectorRequests.Add(args);
            return collector;
        });
        var templateSelector = Fake<IPrintTemplateSelectorForNewDataCollector>.Of((name, _) =>
            name == "GetTemplateToUseForNewDataCollector" ? ("Templates\\ServoMotorDeviceProperties.mrt", "ServoMotorDevicePropertiesData") : null);
        var provider = new MotorDevicePropertiesProvider
        {
            Resolver = new Resolver(new Dictionary<Type, object>
            {
                [typeof(IReadOnlyProject)] = project,
                [typeof(IPrintTemplateSelectorForNewDataCollector)] = templateSelector,
                [typeof(IPrintDataCollectorSelectorForNewDataCollector)] = collectorSelector
            })
        };
        // Initialize runs before CreateResults, as the print module does.
        provider.Initialize();

        var results = provider.CreateResults(new IReadOnlyAccessor[] { driveSystem, device }, CultureInfo.GetCultureInfo("de")).Cast<PrintReportResult>().ToList();

        var result = Assert.Single(results);
        Assert.Same(device, result.Sources.Single());
        // A servo motor without gearbox is printed by the new collector on the new template (the path as a template dll).
        Assert.Equal("Templates\\ServoMotorDeviceProperties.dll", result.TemplatePath);
        Assert.Equal("ServoMotorDevicePropertiesData", result.ContentName);
        // The request arguments are checked by position: the axis, then the motor device, then the
        // brake flag.
        var request = Assert.Single(collectorRequests);
        Assert.Same(axis, request[0]);
        Assert.Same(device, request[1]);
        // The motor's dimensioning specification asks for a brake: the collector checks it with the emergency stop.
        Assert.Equal(true, request[2]);
        var report = Assert.IsType<MotorOrDriveSystemDevicePropertiesReportObject>(result.Content);
        Assert.Equal("Axis 1", report.GeneralLabels.GroupName);
        Assert.Same(typeDescription, report.TypeDescription);
        Assert.Same(catalogRows, report.MotorDataBlockUpperLeft);
        // Each data part is initialized before the report is read, and the collector is released after it.
        Assert.True(calls.IndexOf("IReportHeadData.Initialize") < calls.IndexOf("IReportHeadData.CollectTypeDescription"));
        Assert.True(calls.IndexOf("ICatalogData.CollectMotorDataBlockUpperLeft") < calls.IndexOf("IBaseDataCollector.Deinitialize"));
    }
}
