/*
 * Checks that refreshing the converter list from the motor list ticks only the converters that the
 * combination table pairs with a ticked motor.
 */
using System.Linq;
using Desktop.Axis.UI.Backend.PortfolioControllers.ListUpdater;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Xunit;

namespace Desktop.UI.Backend.Tests;

/// <summary>
/// The axis UI backend (101).
/// </summary>
public class UpdateFrequencyConvertersBasedOnMotorListTests
{
    /// <summary>
    /// Builds an option in which only the name and the tick state vary, and every other argument is
    /// fixed.
    /// </summary>
    private static PossibleOption Option(string name, bool isChecked) => new(name, [], null, null, null, null, isChecked, 0, true, null);

    [Fact]
    public void BulkResetOfTheMotors_TicksOnlyTheConvertersTheTableAllows()
    {
        var motors = new[] { Option("M1", true), Option("M2", false) };
        var converters = new[] { Option("F1", false), Option("F2", false) };
        // M1 is ticked and pairs with F1, while the unticked M2 pairs with F2, so F1 must be the
        // only converter left ticked.
        var combinations = new[] { new MotorFreqConvSeriesCombination("M1", 1, "F1", 1), new MotorFreqConvSeriesCombination("M2", 2, "F2", 2) };

        new UpdateFrequencyConvertersBasedOnMotorList(motors, converters, combinations).UpdateList(null);

        Assert.Equal(new[] { "F1" }, converters.Where(c => c.IsChecked).Select(c => c.Name));
    }
}
