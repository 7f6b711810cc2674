// 125's 2021.12 and 2022.02 migration steps on motion profiles and axis portfolios that the test writes into the host's graph.
using Dalrilin.CPD.Designer.Tests;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Xunit;
using OldMotionProfile = Desktop.Common.Infrastructure.ProjectMigration.V2021_11VersionObjects.MotionProfile;
using OldMotionProfileTableUnits = Desktop.Common.Infrastructure.ProjectMigration.V2021_11VersionObjects.MotionProfileTableUnits;
using OldPortfolioFcMounting = Desktop.Common.Infrastructure.ProjectMigration.V2021_12VersionObjects.PortfolioFcMounting;

namespace Desktop.Migration.Tests;

/// <summary>
/// Each test builds a fresh in-memory graph, stores properties in their pre-migration form, runs
/// exactly one migrator step on the graph and reads the same properties back.
/// </summary>
public class MotionProfileAndMountingMigrationTests
{
    [Fact]
    public void A_motion_profile_whose_stored_units_read_as_null_is_migrated_and_its_units_are_kept()
    {
        // The migrator receives the graph, while the test writes through the store into that
        // graph's project, so the devices created here are the ones the step visits.
        var (graph, store) = InMemoryGraph.Create();
        var profile = store.Project.CreateDevice(MotionProfileDeviceType.GetInstance(), "Profile");
        profile.SetProperty("MotionProfile", SerializationHelperCommons.SerializeData(new OldMotionProfile()));
        // Serializing null gives the stored text for an absent units object; the exact text is
        // kept so the migrated value can be compared with it.
        var nullUnits = SerializationHelperCommons.SerializeData<OldMotionProfileTableUnits>(null);
        profile.SetProperty("MotionProfileUnits", nullUnits);

        new MigratorFromVersion2021_11_ToVersion2021_12().DoMigration(graph);

        // The units property must come out unchanged, while the motion profile property is
        // rewritten into a form whose text contains RotaryModel.
        Assert.Equal(nullUnits, profile.GetProperty("MotionProfileUnits"));
        Assert.Contains("RotaryModel", profile.GetProperty("MotionProfile"));
    }

    /// <summary>
    /// Each row pairs the inverter mounting stored on the axis's motor with the portfolio mounting
    /// the axis must end up with.
    /// </summary>
    [Theory]
    [InlineData(InverterMounting.WallMounted, PortfolioFcMounting.WallMountedSystem)]
    [InlineData(InverterMounting.MotorMounted, PortfolioFcMounting.MotorMountedSystem)]
    public void An_axis_for_motor_or_wall_mounting_gets_the_portfolio_mounting_of_its_motors_inverter(InverterMounting inverterMounting, PortfolioFcMounting expected)
    {
        var (graph, store) = InMemoryGraph.Create();
        var axis = store.Project.CreateGroup("Axis 1", AxisGroupType.GetInstance());
        // The combined value is stored through the older enum type; the step resolves it from the
        // motor device in the same group.
        axis.StoreEnum("FcMounting", OldPortfolioFcMounting.MotorOrWallMounted);
        axis.CreateDevice(RotaryMotorDeviceType.GetInstance(), "Motor").StoreEnum("InverterMounting", inverterMounting);

        new MigratorFromVersion2021_12_ToVersion2022_02().DoMigration(graph);

        Assert.Equal(expected, axis.RestoreEnum<PortfolioFcMounting>("FcMounting"));
    }
}
