/*
 * Holds the motor, load, frequency, power-stack and settings data for one converter dimensioning
 * case and exposes one check, CheckLoadRequirements. The check combines per-call converter data
 * with the stored motor currents, load currents and frequencies. It then hands everything to
 * CommonValidationChecks.CheckLoadRequirements and returns its LoadRequirements. All stored state
 * is set once in the constructor and exposed only through protected get-only properties, so
 * derived check classes can read it but nothing can replace it afterwards.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainServices.Common.OverloadCalculation;
using Shared.Converter.DomainServices.Common.ValidationChecks;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Common.Checks;

public class CommonComplexChecks
{
    /// <summary>
    /// Gives ValidationResult.Ok a name that derived checks can compare their results against.
    /// </summary>
    protected const ValidationResult ProductAvailableInDatabase = ValidationResult.Ok;

    protected MotorCurrentsForConverterDimensioning MotorCurrents { get; }

    protected SimpleLoadCurrents SimpleLoadCurrents { get; }

    protected PowerCourse PowerCourse { get; }

    protected bool ConsiderOptions { get; }

    protected BasePortfolioSelectionSettings PortfolioSelectionSettings { get; }

    protected ConverterPulseFrequencyData PulseFrequencyData { get; }

    protected Frequencies Frequencies { get; }

    protected SZDouble? MaxOutputFrequencyLimitFromOptions { get; }

    protected bool IsVpmSelected { get; }

    protected MotorMaxSpeedDataForConverterDimensioning MotorMaxSpeedData { get; }

    protected int? SelectedPulseFrequency { get; }

    protected DimensioningSpecifications DimensioningSpecifications { get; }

    protected LowOutputFrequencyAndIgbtData LowOutputFrequencyAndIgbtData { get; }

    protected PowerStackData PowerStackData { get; }

    protected bool IsSynchronousMotor { get; }

    /// <summary>
    /// Stores every argument unchanged, with no null checks or validation, so a null reference
    /// passed here surfaces only when a check later uses it.
    /// </summary>
    public CommonComplexChecks(
        MotorCurrentsForConverterDimensioning motorCurrents,
        SimpleLoadCurrents simpleLoadCurrents,
        PowerCourse powerCourse,
        bool considerOptions,
        BasePortfolioSelectionSettings portfolioSelectionSettings,
        ConverterPulseFrequencyData pulseFrequencyData,
        Frequencies frequencies,
        SZDouble? maxOutputFrequencyLimitFromOptions,
        bool isVpmSelected,
        MotorMaxSpeedDataForConverterDimensioning motorMaxSpeedData,
        int? selectedPulseFrequency,
        DimensioningSpecifications dimensioningSpecifications,
        LowOutputFrequencyAndIgbtData lowOutputFrequencyAndIgbtData,
        PowerStackData powerStackData,
        bool isSynchronousMotor)
    {
        PulseFrequencyData = pulseFrequencyData;
        MotorCurrents = motorCurrents;
        SimpleLoadCurrents = simpleLoadCurrents;
        PowerCourse = powerCourse;
        ConsiderOptions = considerOptions;
        PortfolioSelectionSettings = portfolioSelectionSettings;
        Frequencies = frequencies;
        MaxOutputFrequencyLimitFromOptions = maxOutputFrequencyLimitFromOptions;
        IsVpmSelected = isVpmSelected;
        MotorMaxSpeedData = motorMaxSpeedData;
        SelectedPulseFrequency = selectedPulseFrequency;
        DimensioningSpecifications = dimensioningSpecifications;
        LowOutputFrequencyAndIgbtData = lowOutputFrequencyAndIgbtData;
        PowerStackData = powerStackData;
        IsSynchronousMotor = isSynchronousMotor;
    }

    /// <summary>
    /// Per-call inputs (supply type, converter currents, overload calculator, adjusted data and the
    /// isCalculable flag) vary with each converter candidate, while motor currents, load currents,
    /// frequencies and the power data come from this instance.
    /// </summary>
    internal LoadRequirements CheckLoadRequirements(
        bool isExtraLowVoltageSupplySystem,
        ConverterCurrentsData converterCurrents,
        ConverterOverloadCalculator overloadCalculator,
        ConverterAdjustedData adjustedData,
        bool isCalculable)
    {
        // A new ConverterPtCalculator is built on every call from the stored PowerCourse and
        // PowerStackData. The arguments are passed positionally, so their order must match the
        // CommonValidationChecks signature.
        return CommonValidationChecks.CheckLoadRequirements(
            isExtraLowVoltageSupplySystem,
            converterCurrents,
            MotorCurrents,
            SimpleLoadCurrents,
            adjustedData,
            Frequencies,
            overloadCalculator,
            new ConverterPtCalculator(PowerCourse, PowerStackData),
            isCalculable);
    }
}
