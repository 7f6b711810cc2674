// 125's migration steps from 2023_06 on, on a project that the test writes into the host's graph (see ProjectMigrationTests).
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Dalrilin.CPD.Designer.Tests;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration;
using Desktop.Motor.PlugIn.Types;
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Motor.DomainModel.Enums;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Migration.Tests;

/// <summary>
/// Runs real migration steps on an in-memory graph: the store writes the starting project, and the
/// graph is handed to every step.
/// </summary>
public class LaterReleaseMigrationTests
{
    [Fact]
    public void AProjectOf2023_06_IsMigratedTo2023_09_MotorsGetAirGapLubricantAndCorrectedOrderNumbers_AxesAControlMode()
    {
        // graph is what the migrators read and write; store is used only to set up the starting
        // project.
        var (graph, store) = InMemoryGraph.Create();
        var linearAxis = store.Project.CreateGroup("Axis 1", AxisGroupType.GetInstance());
        // The axis stores MotorSolution Linear, and after migration its ControlMode is expected to
        // be Servo.
        linearAxis.StoreEnum("MotorSolution", MotorSolution.Linear);
        var linearMotor = linearAxis.CreateDevice(RotaryMotorDeviceType.GetInstance(), "Linear motor");
        linearMotor.StoreEnum("CoolingMethodLinear", CoolingMethodLinearMotor.WaterCooling);
        // The order number ends in 0FA3, and the migration is expected to store it ending in 0FA0.
        linearMotor.StoreString("OrdNmb_Basetype", "1FN3050-2WC00-0FA3");

        var gearedAxis = store.Project.CreateGroup("Axis 2", AxisGroupType.GetInstance());
        gearedAxis.StoreEnum("MotorSolution", MotorSolution.Servo);
        gearedAxis.StoreEnum("GearboxCategory", GearboxCategory.Planetary);
        var gearedMotor = gearedAxis.CreateDevice(RotaryMotorDeviceType.GetInstance(), "Geared motor");
        // This geared motor under a planetary gearbox is the one expected to get a GearLubricant;
        // the linear motor must get none.
        gearedMotor.StoreBool("IsGeared", true);
        gearedMotor.StoreString("OrdNmb_Basetype", "1FK2104-4AF10-1MA0-Z M10");

        var manager = new MigrationManager(Fake<IBackendServiceContainer>.Of());
        // GetNeededMigrationSteps picks the steps between the start and target tags from the
        // published version list, and each one is turned into its migrator.
        var steps = manager.GetNeededMigrationSteps(PublishedSizerVersions.GetList(), PublishedSizerVersions.VersionTag4Version2023_06, PublishedSizerVersions.VersionTag4Version2023_09)
            .Select(manager.GetMigratorForVersion)
            .ToList();
        // Makes sure the chosen range really includes the intermediate step whose effects are
        // checked below.
        Assert.Contains(steps, step => step is MigratorFromVersion2023_07_ToVersion2023_08);
        // Every step migrates before any step finalizes, so the finalize phase sees the fully
        // migrated graph.
        steps.ForEach(step => step.DoMigration(graph));
        steps.ForEach(step => step.DoFinalizeMigration(graph));

        // The first Value unwraps the nullable result and the second reads the stored number.
        Assert.Equal(0.0009, linearMotor.RestoreSZDouble("AirGap")!.Value.Value);
        Assert.Equal("1FN3050-2WC00-0FA0", linearMotor.RestoreString("OrdNmb_Basetype"));
        Assert.Equal(GearLubricant.FoodQuality, gearedMotor.RestoreEnum<GearLubricant>("GearLubricant"));
        Assert.Null(linearMotor.RestoreEnum<GearLubricant>("GearLubricant"));
        Assert.Equal((int)ControlMode.Servo, linearAxis.RestoreInt("ControlMode"));
    }

    [Fact]
    public void SurplusSignalCableArticles_AnSmeConnectionKeepsOneExtensionAtMost_OthersLoseTheirLastOne()
    {
        // From a connection type and a segmentation, this returns the extension articles to remove
        // and the segmentation that is left.
        var (smeSurplus, smeSegmentation) = MigratorFromVersion2023_06_ToVersion2023_07.GetSurplusSignalCableArticleTypes(
            SignalConnectionType.SIG_SME20, CableSegmentationType.BasicWithThreeExtensions);
        // An SME connection with three extensions keeps only the first, so the second and third
        // are surplus.
        Assert.Equal(new[] { ArticleAtConnectionType.SecondExtensionCable, ArticleAtConnectionType.ThirdExtensionCable }, smeSurplus);
        Assert.Equal(CableSegmentationType.BasicWithOneExtension, smeSegmentation);

        var (adapterSurplus, adapterSegmentation) = MigratorFromVersion2023_06_ToVersion2023_07.GetSurplusSignalCableArticleTypes(
            SignalConnectionType.SIG_SME20, CableSegmentationType.AdapterWithBasicOneExtension);
        // With an adapter and one extension, that extension is surplus and Basic segmentation is
        // left.
        Assert.Equal(new[] { ArticleAtConnectionType.FirstExtensionCable }, adapterSurplus);
        Assert.Equal(CableSegmentationType.Basic, adapterSegmentation);

        var (surplus, segmentation) = MigratorFromVersion2023_06_ToVersion2023_07.GetSurplusSignalCableArticleTypes(
            SignalConnectionType.UNKNOWN, CableSegmentationType.BasicWithFourExtensions_deprecated);
        // On another connection only the last extension goes, so four extensions become three.
        Assert.Equal(new[] { ArticleAtConnectionType.FourthExtensionCable_deprecated }, surplus);
        Assert.Equal(CableSegmentationType.BasicWithThreeExtensions, segmentation);

        var (kept, keptSegmentation) = MigratorFromVersion2023_06_ToVersion2023_07.GetSurplusSignalCableArticleTypes(
            SignalConnectionType.UNKNOWN, CableSegmentationType.BasicWithTwoExtensions);
        // Two extensions on a connection that is not SME give no surplus and keep their
        // segmentation.
        Assert.Empty(kept);
        Assert.Equal(CableSegmentationType.BasicWithTwoExtensions, keptSegmentation);
    }
}
