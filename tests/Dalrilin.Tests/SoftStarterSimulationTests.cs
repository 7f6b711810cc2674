/*
 * Drives the soft starter simulation through its cpd interface. A container built for English and
 * SI units hands out the interface bound to a notification sink. Setting the supply, motor and
 * load inputs makes the interface recompute the motor current, the starting current limit and the
 * list of fitting soft starters. The tests read these values back right after each assignment.
 */
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Sts.Engine;
using Xunit;

namespace Dalrilin.Tests;

public class SoftStarterSimulationTests
{
    /// <summary>
    /// Records every notification sent to the sink, so a test can tell messages kept on an element
    /// from messages sent here.
    /// </summary>
    private sealed class Notifications : INotificationControl
    {
        public List<NotificationValue> Received { get; } = new();

        public void CreateNotification(NotificationValue value) => Received.Add(value);
    }

    [Fact]
    public void Motor_input_runs_a_simulation_and_lists_fitting_soft_starters()
    {
        var container = new StsAppContainer("en", "SI");
        var cpd = container.GetCpdInterface(new Notifications(), null);

        cpd.EnvironmentAndSupplySimulation.Voltage.Value = "400";
        cpd.MotorSimulation.RatedPower.Value = 55;
        cpd.LoadSimulation.RelStartingCurrentLimit.Value = "3.5";

        // Derived from the inputs above. The starting current limit checked below is 3.5 times
        // this value: a current of 110 would give 385, compared to one decimal place.
        var motorCurrent = cpd.MotorSimulation.ActualRatedCurrent.Value;
        var starters = cpd.SoftStarterSelection.SoftStarters.Collection.ToList();

        Assert.InRange(motorCurrent, 100, 130);
        Assert.NotEmpty(starters);
        Assert.All(starters, s => Assert.True(s.RatedCurrent.Value >= motorCurrent && s.ThermalLoadPercentage.Value <= 100));
        Assert.Equal(3.5 * motorCurrent, cpd.ApplicationParametersSimulation.AbsoluteStartingCurrentLimit.Value, 1);
        // The final article number follows the first starter in the list.
        Assert.Equal(starters.First().ArticleNumber.Value, cpd.SoftStarterSelection.FinalArticleNumber.Value);
    }

    [Fact]
    public void Out_of_range_input_is_reported_to_the_bound_element()
    {
        var container = new StsAppContainer("en", "SI");
        var notifications = new Notifications();
        var cpd = container.GetCpdInterface(notifications, null);

        // The test expects this negative power to be rejected. Afterwards the element holds 11 and
        // carries the message key itself, and nothing reaches the sink.
        cpd.MotorSimulation.RatedPower.Value = -5;

        Assert.Equal(11, cpd.MotorSimulation.RatedPower.Value);
        Assert.Equal("Error_ValueOutOfRangeWithUnits", cpd.MotorSimulation.RatedPower.NotificationMessage);
        Assert.Empty(notifications.Received);
    }
}
