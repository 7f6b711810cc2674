/*
 * Writes a project of the 2023_02 shape into an in-memory graph, runs the migration between two
 * published versions and checks where the values end up. The second test exercises only the step
 * selection. GetNeededMigrationSteps picks the versions to pass through, and GetMigratorForVersion
 * maps each version to the step that produces it. Migrate resolves all the steps first, then runs
 * two passes over the same list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Dalrilin.CPD.Designer.Tests;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration;
using Desktop.DCLink.PlugIn.Types;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.DCLink.DomainModel;
using Shared.Services.Tests;
using Siemens.Sizer.Significance;
using Xunit;

namespace Desktop.Migration.Tests;

/// <summary>
/// 125's MigrationManager on a project that the test writes in the 2023_02 format into the host's graph (the host
/// program, 016, holds and persists the real one): the manager lists the releases after the project's own, gives the
/// step that produces each, and the caller runs every DoMigration before every DoFinalizeMigration.
/// </summary>
public class ProjectMigrationTests
{
    /// <summary>
    /// The steps are resolved once into a list, so both passes use the same migrator instances.
    /// Every DoMigration has finished on the graph before the first DoFinalizeMigration runs.
    /// </summary>
    private static void Migrate(IGraph graph, Version projectVersion, Version targetVersion)
    {
        var manager = new MigrationManager(Fake<IBackendServiceContainer>.Of());
        var steps = manager.GetNeededMigrationSteps(PublishedSizerVersions.GetList(), projectVersion, targetVersion)
            .Select(manager.GetMigratorForVersion)
            .ToList();
        steps.ForEach(step => step.DoMigration(graph));
        steps.ForEach(step => step.DoFinalizeMigration(graph));
    }

    [Fact]
    public void AProjectOf2023_02_IsMigratedTo2023_05_PowerFactorsMoveIntoAPowerGroupAndAxesGetTheirLoadDistribution()
    {
        // The graph goes to the migration, while the store is used to create the groups and read
        // them back.
        var (graph, store) = InMemoryGraph.Create();
        var singleMotorAxis = store.Project.CreateGroup("Axis 1", AxisGroupType.GetInstance());
        // Only this axis gets group-drive values (selection on, 3 motors), and the first axis
        // stores none. The test can then check the defaults the migration writes next to values it
        // must keep.
        var groupDriveAxis = store.Project.CreateGroup("Axis 2", AxisGroupType.GetInstance());
        groupDriveAxis.StoreBool("GroupDriveSelection", true);
        groupDriveAxis.StoreSZDouble("NumberOfMotors", new SZDouble(3));
        var dcLink = store.Project.CreateGroup("DC link", DcLinkGroupType.GetInstance());
        dcLink.StoreSZDouble("DCLinkPowerContinuousPowerFactor", new SZDouble(0.8));
        dcLink.StoreSZDouble("DCLinkPowerMaxPowerFactor", new SZDouble(0.9));
        // The calculation method is stored as its int value, as the old format holds it.
        dcLink.StoreInt("DCLinkPowerCalculationValue", (int)PowerCalculationMethod.ParaxialRating);

        Migrate(graph, PublishedSizerVersions.VersionTag4Version2023_02, PublishedSizerVersions.VersionTag4Version2023_05);

        // Assert.Single requires exactly one power group, id 0, to be built from the three
        // separate values stored above.
        var powerGroup = Assert.Single(dcLink.RestoreListJson<PowerGroupInfoStorage>("DcLinkPowerGroups"));
        Assert.Equal(0, powerGroup.GroupId);
        Assert.Equal(0.8, powerGroup.PowerFactors.ContinuousPowerFactor.Value);
        Assert.Equal(0.9, powerGroup.PowerFactors.MaxPowerFactor.Value);
        Assert.Equal(PowerCalculationMethod.ParaxialRating, powerGroup.CalculationMethod);
        // The old keys must be gone after finalizing, not just copied.
        Assert.Null(dcLink.RestoreSZDouble("DCLinkPowerContinuousPowerFactor"));
        Assert.Null(dcLink.RestoreInt("DCLinkPowerCalculationValue"));

        // An axis that stored no group-drive values ends up unselected, with 1 motor and a max
        // load distribution of 100. The group-drive axis keeps its 3 motors.
        Assert.False(singleMotorAxis.RestoreBool("GroupDriveSelection"));
        Assert.Equal(1, singleMotorAxis.RestoreInt("NumberOfMotors"));
        Assert.Equal(100.0, singleMotorAxis.RestoreSZDouble("MaxLoadDistribution")!.Value.Value);
        Assert.Equal(3, groupDriveAxis.RestoreInt("NumberOfMotors"));
    }

    [Fact]
    public void TheStepsRunFromTheReleaseAfterTheProjectsOwn_ANewerTargetIsAppended_WithoutAReleaseListNothingRuns()
    {
        var manager = new MigrationManager(Fake<IBackendServiceContainer>.Of());
        var list = PublishedSizerVersions.GetList();

        // Project 2023_03 with target 2023_05 gives [2023_04, 2023_05]. The project's own release
        // is excluded and the target is included.
        Assert.Equal(new[] { PublishedSizerVersions.VersionTag4Version2023_04, PublishedSizerVersions.VersionTag4Version2023_05 },
            manager.GetNeededMigrationSteps(list, PublishedSizerVersions.VersionTag4Version2023_03, PublishedSizerVersions.VersionTag4Version2023_05));
        // The step that produces 2023_04 is the one from 2023_03.
        Assert.IsType<MigratorFromVersion2023_03_ToVersion2023_04>(manager.GetMigratorForVersion(PublishedSizerVersions.VersionTag4Version2023_04));

        var unpublished = new Version(9999, 1);
        // From the second-last published release to the unpublished 9999.1, the unpublished target
        // is still the last step.
        Assert.Equal(unpublished, manager.GetNeededMigrationSteps(list, list[^2], unpublished).Last());
        // ToList forces the sequence, so the exception is also caught when it is raised lazily
        // during enumeration rather than by the call itself.
        Assert.Throws<InvalidOperationException>(() => manager.GetNeededMigrationSteps(new List<Version>(), list[0], list[^1]).ToList());
    }
}
