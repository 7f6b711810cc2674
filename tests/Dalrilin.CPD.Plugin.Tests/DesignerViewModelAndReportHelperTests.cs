/*
 * Exercises several designer view models and one report helper. It checks the sizes offered by the
 * fuse size filter, how ticks pass between hybrid starter options and their load-group header in
 * the add-feeder dialog, and the placeholder a UL feeder settings report shows when no control
 * supply voltage is set. Moq mocks stand in for holders, devices and articles, and only the
 * identity of each mock object matters.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Moq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// Part 089: the designer's view models and report helpers.
/// </summary>
public class DesignerViewModelAndReportHelperTests
{
    [Fact]
    public void The_fuse_size_filter_lists_the_sizes_of_the_other_holders_when_one_holder_has_no_size_list()
    {
        var withSizes = new Mock<IFuseHolder>().Object;
        var withoutSizes = new Mock<IFuseHolder>().Object;
        var filters = new HashSet<IFilter<IFuseHolder>>();
        // The size lookup returns two sizes for one holder and null for the other. The filter has
        // to pass over the null list, so NH00 and NH1 remain. The shared filter set and the empty
        // callback are only the wiring the constructor takes.
        var filter = new FuseSizeFilterViewModel(
            holder => holder == withSizes ? new[] { "NH00", "NH1" } : null,
            new[] { withSizes, withoutSizes }, filters, () => { });
        filters.Add(filter);

        // The values are sorted before comparing, so the order of AvailableValues does not matter.
        Assert.Equal(new[] { "NH00", "NH1" }, filter.AvailableValues.OrderBy(s => s));
    }

    [Fact]
    public void Ticking_one_starter_of_a_load_group_leaves_its_siblings_alone()
    {
        // Both options share one load group and one station header. The group counts as ticked
        // only while every one of its options is ticked.
        var station = new AddFeederDialogViewModel.StationHeader(new Mock<IReadOnlyDevice>().Object);
        var loadGroup = new AddFeederDialogViewModel.LoadGroupHeader(null, null);
        var first = Option(loadGroup, station);
        var second = Option(loadGroup, station);

        first.IsSelected = true;

        Assert.False(second.IsSelected);
        Assert.False(loadGroup.IsSelected);

        second.IsSelected = true;
        Assert.True(loadGroup.IsSelected);

        // Unticking one starter unticks the group, the other one stays picked.
        first.IsSelected = false;
        Assert.True(second.IsSelected);
        Assert.False(loadGroup.IsSelected);
    }

    /// <summary>
    /// Creates an option and adds it to the Options list of both headers, which is how each header
    /// knows its children.
    /// </summary>
    private static AddFeederDialogViewModel.HybridStarterOption Option(AddFeederDialogViewModel.LoadGroupHeader loadGroup,
        AddFeederDialogViewModel.StationHeader station)
    {
        var option = new AddFeederDialogViewModel.HybridStarterOption(null, new Mock<IReadOnlyArticle>().Object, null, loadGroup, station);
        loadGroup.Options.Add(option);
        station.Options.Add(option);
        return option;
    }

    [Fact]
    public void The_ul_feeder_report_shows_a_placeholder_for_a_missing_control_supply_voltage()
    {
        var host = new DesignerHost();
        var feeder = new Mock<IFeederUl>();
        // SetupProperty makes ControlSupplyVoltage a tracked property whose starting value is
        // null.
        feeder.SetupProperty(f => f.ControlSupplyVoltage, null);

        var resources = new FeederSettingsUlResources(host.Plugin.Services, feeder.Object);

        // A null voltage is rendered as a single dash.
        Assert.Equal("-", resources.Value_ControlSupplyVoltage);
    }
}
