/*
 * Checks the output frequency limit for a single axis under different control modes. Validate
 * builds one axis A1 with medium performance, a motor whose maximum output frequency is the given
 * value, and no pulse frequency. It then runs the validation job and returns the only axis result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.CE.DomainModel.Performances;
using Shared.CE.DomainServices;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Logging.Interfaces;
using Xunit;

namespace Shared.Services.Tests;

public class AxisFrequencyLimitValidationTests
{
    private static AxisFrequencyLimitValidation Validate(ControlMode mode, int? motorMaxOutputFrequency)
    {
        var logging = Fake<ISizerLogging>.Of((_, _) => Fake<ISizerLogger>.Of());
        var infrastructure = Fake<IServiceInfrastructure>.Of((name, _) => name == "get_SizerLogging" ? logging : null);
        var job = new AxisFrequencyLimitValidationServiceJob(infrastructure, Fake<IDBAdapterForControlElectronics>.Of());
        var axis = new ExtendedAxisPropertyContainer { ItemId = "A1", ControlMode = mode, Performance = PerformanceConstants.Medium_125_125 };
        var motor = Fake<IMotorDataForControlUnit>.Of((name, _) => name == "GetMaxMotorOutputFrequency" ? motorMaxOutputFrequency : null);
        var input = new AxisFrequencyLimitValidationInput(new[] { axis },
            new Dictionary<string, IMotorDataForControlUnit> { ["A1"] = motor },
            new Dictionary<string, double?> { ["A1"] = null }, "cnc", "cpu");
        return job.Execute(input, null, CancellationToken.None).AxisValidations.Single();
    }

    [Theory]
    [InlineData(ControlMode.Servo, 961, ValidationResult.Error)]
    [InlineData(ControlMode.Servo, 960, ValidationResult.Ok)]
    [InlineData(ControlMode.IPos, null, ValidationResult.Ok)]
    [InlineData(ControlMode.Vector, 5000, ValidationResult.Irrelevant)]
    public void OutputFrequencyLimitFollowsSampling(ControlMode mode, int? motorMax, ValidationResult expected)
    {
        var validation = Validate(mode, motorMax);

        Assert.Equal(expected, validation.OutputFrequencyValidation);
        // The limit is reported as 960 whenever the check applies.
        Assert.Equal(expected == ValidationResult.Irrelevant ? null : 960d, validation.Values.OutputFrequencyLimit);
        // No pulse frequency: the cycle clock check does not apply.
        Assert.Equal(ValidationResult.Irrelevant, validation.ControllerCycleClockValidation);
    }
}
