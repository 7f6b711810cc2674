/*
 * Tests three things. Load values without validation limits must survive a persist-and-restore
 * round trip through LoadPersistenceMapper. An alien motor validation result with both arguments
 * null must clone to an equal value. Linear motor base type inputs that differ only in air-gap
 * derived specs must compare unequal.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Motor.ApplicationServices.Alien.VS_ValidateAlienMotor;
using Shared.Motor.ApplicationServices.SS_GetUpdatedSelectedMotorBaseType;
using Shared.Motor.DomainModel.LinearMotor;
using Xunit;

namespace Shared.Infrastructure.Tests;

public class LoadPersistenceAndMotorServiceDataTests
{
    [Fact]
    public void Values_without_validation_limits_are_saved_and_load_back()
    {
        var nullable = new NullablePinnableDouble(2.5, true, false) { ValidationProperty = null };
        var pinable = new PinableDouble { Value = 1.5, ValidationProperty = null };

        // ValidationProperty is null on both inputs, so the mapper has to produce and restore the
        // value without any limits.
        Assert.Equal(2.5, LoadPersistenceMapper.ToPersisted(nullable).ToDomain().Value);
        Assert.Equal(1.5, LoadPersistenceMapper.ToPersisted(pinable).ToDomain().Value);
    }

    [Fact]
    public void An_alien_motor_validation_without_dimensioning_status_is_copied()
    {
        var result = new ValidateAlienMotorResult(null, null);

        Assert.Equal(result, result.Clone());
    }

    [Fact]
    public void Linear_base_type_requests_with_other_dimensioning_specs_are_not_the_same_request()
    {
        var specs = new LinearMotorDimSpecs(default, false, 1.0, default, false, 0.5);
        GetUpdatedSelectedMotorBaseTypeInput Input(LinearMotorDimSpecs linearSpecs) => new(null, 1, null, null, default, null, null, linearSpecs);

        Assert.NotEqual(Input(specs), Input(specs.CreateFromAirGap(0.9)));
    }
}
