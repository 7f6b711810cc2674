/*
 * Checks that an empty update of the chart limit helper drops the limits of an earlier series
 * rather than keeping them.
 */
using System.Linq;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Helpers;
using Xunit;

namespace Shared.Infrastructure.Tests;

public class ChartSeriesMinMaxHelperTests
{
    [Fact]
    public void Recomputing_the_limits_after_all_series_were_removed_gives_an_x_range_of_0_to_0_and_no_y_axes()
    {
        var helper = new ChartSeriesMinMaxHelper();
        helper.UpdateAxisLimits(new[] { new SeriesMinMaxPoints { XMin = -40, XMax = 200, YMin = 1, YMax = 2, AxisId = "Y0" } });

        // The empty update must clear both the -40 to 200 x range and the Y0 entry set just before
        // it.
        helper.UpdateAxisLimits(Enumerable.Empty<SeriesMinMaxPoints>());

        Assert.Equal(0, helper.XMin);
        Assert.Equal(0, helper.XMax);
        Assert.Empty(helper.YAxisLimits);
    }
}
