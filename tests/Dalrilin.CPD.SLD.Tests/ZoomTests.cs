using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Xunit;

namespace Dalrilin.CPD.SLD.Tests;

/// <summary>
/// The zoom of the main circuit and infeed circuit views (CircuitViewModel creates it and stores each value it reports).
/// </summary>
public class ZoomTests
{
    [Fact]
    public void Zoom_steps_by_a_tenth_stops_at_its_limits_and_reports_each_value_to_its_circuit()
    {
        var reported = new List<double>();
        var zoom = new ZoomViewModel(800) { UpdateZoomValue = reported.Add };
        zoom.Value = 1.0; // the circuit restores its saved zoom

        while (zoom.IncreaseCommand.CanExecute(null))
        {
            zoom.IncreaseCommand.Execute(null);
        }

        // Ten steps of 0.1 land on 2 exactly (each value is rounded), and no step goes past the maximum.
        Assert.Equal(2.0, zoom.Value);
        Assert.False(zoom.IncreaseCommand.CanExecute(null));

        zoom.Value = 0.2;
        zoom.DecreaseCommand.Execute(null);
        Assert.Equal(0.1, zoom.Value);
        Assert.False(zoom.DecreaseCommand.CanExecute(null));

        Assert.Equal(zoom.Value, reported[^1]);
        Assert.Contains(1.5, reported);
    }
}
