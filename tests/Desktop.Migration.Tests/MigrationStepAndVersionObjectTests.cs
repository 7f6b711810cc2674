// 125's migration steps and version objects, on projects the test writes into the host's graph (see ProjectMigrationTests).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Cyravex.Plugin;
using Dalrilin.CPD.Designer.Tests;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration;
using Desktop.Common.Infrastructure.ProjectMigration.V2021_07VersionObjects;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Migration.Tests;

/// <summary>
/// Runs single migration steps directly on a graph, plus one version range through the migration
/// manager, and checks versioned persistence objects through serialization, cloning and equality.
/// </summary>
public class MigrationStepAndVersionObjectTests
{
    [Fact]
    public void An1PH1AxisWithoutStoredFrequencyConverterOptions_IsNarrowedTo1PH1_WithoutAnException()
    {
        var (graph, store) = InMemoryGraph.Create();
        var axis = store.Project.CreateGroup("Axis 1", AxisGroupType.GetInstance());
        // MotorOptions is stored as JSON holding a 1PH1 option and one other option.
        axis.StoreString("MotorOptions", JsonConvert.SerializeObject(new[]
        {
            new PossibleOptionBase("1PH1", new[] { 400 }, true), new PossibleOptionBase("Other", new[] { 1 }, true),
        }));
        // The motor's product family contains 1PH1, which is what the step narrows the axis
        // options to.
        axis.CreateDevice(RotaryMotorDeviceType.GetInstance(), "Motor").StoreString("ProdFam_Basetype", "SIMOTICS M - 1PH1");

        // No FrequencyConverterOptions were stored, and the step must cope with that without
        // throwing.
        new MigratorFromVersion2022_04_ToVersion2022_05().DoMigration(graph);

        // Only the 1PH1 entry is left after the rewritten JSON is deserialized.
        Assert.Equal("1PH1", Assert.Single(JsonConvert.DeserializeObject<List<PossibleOptionBase>>(axis.RestoreString("MotorOptions"))).Name);
        // The step does not create the converter options that were missing.
        Assert.Null(axis.RestoreString("FrequencyConverterOptions"));
    }

    [Fact]
    public void AMotionProfileWhoseAdditionalOptionsAreNull_IsLeftAsItIs()
    {
        var (graph, store) = InMemoryGraph.Create();
        var profile = store.Project.CreateDevice(MotionProfileDeviceType.GetInstance(), "Profile");
        // SetProperty writes raw text, so the stored options are the JSON literal null and not a
        // missing property.
        profile.SetProperty("MotionProfile", "{}");
        profile.SetProperty("MotionProfileAdditionalOptions", "null");

        // Only the finalize phase of this step runs here.
        new MigratorFromVersion2022_06_ToVersion2022_07().DoFinalizeMigration(graph);

        Assert.Equal("null", profile.GetProperty("MotionProfileAdditionalOptions"));
    }

    [Fact]
    public void A1FW3BaseType_OnlyAnUnderscoreAtIndex14BecomesADot_AShortOneIsKept()
    {
        var (graph, store) = InMemoryGraph.Create();
        var motor = store.Project.CreateDevice(RotaryMotorDeviceType.GetInstance(), "Motor");
        // Neither string has an underscore at index 14: the first has only 13 characters and the
        // second has a digit there, so both must come back unchanged.
        motor.StoreString("DataIdOrderNumberBaseType", "1FW3150-1BC00");
        motor.StoreString("OrdNmb_Basetype", "1FW3281-2HC00-2AA0");

        new MigratorFromVersion2022_11_ToVersion2022_12().DoMigration(graph);

        Assert.Equal("1FW3150-1BC00", motor.RestoreString("DataIdOrderNumberBaseType"));
        Assert.Equal("1FW3281-2HC00-2AA0", motor.RestoreString("OrdNmb_Basetype"));
    }

    [Fact]
    public void APowerConnectorInTheMotorModule_IsKeptWhenThePowerConnectionAlreadyHasASegmentation()
    {
        // Motor module container with one connector article; Remove deletes from this list
        // whatever the step passes, so the list's count shows whether the connector was removed.
        var connectors = new List<IArticle> { Fake<IArticle>.Of((name, _) => name == "get_Mlfb" ? "6SL3162-2MB00-0AC0" : null) };
        var momoContainer = Fake<IArticleContainer>.Of((name, args) => name switch
        {
            "get_ContainerType" => "MotorModule",
            "GetArticles" => connectors.ToArray(),
            "Remove" => connectors.RemoveAll(((IEnumerable<object>)args[0]).Contains),
            _ => null,
        });
        var motorModule = Fake<IDevice>.Of((name, _) => name switch
        {
            "get_DeviceType" => MotorModuleDeviceType.GetInstance(),
            "GetContainers" => new[] { momoContainer },
            _ => null,
        });
        var powerConnection = Fake<IArticleContainer>.Of((name, args) => name switch
        {
            "get_ContainerType" => "PowerConnection",
            "GetArticles" => Array.Empty<IArticle>(),
            "GetProperty" when (string)args[0] == "CableSegmentationType" => ((int)Shared.Cable.DomainModel.CableSegmentationType.Basic).ToString(),
            _ => null,
        });
        var axis = Fake<IExtensibleGroup>.Of((name, _) => name switch
        {
            "GetContainers" => new[] { powerConnection },
            "GetDevices" => new[] { motorModule },
            _ => null,
        });
        // The graph has no top-level devices and one group holding both the power connection and
        // the motor module.
        var graph = Fake<IGraph>.Of((name, _) => name switch
        {
            "GetDevices" => Array.Empty<IDevice>(),
            "GetExtensibleGroups" => new[] { axis },
            _ => null,
        });

        new MigratorFromVersion2023_10_ToVersion2023_11().DoMigration(graph);

        // The connector is kept because the power connection already has a segmentation.
        Assert.Single(connectors);
    }

    [Fact]
    public void AProjectOf2024_03_WithShortMotorBaseTypes_IsMigratedTo2024_06_DcLinksGetTheMeanBrakingPowerLimitSwitchedOff()
    {
        var (graph, store) = InMemoryGraph.Create();
        // Short base types; the whole range of steps must still run through them for the DC-link
        // check below.
        store.Project.CreateDevice(RotaryMotorDeviceType.GetInstance(), "Motor 1").StoreString("OrdNmb_Basetype", "1MB1");
        store.Project.CreateDevice(RotaryMotorDeviceType.GetInstance(), "Motor 2").StoreString("OrdNmb_Basetype", "1FK");
        var dcLink = store.Project.CreateGroup("DC link", DcLinkGroupType.GetInstance());

        var manager = new MigrationManager(Fake<IBackendServiceContainer>.Of());
        var steps = manager.GetNeededMigrationSteps(PublishedSizerVersions.GetList(), PublishedSizerVersions.VersionTag4Version2024_03, PublishedSizerVersions.VersionTag4Version2024_06)
            .Select(manager.GetMigratorForVersion)
            .ToList();
        steps.ForEach(step => step.DoMigration(graph));
        steps.ForEach(step => step.DoFinalizeMigration(graph));

        // After all steps, the DC link reads MeanBrakingPowerEnabled as false.
        Assert.False(dcLink.RestoreBool("MeanBrakingPowerEnabled"));
    }

    [Fact]
    public void AnArticleWithExtensionTexts_IsNotMergedIntoAPlainOneOfTheSameOrderNumber_IdenticalOnesAre()
    {
        // Every fake article has the same order number and type, and only its extension texts
        // differ.
        IReadOnlyArticle Article(Dictionary<string, string> extensionTexts) => Fake<IReadOnlyArticle>.Of((name, args) => name switch
        {
            "get_Mlfb" => "6SL3210-1PE21-8UL0",
            "get_ExtensionTexts" => extensionTexts,
            "GetProperty" when (string)args[0] == "Type" => "Article",
            _ => null,
        });
        // Both optioned articles get this same dictionary, so their extension texts are identical.
        var optioned = new Dictionary<string, string> { ["Y01"] = "Text" };
        var container = Fake<IReadOnlyArticleContainer>.Of((name, _) => name == "GetArticles"
            ? new[] { Article(null), Article(optioned), Article(optioned) }
            : null);

        // Articles with the same order number and the same extension texts are merged into one
        // entry whose quantity counts them.
        var articles = ArticleSerializationHelperLegacy.RestoreArticlesInArticleContainer(container).ToList();

        Assert.Equal(2, articles.Count);
        // The plain article stays alone with quantity 1, and its order number has no Y01.
        Assert.Equal(1, articles.Single(a => !a.OrderNumber.Contains("Y01")).Quantity);
        // The two optioned articles merge into quantity 2, and the extension key Y01 appears in
        // the order number.
        Assert.Equal(2, articles.Single(a => a.OrderNumber.Contains("Y01")).Quantity);
    }

    [Theory]
    [InlineData(typeof(Desktop.Common.Infrastructure.ProjectMigration.V2021_11VersionObjects.MotionProfileTableUnits))]
    [InlineData(typeof(Desktop.Common.Infrastructure.ProjectMigration.V2022_06VersionObjects.MotionProfileTableUnits))]
    [InlineData(typeof(Desktop.Common.Infrastructure.ProjectMigration.V2022_07VersionObjects.MotionProfileTableUnits))]
    [InlineData(typeof(Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects.MotionProfileTableUnits))]
    public void TableUnits_ReadBackTheirStoredDecelerationUnit(Type type)
    {
        // GetUninitializedObject skips every constructor, so only the two properties set below
        // have values.
        var units = RuntimeHelpers.GetUninitializedObject(type);
        // Distinct drops enum members that share a value, so indexes 1 and 2 are two different
        // units and the two properties can be told apart.
        var unitIds = Enum.GetValues(type.GetProperty("DecelerationUnit")!.PropertyType).Cast<object>().Distinct().ToArray();
        type.GetProperty("AccelerationUnit")!.SetValue(units, unitIds[1]);
        type.GetProperty("DecelerationUnit")!.SetValue(units, unitIds[2]);
        // The object writes itself through ISerializable, and the serialization constructor then
        // rebuilds it from the same SerializationInfo.
        var info = new SerializationInfo(type, new FormatterConverter());
        ((ISerializable)units).GetObjectData(info, default);

        var restored = Activator.CreateInstance(type, info, default(StreamingContext));

        Assert.Equal(unitIds[2], type.GetProperty("DecelerationUnit")!.GetValue(restored));
    }

    [Fact]
    public void AxisPropertyContainers_KeepTheAxisTypeInACopy_AndCompareIt()
    {
        // The newer container adds a control method and a performance level, but the test only
        // looks at AxisType.
        var v2023_07 = new Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects.AxisPropertyContainer { ItemId = "Axis", AxisType = AxisType.NcInterpolationAxis };
        var v2023_08 = new Desktop.Common.Infrastructure.ProjectMigration.V2023_08VersionObjects.AxisPropertyContainer
        {
            ItemId = "Axis", AxisType = AxisType.NcInterpolationAxis, ControlMethod = Desktop.Common.Infrastructure.ProjectMigration.CTVersionObjects.ControlMethod.SC, Performance = PerformanceLevel.High,
        };

        // Clone keeps AxisType in both versions.
        Assert.Equal(AxisType.NcInterpolationAxis, v2023_07.Clone().AxisType);
        Assert.Equal(AxisType.NcInterpolationAxis, v2023_08.Clone().AxisType);
        var other07 = v2023_07.Clone();
        other07.AxisType = AxisType.PlcS71500SpeedAxis;
        var other08 = v2023_08.Clone();
        other08.AxisType = AxisType.PlcS71500SpeedAxis;
        // Changing only AxisType on a clone makes it unequal to the original, so equality compares
        // AxisType.
        Assert.NotEqual(v2023_07, other07);
        Assert.NotEqual(v2023_08, other08);
    }
}
