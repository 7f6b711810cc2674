/*
 * Holds the allowed input ranges for periodic motor operation, plus two static validators of the
 * (value, ValidationContext) form. Those validators check values that a
 * PeriodicOperationConfigureViewModel passes in against limits computed by its electrical load.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;

public class PeriodicConfigurationRanges
{
    /// <summary>
    /// Starting current factor range: 5 to 15.
    /// </summary>
    public double MinStartingCurrentFactor { get; } = 5d;
    public double MaxStartingCurrentFactor { get; } = 15d;
    /// <summary>
    /// Switching cycles per hour range: 1 to 10000. Startup time range: 0.1 to 10. On-time
    /// percentage range: 1 to 99.
    /// </summary>
    public int MinSwitchCyclesPerHour { get; } = 1;
    public int MaxSwitchCyclesPerHour { get; } = 10000;
    public double MinStartupTime { get; } = 0.1;
    public int MaxStartupTime { get; } = 10;
    public int MinOnTimePercentage { get; } = 1;
    public int MaxOnTimePercentage { get; } = 99;

    public static ValidationResult ValidateApplicationMotorCurrent(object obj, ValidationContext context)
    {
        ArgumentValidator.AssertNotNull(() => context);
        // The validated object must be a PeriodicOperationConfigureViewModel, and the entered
        // value must be a boxed double for the cast below.
        var viewModel = context.ObjectInstance as PeriodicOperationConfigureViewModel;
        var culture = viewModel.CurrentCulture;
        var electricalLoad = viewModel.ElectricalLoad;
        var enteredValue = (double) obj;

        // The load computes the allowed minimum and maximum itself. On failure both bounds go into
        // a culture-formatted out-of-range message tied to the validated member.
        if (electricalLoad.IsPeriodicApplicationMotorCurrentValid(enteredValue, out double minAllowedValue, out double maxAllowedValue))
            return ValidationResult.Success;

        return new ValidationResult(LoadHelpers.CreateOutOfRangeErrorMsg(culture, minAllowedValue, maxAllowedValue),
            new List<string>() { context.MemberName });

    }

    public static ValidationResult ValidatePeriodicTimingConditions(object obj, ValidationContext context)
    {
        ArgumentValidator.AssertNotNull(() => context);
        var viewModel = context.ObjectInstance as PeriodicOperationConfigureViewModel;
        var culture = viewModel.CurrentCulture;
        var electricalLoad = viewModel.ElectricalLoad;
        var enteredValue = (double)obj;
        double maximumStartupTime = 0;

        if (electricalLoad.IsPeriodicTimingConditionValid(enteredValue, out maximumStartupTime))
            return ValidationResult.Success;

        // The failure text is a fixed message followed by a pipe and the maximum startup time from
        // the load, formatted with the view model's culture; 2.5 becomes "2,5" under a
        // decimal-comma culture.
        return new ValidationResult("CPD_StartupTimeToHighforEffMotorCurrentHint|" + maximumStartupTime.ToString(culture),
            new List<string>() { context.MemberName });
           
    }

}
