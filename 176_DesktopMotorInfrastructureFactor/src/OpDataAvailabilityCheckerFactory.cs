/*
 * Builds operating-data availability checkers for one axis of the current project, with one
 * variant for rotary motors and one for linear motors. Both create methods look up the axis and
 * its motor, and return null when either is missing. Otherwise they take the axis's converter data
 * provider and the motor's product data and pass them to a new checker, together with the injected
 * database adapter and voltage determinator for that motor kind.
 */
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories;

public class OpDataAvailabilityCheckerFactory : IOpDataAvailabilityCheckerFactory
{
    private readonly IReadOnlyProject _project;
    private readonly IDBAdapterForMotors _dbAdapterForMotors;
    private readonly IDBAdapterForLinearMotors _dbAdapterForLinearMotors;
    private readonly IMotorVoltageDeterminator _motorVoltageDeterminator;
    private readonly IMotorVoltageDeterminator4Linear _motorVoltageDeterminator4Linear;
    private readonly IConverterDataProviderFactory _converterDataProviderFactory;

    /// <summary>
    /// Every dependency except project is guarded with Precondition.IsNotNull before it is stored.
    /// The project may be null, and in that case both create methods return null instead of
    /// throwing.
    /// </summary>
    public OpDataAvailabilityCheckerFactory(IReadOnlyProject project, IDBAdapterForMotors dbAdapterForMotors, IDBAdapterForLinearMotors dbAdapterForLinearMotors, IMotorVoltageDeterminator motorVoltageDeterminator, IMotorVoltageDeterminator4Linear motorVoltageDeterminator4Linear, IConverterDataProviderFactory converterDataProviderFactory)
    {
        Precondition.IsNotNull(dbAdapterForMotors, nameof(dbAdapterForMotors));
        Precondition.IsNotNull(dbAdapterForLinearMotors, nameof(dbAdapterForLinearMotors));
        Precondition.IsNotNull(motorVoltageDeterminator, nameof(motorVoltageDeterminator));
        Precondition.IsNotNull(motorVoltageDeterminator4Linear, nameof(motorVoltageDeterminator4Linear));
        Precondition.IsNotNull(converterDataProviderFactory, nameof(converterDataProviderFactory));
        Precondition.IsNotNull(motorVoltageDeterminator, nameof(motorVoltageDeterminator));
        _project = project;
        _dbAdapterForMotors = dbAdapterForMotors;
        _dbAdapterForLinearMotors = dbAdapterForLinearMotors;
        _motorVoltageDeterminator = motorVoltageDeterminator;
        _motorVoltageDeterminator4Linear = motorVoltageDeterminator4Linear;
        _converterDataProviderFactory = converterDataProviderFactory;
    }

    public IOpDataAvailabilityChecker? Create(string axisId)
    {
        // The null-conditional chain sends a null project, an unknown axisId and an axis without a
        // motor to the same null return below.
        var axis = _project?.GetAxis(axisId);
        var motor = axis?.GetMotor();
        if (motor is null)
        {
            return null;
        }

        // Axis cannot be null here, because motor could only be non-null by coming through it; the
        // ! relies on that.
        var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(axis!.Id);
        // The reader is built from the axis and its motor, and it supplies the dimensioning
        // specifications and the portfolio selection settings read below.
        var serviceInputReader = new ServiceInputFactories.ServiceInputReaderFromAdapter(axis, axis.GetMotor()!);
        var productDataId = motor.GetSelectedBaseTypeDataId();
        var motorDimSpecs = serviceInputReader.ReadDimensioningSpecifications();
        var selectionSettings = serviceInputReader.ReadMotorPortfolioSettings();
        // The converter series and the standard supply system come from the axis and its portfolio
        // settings rather than from the motor.
        var freqConvSeriesId = axis.GetSelectedFreqConvSeriesId();
        var standardSupplySystem = axis.GetPortfolioSettings().GetStandardSupplySystem();
        return new OpDataAvailabilityChecker(_dbAdapterForMotors, productDataId, converterDataProvider!, _motorVoltageDeterminator, motorDimSpecs, selectionSettings, freqConvSeriesId, standardSupplySystem);
    }

    /// <summary>
    /// Linear counterpart of Create, with the same null rules. It uses the linear-motor database
    /// adapter and voltage determinator, and it reads the linear base type and dimensioning specs
    /// directly from the motor, with no service input reader. No converter series or supply system
    /// is passed to the linear checker.
    /// </summary>
    public IOpDataAvailabilityChecker? Create4Linear(string axisId)
    {
        var axis = _project?.GetAxis(axisId);
        var motor = axis?.GetMotor();
        if (motor is null)
        {
            return null;
        }

        var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(axis!.Id);
        var productDataId = motor.GetSelectedLinearBaseTypeDataId();
        var linearMotorDimSpecs = motor.GetLinearMotorDimSpecs();
        return new OpDataAvailabilityChecker4Linear(_dbAdapterForLinearMotors, productDataId, converterDataProvider!, _motorVoltageDeterminator4Linear, linearMotorDimSpecs);
    }
}
