/*
 * Assembles a PortfolioSelectionData through chained setter calls. Each With method writes one
 * property of a single private instance held by the builder and returns the same builder. Calls
 * can therefore come in any order, and a later call for the same property replaces the earlier
 * value. No method checks its argument, so nulls, zeros and negative numbers are stored as given.
 * Build hands out a clone of the held instance, so the builder can be changed further and built
 * again.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.Builders;

/// <summary>
/// Properties never passed through a With call keep whatever value a new PortfolioSelectionData
/// starts with; the builder sets no defaults of its own.
/// </summary>
public sealed class PortfolioSelectionDataBuilder
{
    /// <summary>
    /// Returning this is what allows chaining. For example, new
    /// PortfolioSelectionDataBuilder().WithAxisDriveType(a).WithControlMode(b).Build() writes both
    /// properties into the same instance before cloning it.
    /// </summary>
    public PortfolioSelectionDataBuilder WithAxisDriveType(AxisDriveType value)
    {
        _data.AxisDriveType = value;
        return this;
    }
    public PortfolioSelectionDataBuilder WithExplosionProtectionDust(ExplosionProtectionDustPortfolio value)
    {
        _data.ExplosionProtectionDust = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithExplosionProtectionGas(ExplosionProtectionGasPortfolio value)
    {
        _data.ExplosionProtectionGas = value;
        return this;
    }

    /// <summary>
    /// Takes a non-nullable SZDouble, unlike WithCoolantTemperature, which also accepts null and
    /// stores it unchanged.
    /// </summary>
    public PortfolioSelectionDataBuilder WithPermanentlyDivergentSupplyVoltage(SZDouble value)
    {
        _data.PermanentlyDivergentSupplyVoltage = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithAlmRegulationMode(AlmRegulationMode value)
    {
        _data.AlmRegulationMode = value;
        return this;
    }

    /// <summary>
    /// The altitude and temperature setters take plain ints with no range check; each value is
    /// stored exactly as passed.
    /// </summary>
    public PortfolioSelectionDataBuilder WithAltitude4FrequencyConverter(int value)
    {
        _data.Altitude4FrequencyConverter = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithAltitude4Motor(int value)
    {
        _data.Altitude4Motor = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithControlMode(ControlMode value)
    {
        _data.ControlMode = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithCoolantTemperature(SZDouble? value)
    {
        _data.CoolantTemperature = value;
        return this;
    }

    /// <summary>
    /// A null country id is stored as null, since nothing here rejects it.
    /// </summary>
    public PortfolioSelectionDataBuilder WithCountryId(string value)
    {
        _data.CountryId = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithSafetyFunctions(SafetyFunctions value)
    {
        _data.SafetyFunctions = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithCoolantTemperatureSelection(CoolantTemperatureSelection
        value)
    {
        _data.CoolantTemperatureSelection = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithFieldBus(TechnologyFieldbus value)
    {
        _data.FieldBus = value;
        return this;
    }

    /// <summary>
    /// Stores the percentage as an int with no bounds; how it relates to
    /// WithShortTermFluctoationEnabled is not decided here.
    /// </summary>
    public PortfolioSelectionDataBuilder WithFluctoationPercent(int value)
    {
        _data.FluctoationPercent = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithFrequency(int value)
    {
        _data.Frequency = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithInstallation(PortfolioInstallation value)
    {
        _data.Installation = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithIsAmbientTemperatureCombined(bool value)
    {
        _data.IsAmbientTemperatureCombined = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithLineModule(LineModule value)
    {
        _data.LineModule = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithTemperature4Motor(int value)
    {
        _data.Temperature4Motor = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithTemperature4FrequencyConverter(int value)
    {
        _data.Temperature4FrequencyConverter = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithNumericalControlType(TechnologyNumericalControlType
        value)
    {
        _data.NumericalControlType = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithMotionControl(TechnologyMotionControl value)
    {
        _data.MotionControl = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithSpeedControlMode(TechnologySpeedControlMode value)
    {
        _data.SpeedControlMode = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithIsInstallationAltitudeCombined(bool value)
    {
        _data.IsInstallationAltitudeCombined = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithMotorSolution(MotorSolution value)
    {
        _data.MotorSolution = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithPhases(int value)
    {
        _data.Phases = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithMounting(PortfolioFcMounting value)
    {
        _data.Mounting = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithSupplySystemVoltageLevel(SupplySystemVoltageLevel
        value)
    {
        _data.SupplySystemVoltageLevel = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithRegenerativeBrake(TechnologyRegenerativeBrake value)
    {
        _data.RegenerativeBrake = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithSelectedSafetyActualValueSensing(SafetyActualValueSensing
        value)
    {
        _data.SelectedSafetyActualValueSensing = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithSelectedSafetyIntegrityLevel(SILLevel value)
    {
        _data.SelectedSafetyIntegrityLevel = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithShortTermFluctoationEnabled(bool value)
    {
        _data.ShortTermFluctoationEnabled = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithStandardVoltageOfSupplySystem(SZDouble value)
    {
        _data.StandardVoltageOfSupplySystem = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithProductCertificates(ProductCertificates value)
    {
        _data.ProductCertificates = value;
        return this;
    }

    /// <summary>
    /// The list reference itself is stored, not a copy of its elements, so a change to the caller's
    /// collection before Build is seen by the held instance.
    /// </summary>
    public PortfolioSelectionDataBuilder WithMotorSeries(
        IReadOnlyList<PossibleOptionBase> value)
    {
        _data.MotorSeries = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithFrequencyConverterSeries(
        IReadOnlyList<PossibleOptionBase> value)
    {
        _data.FrequencyConverterSeries = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithGearboxSeries(IReadOnlyList<PossibleOptionBase> value)
    {
        _data.GearboxSeries = value;
        return this;
    }

    /// <summary>
    /// Stored by reference like the series lists; nothing here checks the combinations against the
    /// motor or gearbox series set separately.
    /// </summary>
    public PortfolioSelectionDataBuilder WithMotorGearboxCombinations(
        IReadOnlyList<MotorGearboxSeriesCombination> value)
    {
        _data.MotorGearboxCombinations = value;
        return this;
    }

    public PortfolioSelectionDataBuilder WithMotorFreqConverterCombinations(
        IReadOnlyList<MotorFreqConvSeriesCombination> value)
    {
        _data.MotorFreqConverterCombinations = value;
        return this;
    }

    /// <summary>
    /// Gearbox settings are held as one GearboxPortfolio object, apart from the GearboxSeries list
    /// set by WithGearboxSeries.
    /// </summary>
    public PortfolioSelectionDataBuilder WithGearbox(GearboxPortfolio value)
    {
        _data.Gearbox = value;
        return this;
    }

    /// <summary>
    /// Returns the result of Clone on the held instance instead of the instance itself, so one
    /// builder can be modified and built again for a second result. How deeply nested objects and
    /// lists are copied depends on PortfolioSelectionData.Clone.
    /// </summary>
    public PortfolioSelectionData Build()
    {
        return _data.Clone();
    }

    /// <summary>
    /// Created once per builder; the initializer runs during construction, so every With method can
    /// write into it even though the field is declared last.
    /// </summary>
    private readonly PortfolioSelectionData _data = new PortfolioSelectionData();
}
