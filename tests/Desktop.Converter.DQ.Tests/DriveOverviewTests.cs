/*
 * Tests for the drive overview. The controller turns the project's axes into an axis list sorted
 * by group, each axis with its converter or motor module and a DC link status. The refresh
 * controller turns object creation and deletion notifications into observer registrations plus one
 * rebuild callback. Axes come from the Axis helper, whose fake answers the members the overview
 * reads.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend;
using Desktop.DriveOverview.UI.Backend;
using Desktop.DriveOverview.UI.Backend.DeviceModels;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NotificationHandling;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Converter.DQ.Tests;

public class DriveOverviewTests
{
    /// <summary>
    /// The path is the group id followed by the name. SingleAxis gets a frequency converter with id
    /// "fc-"+id, MultiAxis gets a motor module with id "mm-"+id, and the other member returns null.
    /// filtered is what GetAxisIsFilteredInOverview returns.
    /// </summary>
    private static IAxis Axis(string id, string name, string groupId, AxisDriveType driveType, bool filtered = false) =>
        Fake<IAxis>.Of((method, _) => method switch
        {
            "get_Id" => id,
            "get_Name" => name,
            "GetAxisIsFilteredInOverview" => filtered,
            "GetFullPathAndParentId" => (new[] { groupId, name }, groupId),
            "GetLoadAdapter" => Fake<ILoadAdapter>.Of(),
            "GetLoadDistributionSettings" => Fake<ILoadDistributionSettings>.Of((m, _) => m == "GetNumberOfMotors" ? 1 : null),
            "GetPortfolioSettings" => Fake<IPortfolioSettings>.Of((m, _) => m switch
            {
                "GetAxisDriveType" => driveType,
                "GetGearBoxForPortfolio" => new GearboxPortfolio(),
                "GetPortfolioSelectionVisited" => true,
                _ => null,
            }),
            "GetFrequencyConverter" => driveType == AxisDriveType.SingleAxis ? Fake<IFrequencyConverter>.Of((m, _) => m == "get_Id" ? "fc-" + id : null) : null,
            "GetMotorModule" => driveType == AxisDriveType.MultiAxis ? Fake<IMotorModule>.Of((m, _) => m == "get_Id" ? "mm-" + id : null) : null,
            _ => null,
        });

    [Fact]
    public void Drive_overview_lists_the_unfiltered_axes_sorted_by_group_with_their_converter_or_motor_module()
    {
        // a4 is filtered out, so three axes are expected. Group g1 holds a1 and a3, and g2 holds
        // a2.
        IAxis[] axes =
        [
            Axis("a1", "Z axis", "g1", AxisDriveType.SingleAxis),
            Axis("a2", "B axis", "g2", AxisDriveType.MultiAxis),
            Axis("a3", "A axis", "g1", AxisDriveType.MultiAxis),
            Axis("a4", "Hidden axis", "g3", AxisDriveType.SingleAxis, filtered: true),
        ];
        // ReadSetting answers ByGroup for every key, which selects sorting by group.
        var settings = Fake<IProjectSettings>.Of((m, _) => m == "ReadSetting" ? DriveOverViewSorting.ByGroup : null);
        var project = Fake<IProject>.Of((m, args) => m switch
        {
            "get_ProjectSettings" => settings,
            "GetAxes" => axes,
            "GetAxis" => axes.FirstOrDefault(a => a.Id == (string)args[0]),
            "GetMotionControllers" => new List<MotionControlInfo>(),
            "GetDCLinksInProject" => new List<Shared.DCLink.Infrastructure.Adapter.Interfaces.IDCLink>(),
            _ => null,
        });
        var changed = new List<string>();
        var controller = new DriveOverviewController(
            Fake<ISizerModuleNameResolver>.Of((m, args) => m + ":" + args[0]),
            Fake<IMechanicalSystemsLoader>.Of(),
            project,
            Fake<IChangeObserver>.Of(),
            null,
            null,
            null, // globalization: its WPF picture members can't load here; only controller tooltips use it
            Fake<ISS_GetImageId>.Of());
        // Records the property names the controller reports, so the test can check that Results is
        // announced.
        controller.ControllerDataChanged += (_, property) => changed.Add(property);

        controller.Initialize();

        List<AxisModel> list = controller.Results.AxisList;
        // By group: g1 comes first with its axes ordered by name (A axis, then Z axis), followed
        // by B axis from g2.
        Assert.Equal(["A axis", "Z axis", "B axis"], list.Select(a => a.Name));
        // ParentId holds the letters A and B in group order, not the group ids g1 and g2.
        Assert.Equal(["A", "A", "B"], list.Select(a => a.ParentId));
        // The tooltip joins the path parts with " > ", so g1 and Z axis become "g1 > Z axis".
        Assert.Equal("g1 > Z axis", list[1].Tooltip);
        // A axis and B axis are multi-axis, so they show HasMoMo. Z axis is single-axis, so it
        // shows HasFreqConv.
        Assert.Equal([FreqConvOrMoMoState.HasMoMo, FreqConvOrMoMoState.HasFreqConv, FreqConvOrMoMoState.HasMoMo], list.Select(a => a.FreqConvOrMoMoStatus));
        Assert.Equal("fc-a1", list[1].FrequencyConverterOrMoMo.DeviceId);
        // The project has no DC links, so no axis can be assigned to one.
        Assert.All(list, a => Assert.Equal(AssignableState.NotAssignable, a.DcLinkStatus));
        Assert.Contains(nameof(IDriveOverviewController.Results), changed);

        // A second build of the same project is no change: the view is not told again.
        changed.Clear();
        // ApplyFilter returns false when the rebuilt list matches the current one, and it raises
        // no change.
        Assert.False(controller.ApplyFilter());
        Assert.Empty(changed);
    }

    [Fact]
    public void Refresh_registers_created_axes_drops_deleted_ones_and_rebuilds_once()
    {
        // Each Register and UnRegister call is recorded with its second argument, the object id.
        var calls = new List<(string Method, string ObjectId)>();
        var observer = Fake<IChangeObserver>.Of((m, args) =>
        {
            if (m is "Register" or "UnRegister")
            {
                calls.Add((m, (string)args[1]));
            }
            return null;
        });
        int refreshes = 0;
        // The refresh callback only counts how often it is called.
        var refresh = new DriveOverviewRefreshController(Fake<IProject>.Of(), observer, () => refreshes++);
        var axesCreatedOrRemoved = new Notification(15011, new ObjectExistenceInfo(
        [
            new ObjectExistenceEntry("new-axis", ObjectChangeType.Created),
            new ObjectExistenceEntry("old-axis", ObjectChangeType.Deleted),
        ]));

        refresh.Notify(new HashSet<OccurredNotifications> { new("project", new HashSet<Notification> { axesCreatedOrRemoved }) });

        // The deleted axis is unregistered before the created one is registered. Both entries
        // together cause exactly one refresh, not one per entry.
        Assert.Equal([("UnRegister", "old-axis"), ("Register", "new-axis")], calls);
        Assert.Equal(1, refreshes);
    }
}
