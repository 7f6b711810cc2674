// The dimensioning-specification builders of the motor DimSpecsController (the half of the class missing from the first commit).
using Desktop.Common.UI.Backend.DimensionSpecification;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.UI.Backend.Common;

public partial class DimSpecsController
{
    /// <summary>
    /// Availability is computed once, when the spec is created, from the motor solution and the
    /// drive-system flag; a change in either needs a newly created spec. Every single-select
    /// builder here passes true as the last argument.
    /// </summary>
    private SingleSelectWithPersistenceDimSpec<OptimizedFor> CreateOptimizedForDimSpec(MotorSolution motorSolution,
        bool isAxisForDriveSystem) =>
        CreateSingleSelectDimSpec(_optimizedForList, _motorAdapter.GetOptimizedFor, SetOptimizedFor,
            MotorDimensioningSpecifications.IsAvailable_OptimizedFor(motorSolution, isAxisForDriveSystem), true);

    /// <summary>
    /// Same pattern as OptimizedFor: list, adapter getter, this class's setter and an availability
    /// computed at creation.
    /// </summary>
    private SingleSelectWithPersistenceDimSpec<TemperatureClass> CreateTemperatureClassDimSpec(MotorSolution motorSolution,
        bool isAxisForDriveSystem) =>
        CreateSingleSelectDimSpec(_temperatureClassList, _motorAdapter.GetTemperatureClass, SetTemperatureClass,
            MotorDimensioningSpecifications.IsAvailable_TemperatureClass(motorSolution, isAxisForDriveSystem), true);

    /// <summary>
    /// The speed range belongs to the drive system (the daisy chain spec takes the same flag as its
    /// speed-range condition), so it is offered on a drive-system axis only.
    /// </summary>
    private SingleSelectWithPersistenceDimSpec<SpeedRange> CreateSpeedRangeDimSpec(bool isAxisForDriveSystem) =>
        CreateSingleSelectDimSpec(_speedRangesList, _motorAdapter.GetRequiredSpeedRange, SetSpeedRange,
            isAxisForDriveSystem, true);

    /// <summary>
    /// Writes through SetInverterMountingWithResetDaisyChainFalse instead of a plain setter, so
    /// picking a mounting goes through that method's own steps.
    /// </summary>
    private SingleSelectWithPersistenceDimSpec<InverterMounting> CreateInverterMountingDimSpec(bool isAxisForDriveSystem) =>
        CreateSingleSelectDimSpec(_inverterMountingsList, _motorAdapter.GetInverterMounting, SetInverterMountingWithResetDaisyChainFalse,
            MotorDimensioningSpecifications.IsAvailable_InverterMounting(isAxisForDriveSystem), true);

    /// <summary>
    /// Availability depends on the drive-system flag alone; no motor solution is involved.
    /// </summary>
    private SingleSelectWithPersistenceDimSpec<PulseFrequency> CreatePulseFrequencyDimSpec(bool isAxisForDriveSystem) =>
        CreateSingleSelectDimSpec(_pulseFrequenciesList, _motorAdapter.GetPulseFrequency, SetPulseFrequency,
            MotorDimensioningSpecifications.IsAvailable_PulseFrequency(isAxisForDriveSystem), true);

    /// <summary>
    /// The multi-select builders write straight to the adapter's setters, while the single-select
    /// ones write through this class's Set methods. They also pass no trailing flag.
    /// </summary>
    private MultiSelectWithPersistenceDimSpec<InertiaClass> CreateInertiaClassDimSpec(MotorSolution motorSolution,
        bool isAxisForDriveSystem) =>
        CreateMultiSelectDimSpec(_inertiaClassesList, _motorAdapter.GetInertiaClasses, _motorAdapter.SetInertiaClasses,
            MotorDimensioningSpecifications.IsAvailable_InertiaClass(motorSolution, isAxisForDriveSystem));

    private MultiSelectWithPersistenceDimSpec<RatedSpeed> CreateRatedSpeedDimSpec(MotorSolution motorSolution,
        bool isAxisForDriveSystem) =>
        CreateMultiSelectDimSpec(_ratedSpeedList, _motorAdapter.GetRatedSpeeds, _motorAdapter.SetRatedSpeeds,
            MotorDimensioningSpecifications.IsAvailable_RatedSpeed(motorSolution, isAxisForDriveSystem));

    /// <summary>
    /// Reads through this class's GetSelectedCoolingMethods instead of an adapter getter, and its
    /// availability needs no motor solution.
    /// </summary>
    private MultiSelectWithPersistenceDimSpec<CoolingMethod> CreateCoolingMethodDimSpec(bool isAxisForDriveSystem) =>
        CreateMultiSelectDimSpec(_coolingMethods, GetSelectedCoolingMethods, _motorAdapter.SetCoolingMethods,
            MotorDimensioningSpecifications.IsAvailable_CoolingMethod(isAxisForDriveSystem));

    /// <summary>
    /// Availability depends only on the gearbox setting of the axis' portfolio, read when the spec
    /// is created.
    /// </summary>
    private SingleSelectWithPersistenceDimSpec<GearBoxRating> CreateGearBoxRatingDimSpec() =>
        CreateSingleSelectDimSpec(_gearboxRatingList, _motorAdapter.GetGearBoxRating, SetGearBoxRating,
            MotorDimensioningSpecifications.IsAvailable_GearBoxRating(_axis.GetPortfolioSettings().GetGearBoxForPortfolio()), true);
}
