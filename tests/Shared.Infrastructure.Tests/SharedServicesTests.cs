/*
 * Groups small tests of shared services: cable current checks against a derated cable rating,
 * encoder count limits, the bounding-box pipes for DC-link rows and the geared motor sum state. It
 * also covers unit id persistence mappers, geared motor sorting criteria and database enum
 * conversions. Each class supplies minimal fakes through primary constructors whose Clone returns
 * the same instance, runs one service call and asserts the result fields.
 */
using System.Diagnostics;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.Interfaces;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.AssignmentValidation;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.Load.Infrastructure.Interfaces.Persistence.DataModels;
using Shared.Motor.ApplicationServices.VS_ValidateGearedMotor;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.UI.Backend;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Xunit;

namespace Shared.Infrastructure.Tests;

public class CableCurrentCheckTests
{
    sealed class Motor(double? current) : IMotorDataForPowerCables
    {
        /// <summary>
        /// A null current makes the motor report no relevant current. The other members are fixed,
        /// so only the motor current varies between cases.
        /// </summary>
        public SZDouble? GetRelevantMotorCurrent(double terminalVoltage, int? converterSeriesId) => current is null ? null : new SZDouble(current.Value);
        public double? GetRMSLoadCurrent(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId) => null;
        public MotorTechnology GetMotorTechnology() => MotorTechnology.UNKNOWN;
        public IMotorDataForPowerCables Clone() => this;
    }

    sealed class Converter(double current) : IConverterDataForPowerCables
    {
        public double GetTerminalVoltage() => 400;
        public double GetDcLinkVoltage() => 560;
        public int? GetSelectedConverterSeriesId() => 1;
        public SZDouble? GetRelevantConverterCurrent() => new SZDouble(current);
        public IConverterDataForPowerCables Clone() => this;
    }

    // 20 A cable derated by 0.9 at 40 degrees gives 18 A; the check current is min(motor, converter 25 A).
    static BasePowerCable Cable() => new(null!, "C", CableConnectorMotorSideStarDelta.Star, null, [], null, true,
        new SZDouble(20), new SZDouble(0.01), new CurveData2D([new CurvePoint2D(0, 0.9), new CurvePoint2D(60, 0.9)]), null);

    /// <summary>
    /// At 18.0 A the check current is min(18, 25) = 18, which equals the derated 18 A and passes,
    /// so equality counts as Ok. At 18.5 A the check current exceeds the derated value and the
    /// result is an error. The derated value itself is asserted in both cases.
    /// </summary>
    [Theory]
    [InlineData(18.0, ValidationResult.Ok)]
    [InlineData(18.5, ValidationResult.Error)]
    public void DeratedCableCurrentMustReachCurrentToCheck(double motorCurrent, ValidationResult expected)
    {
        // The 40 passed here meets the flat 0.9 derating curve, so the cable's 20 A becomes 20 ×
        // 0.9 = 18 A.
        var (result, _) = new CurrentChecker(new Motor(motorCurrent), new Converter(25), 40).CheckCurrent(Cable(), default);
        Assert.Equal(expected, result.Result);
        Assert.Equal(18.0, result.MaxContinuousCableCurrentDerated!.Value, 6);
    }

    [Fact]
    public void NoCableIsIrrelevant()
    {
        // With no cable the result is expected to be Irrelevant whatever the motor and converter
        // currents are.
        var (result, _) = new CurrentChecker(new Motor(10), new Converter(25), 40).CheckCurrent(null, default);
        Assert.Equal(ValidationResult.Irrelevant, result.Result);
    }
}

public class EncoderCountTests
{
    sealed class Provider(int count) : IEncoderProviderForCu
    {
        public int EncoderCount => count;
        public IEncoderProviderForCu Clone() => this;
    }

    [Theory]
    [InlineData(5, 3, false)] // 8 encoders, limit min(12, 8) = 8
    [InlineData(5, 4, true)]  // 9 encoders exceed 8
    public void SumOfEncodersIsCheckedAgainstSmallerLimit(int a, int b, bool error)
    {
        // EncoderCount 12 and EncoderCountDQ 8 are the two limits that compete; EncoderPerAxis and
        // DriveCliqEncoderAllowed are set but do not change the asserted limit.
        var input = new AssignmentValidationPipeInput
        {
            EncoderData = new MaxEncoderCounts { EncoderCount = 12, EncoderCountDQ = 8, EncoderPerAxis = 2, DriveCliqEncoderAllowed = true },
        };
        // The result carries both the error flag and the computed limit, so the limit of 8 is
        // asserted even in the passing case.
        var result = new ValidateEncoderCount([new Provider(a), new Provider(b)]).Handle(input, new AssignmentValidationData());
        Assert.Equal(error, result.Flags.MaxEncoderCountError);
        Assert.Equal(8, result.Values.EncoderCountLimit);
    }
}

public class DCLinkArrangementTests
{
    static ProductDimensions Box(double w, double h, double d) => new(w, h, d);

    /// <summary>
    /// Chains SingleRowPipe and MultiRowPipe over the rows, starting from an empty
    /// ProductDimensions; both tests use this same chain.
    /// </summary>
    static ProductDimensions BoundingBox(IEnumerable<IEnumerable<ProductDimensions>> rows) =>
        new Pipeline<IEnumerable<IEnumerable<ProductDimensions>>, ProductDimensions>()
            .SetInitialForResult(new ProductDimensions())
            .Pipes(new SingleRowPipe(), new MultiRowPipe())
            .GetResultFor(rows);

    [Fact]
    public void RowsStackByTallestItemWithClearanceAndWidestRowGetsExtra()
    {
        // Row 1 is 0.2 + 0.1 = 0.3 wide and 0.5 tall, and row 2 is 0.4 wide and 0.3 tall. Width is
        // the widest row, 0.4, plus 0.086. Height is 0.5 + 0.3 plus 0.16 of clearance. Depth is
        // the deepest item, 0.35.
        var box = BoundingBox([[Box(0.2, 0.4, 0.3), Box(0.1, 0.5, 0.2)], [Box(0.4, 0.3, 0.35)]]);
        Assert.Equal(0.4 + 0.086, box.Width!.Value, 6);
        Assert.Equal(0.5 + 0.3 + 0.16, box.Height!.Value, 6);
        Assert.Equal(0.35, box.Depth!.Value, 6);
    }

    [Fact]
    public void SingleRowHasNoClearance()
    {
        // With one row, width is the sum 0.2 + 0.1 = 0.3 and height is the tallest item, 0.5, with
        // no extra width and no clearance added.
        var box = BoundingBox([[Box(0.2, 0.4, 0.3), Box(0.1, 0.5, 0.2)]]);
        Assert.Equal(0.3, box.Width!.Value, 6);
        Assert.Equal(0.5, box.Height!.Value, 6);
    }
}

public class GearedMotorSumStateTests
{
    [Fact]
    public void MissingChecksCountAsSuccess() =>
        Assert.Equal(ValidationResult.Ok, new ValidateGearedMotorResult(null).GetValidationResult());

    [Fact]
    public void WorstSetCheckWins() =>
        Assert.Equal(ValidationResult.Error,
            new ValidateGearedMotorResult(null, gearboxFitsMotor: ValidationResult.Error, okServiceFactor: ValidationResult.Warning).GetValidationResult());
}

public class PersistenceMapperTests
{
    [Fact]
    public void ConverterNumericValueRoundTripKeepsValueAndUnit()
    {
        // ToPersisted is called twice on the same value, once for the round trip and once to
        // inspect the stored unit id.
        var value = new NumericInputValue(new SZDouble(1500), UnitId.VelocityRPM, UnitGroupId.RotationalSpeed, null, null, false);
        var back = ConverterPersistenceMapper.ToDomain(ConverterPersistenceMapper.ToPersisted(value), UnitGroupId.RotationalSpeed, null, null, false);
        Assert.Equal(PersistedUnitId.VelocityRPM, ConverterPersistenceMapper.ToPersisted(value).UserUnitId);
        Assert.Equal(UnitId.VelocityRPM, back.UserUnitId);
        Assert.Equal(1500, back.DomainValue!.Value.Value);
    }

    [Fact]
    public void LoadMapperConvertsByNumberAndRejectsUnknownNumbers()
    {
        Assert.Equal(PersistedUnitId.VelocityRPM, LoadPersistenceMapper.ToPersisted(UnitId.VelocityRPM));
        Assert.Throws<UnreachableException>(() => LoadPersistenceMapper.ToDomain((PersistedUnitId)987654));
    }
}

public class MotorSortingCriteriaTests
{
    [Fact]
    public void GearedMotorListsDependOnGearboxAndSolution()
    {
        // A standard gearbox with a converter-duty motor gives three criteria, and a planetary
        // gearbox with a servo gives four. A planetary gearbox with a mains motor at converter,
        // and a null gearbox category, both give empty lists.
        Assert.Equal([SortingCriteria.FrameSize, SortingCriteria.Weight, SortingCriteria.GearboxSize],
            SortingCriteriaListProvider.GetSortingCriteria4GearedMotor(GearboxCategory.Standard, MotorSolution.ConverterDutyMotor));
        Assert.Equal([SortingCriteria.FrameSize, SortingCriteria.InertiaClass, SortingCriteria.Length, SortingCriteria.GearboxSize],
            SortingCriteriaListProvider.GetSortingCriteria4GearedMotor(GearboxCategory.Planetary, MotorSolution.Servo));
        Assert.Empty(SortingCriteriaListProvider.GetSortingCriteria4GearedMotor(GearboxCategory.Planetary, MotorSolution.MainsMotorAtConverter));
        Assert.Empty(SortingCriteriaListProvider.GetSortingCriteria4GearedMotor(null, MotorSolution.Servo));
    }
}

public class DatabaseEnumConversionTests
{
    [Theory]
    [InlineData(ControlMode.Vector)]
    [InlineData(ControlMode.Servo)]
    [InlineData(ControlMode.V_f)]
    public void ControlModeRoundTripsThroughDbFlags(ControlMode mode) =>
        Assert.Equal([mode], ((ControlMode?)mode).ToDbEnum().ToSizerControlMode());

    [Fact]
    public void NoControlModeSelectsAllMethods() =>
        Assert.Equal([ControlMode.V_f, ControlMode.Vector, ControlMode.Servo, ControlMode.Vector_FW64], ((ControlMode?)null).ToDbEnum().ToSizerControlMode());

    [Fact]
    public void MotorPolesSpeedMapsToSelection()
    {
        Assert.Equal(PoleSpeedFrequencySelection.PSF_4_1500_50, MotorPolesSpeedDb._4P50Hz.ToSizerEnum());
        // A value outside the database enum falls back to UNKNOWN instead of throwing.
        Assert.Equal(PoleSpeedFrequencySelection.UNKNOWN, ((MotorPolesSpeedDb)(-12345)).ToSizerEnum());
    }
}
