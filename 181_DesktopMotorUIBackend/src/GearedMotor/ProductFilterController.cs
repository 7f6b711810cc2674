// The product filter of a geared motor's base-type list; missing from the first commit, written from its caller (183's geared ProductFilterViewModel) on the motor filter controller.
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Filter;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.ApplicationServices.SS_GetGearboxSeriesFilter;
using Shared.Motor.ApplicationServices.SS_GetProductSeriesFilter;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Backend.GearedMotor;

/// <summary>
/// The motor filters plus those of the gearbox: its series (from the gearbox series filter service), size, transmission
/// ratio, rated output torque and the desired motor speed. The inertia ratio filter is the motor's one.
/// </summary>
public class ProductFilterController : Desktop.Motor.UI.Backend.ProductFilterController
{
    private readonly IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> _gearboxSeriesFilterService;

    public ProductFilterController(IAxis axis, IChangeObserver changeObserver,
        IServiceBase<GetProductSeriesFilterInput, GetProductSeriesFilterResult> seriesFilterService,
        IServiceBase<GetGearboxSeriesFilterInput, GetGearboxSeriesFilterResult> gearboxSeriesFilterService)
        : base(axis, changeObserver, seriesFilterService)
    {
        _gearboxSeriesFilterService = gearboxSeriesFilterService;
        GearboxSeriesFilter = new FilterEnumSelect(FilterCriteria.FilterID_GearboxSeries, []);
        GearboxSizeFilter = new FilterRange(FilterCriteria.FilterID_GearboxSize, UnitGroupId.NotRelevant);
        GearboxTransmissionRatioFilter = new FilterRange(FilterCriteria.FilterID_GearboxTransmissionRatio, UnitGroupId.Ratio);
        RatedOutputTorqueFilter = new FilterRange(FilterCriteria.FilterID_RatedOutputTorque, UnitGroupId.Torque);
        MotorDesiredSpeedFilter = new FilterRange(FilterCriteria.FilterID_MotorDesiredSpeed, UnitGroupId.RotationalSpeed);
    }

    public FilterEnumSelect GearboxSeriesFilter { get; set; }

    public FilterRange GearboxSizeFilter { get; set; }

    public FilterRange GearboxTransmissionRatioFilter { get; set; }

    public FilterRange RatedOutputTorqueFilter { get; set; }

    public FilterRange MotorDesiredSpeedFilter { get; set; }

    /// <summary>The inertia ratio of the geared motor: the same filter (ID_InertiaRatio) as the motor's.</summary>
    public FilterRange GearboxInertiaRatioFilter
    {
        get => MotorInertiaRatioFilter;
        set => MotorInertiaRatioFilter = value;
    }

    protected override IEnumerable<FilterEnumSelect> SelectFilters => [.. base.SelectFilters, GearboxSeriesFilter];

    protected override IEnumerable<FilterRange> RangeFilters =>
        [.. base.RangeFilters, GearboxSizeFilter, GearboxTransmissionRatioFilter, RatedOutputTorqueFilter, MotorDesiredSpeedFilter];

    /// <summary>Rebuilds the gearbox series entries from the gearbox series filter service, for the gearbox series picked in the axis portfolio.</summary>
    protected override void UpdateSeriesFilters()
    {
        base.UpdateSeriesFilters();
        IReadOnlyList<int> gearboxSeriesInPortfolio = Axis.GetPortfolioSettings().GetSelectedGearboxSeriesFromPortfolioSelection();
        GetGearboxSeriesFilterResult result = _gearboxSeriesFilterService.RequestSync(new GetGearboxSeriesFilterInput(gearboxSeriesInPortfolio));
        var entries = new List<FilterEntry>();
        foreach (Tuple<string, bool> series in result?.SeriesIds4Motor ?? [])
        {
            entries.Add(new FilterEntry(series.Item1, series.Item2));
        }

        GearboxSeriesFilter = new FilterEnumSelect(FilterCriteria.FilterID_GearboxSeries, entries);
    }
}
