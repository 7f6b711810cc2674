/*
 * Holds one complete, mutable set of portfolio selection settings: supply voltage, frequency and
 * phases, temperature and altitude limits, coolant, explosion protection, safety choices, series
 * lists, certificates, technology options, and motor/converter/gearbox combinations. An instance
 * is either built empty and filled through the setters, or built in one step through the full
 * constructor, which stores every argument as given. Clone produces a copy whose list properties
 * and gearbox are new objects. Equals and GetHashCode treat two instances as the same selection
 * only when all forty properties match. A new property must be added to the constructor, Clone,
 * Equals and GetHashCode together, or these behaviours drift apart.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Common.DomainModel.Commons.Axis;

/// <summary>
/// Sealed, so no subclass can add state that the Equals and GetHashCode below would ignore.
/// </summary>
public sealed class PortfolioSelectionData : EqualityComparerBase<PortfolioSelectionData>, ICloneable<PortfolioSelectionData>
{
    /// <summary>
    /// Leaves every property at its default: numbers are 0, flags are false, and the list
    /// properties and CountryId are null. Code that enumerates the lists therefore needs them set
    /// first. Clone also starts from this constructor.
    /// </summary>
    public PortfolioSelectionData()
    {

    }

    /// <summary>
    /// Chains to the empty constructor, then assigns each of the forty arguments to its property
    /// unchanged. Nothing is validated or copied, so the caller's list instances are shared with
    /// this object, and later changes to the lists behind them show up here.
    /// </summary>
    public PortfolioSelectionData(SupplySystemVoltageLevel supplySystemVoltageLevel, SZDouble standardVoltageOfSupplySystem, SZDouble permanentlyDivergentSupplyVoltage, int frequency, int phases, bool shortTermFluctoationEnabled, int fluctoationPercent, bool isAmbientTemperatureCombined, int temperature4Motor, int temperature4FrequencyConverter, bool isInstallationAltitudeCombined, int altitude4Motor, int altitude4FrequencyConverter, CoolantTemperatureSelection coolantTemperatureSelection, SZDouble? coolantTemperature, ExplosionProtectionDustPortfolio explosionProtectionDust, ExplosionProtectionGasPortfolio explosionProtectionGas, SafetyFunctions safetyFunctions, SafetyActualValueSensing selectedSafetyActualValueSensing, SILLevel selectedSafetyIntegrityLevel, IReadOnlyList<PossibleOptionBase> gearboxSeries, IReadOnlyList<PossibleOptionBase> motorSeries, IReadOnlyList<PossibleOptionBase> frequencyConverterSeries, string countryId, GearboxPortfolio gearbox, ProductCertificates productCertificates, TechnologyRegenerativeBrake regenerativeBrake, TechnologyFieldbus fieldBus, PortfolioInstallation installation, PortfolioFcMounting mounting, AxisDriveType axisDriveType, LineModule lineModule, TechnologyMotionControl motionControl, TechnologyNumericalControlType numericalControlType, TechnologySpeedControlMode speedControlMode, MotorSolution motorSolution, ControlMode controlMode, AlmRegulationMode almRegulationMode, IReadOnlyList<MotorFreqConvSeriesCombination> motorFreqConverterCombinations, IReadOnlyList<MotorGearboxSeriesCombination> motorGearboxCombinations) :this()
    {
        SupplySystemVoltageLevel = supplySystemVoltageLevel;
        StandardVoltageOfSupplySystem = standardVoltageOfSupplySystem;
        PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
        Frequency = frequency;
        Phases = phases;
        ShortTermFluctoationEnabled = shortTermFluctoationEnabled;
        FluctoationPercent = fluctoationPercent;
        IsAmbientTemperatureCombined = isAmbientTemperatureCombined;
        Temperature4Motor = temperature4Motor;
        Temperature4FrequencyConverter = temperature4FrequencyConverter;
        IsInstallationAltitudeCombined = isInstallationAltitudeCombined;
        Altitude4Motor = altitude4Motor;
        Altitude4FrequencyConverter = altitude4FrequencyConverter;
        CoolantTemperatureSelection = coolantTemperatureSelection;
        CoolantTemperature = coolantTemperature;
        ExplosionProtectionDust = explosionProtectionDust;
        ExplosionProtectionGas = explosionProtectionGas;
        SafetyFunctions = safetyFunctions;
        SelectedSafetyActualValueSensing = selectedSafetyActualValueSensing;
        SelectedSafetyIntegrityLevel = selectedSafetyIntegrityLevel;
        GearboxSeries = gearboxSeries;
        MotorSeries = motorSeries;
        FrequencyConverterSeries = frequencyConverterSeries;
        CountryId = countryId;
        Gearbox = gearbox;
        ProductCertificates = productCertificates;
        RegenerativeBrake = regenerativeBrake;
        FieldBus = fieldBus;
        Installation = installation;
        Mounting = mounting;
        AxisDriveType = axisDriveType;
        LineModule = lineModule;
        MotionControl = motionControl;
        NumericalControlType = numericalControlType;
        SpeedControlMode = speedControlMode;
        MotorSolution = motorSolution;
        ControlMode = controlMode;
        AlmRegulationMode = almRegulationMode;
        MotorFreqConverterCombinations = motorFreqConverterCombinations;
        MotorGearboxCombinations = motorGearboxCombinations;
    }

    /// <summary>
    /// Every property is publicly settable and every one feeds GetHashCode. An instance changed
    /// after it was used as a dictionary key or hash-set entry will therefore no longer be found
    /// there.
    /// </summary>
    public SupplySystemVoltageLevel SupplySystemVoltageLevel { get; set; }
    public SZDouble StandardVoltageOfSupplySystem { get; set; }
    public SZDouble PermanentlyDivergentSupplyVoltage { get; set; }
    public int Frequency { get; set; }
    public int Phases { get; set; }
    public bool ShortTermFluctoationEnabled { get; set; }
    public int FluctoationPercent { get; set; }
    public bool IsAmbientTemperatureCombined { get; set; }
    public int Temperature4Motor { get; set; }
    public int Temperature4FrequencyConverter { get; set; }
    public bool IsInstallationAltitudeCombined { get; set; }
    public int Altitude4Motor { get; set; }
    public int Altitude4FrequencyConverter { get; set; }
    public CoolantTemperatureSelection CoolantTemperatureSelection { get; set; }
    /// <summary>
    /// Nullable, unlike the two voltage values. Equals hands the nullable values straight to
    /// Compare.Double.IsEqual, so that helper decides how a null compares with a value.
    /// </summary>
    public SZDouble? CoolantTemperature { get; set; }
    public ExplosionProtectionDustPortfolio ExplosionProtectionDust { get; set; }
    public ExplosionProtectionGasPortfolio ExplosionProtectionGas { get; set; }


    public SafetyFunctions SafetyFunctions { get; set; }
    public SafetyActualValueSensing SelectedSafetyActualValueSensing { get; set; }
    public SILLevel SelectedSafetyIntegrityLevel { get; set; }
    /// <summary>
    /// The three series lists hold PossibleOptionBase entries. Clone, Equals and GetHashCode handle
    /// them through CloneEnumerable, SequenceEqualSafe and GetEnumerableHashCode, not through the
    /// list reference.
    /// </summary>
    public IReadOnlyList<PossibleOptionBase> GearboxSeries { get; set; }
    public IReadOnlyList<PossibleOptionBase> MotorSeries { get; set; }
    public IReadOnlyList<PossibleOptionBase> FrequencyConverterSeries { get; set; }
    /// <summary>
    /// Compared with string ==, which is ordinal and case-sensitive, so "de" and "DE" make two
    /// selections unequal; two nulls count as equal.
    /// </summary>
    public string CountryId { get; set; }
    public GearboxPortfolio Gearbox { get; set; }
    public ProductCertificates ProductCertificates { get; set; }
    public TechnologyRegenerativeBrake RegenerativeBrake { get; set; }
    public TechnologyFieldbus FieldBus { get; set; }
    public PortfolioInstallation Installation { get; set; }
    public PortfolioFcMounting Mounting { get; set; }
    public AxisDriveType AxisDriveType { get; set; }
    public LineModule LineModule { get; set; }
    public TechnologyMotionControl MotionControl { get; set; }
    public TechnologyNumericalControlType NumericalControlType { get; set; }
    public TechnologySpeedControlMode SpeedControlMode { get; set; }
    public MotorSolution MotorSolution { get; set; }
    public ControlMode ControlMode { get; set; }
    public AlmRegulationMode AlmRegulationMode { get; set; }
    public IReadOnlyList<MotorFreqConvSeriesCombination> MotorFreqConverterCombinations { get; set; }
    public IReadOnlyList<MotorGearboxSeriesCombination> MotorGearboxCombinations { get; set; }

    public PortfolioSelectionData Clone()
    {
        // Builds the copy through an object initializer on the empty constructor, so any property
        // left out of this list silently keeps its default in the clone. Most properties are
        // copied by plain assignment: value types are copied, and anything else keeps sharing the
        // same reference. Only the five list properties and Gearbox get new instances. Each list
        // goes through CloneEnumerable and then ToArray, so it becomes a fresh array; if
        // CloneEnumerable yields null, the null-conditional leaves the property null.
        var cloned = new PortfolioSelectionData
        {
            SupplySystemVoltageLevel = this.SupplySystemVoltageLevel,
            StandardVoltageOfSupplySystem = this.StandardVoltageOfSupplySystem,
            PermanentlyDivergentSupplyVoltage = this.PermanentlyDivergentSupplyVoltage,
            Frequency = this.Frequency,
            Phases = this.Phases,
            ShortTermFluctoationEnabled = this.ShortTermFluctoationEnabled,
            FluctoationPercent = this.FluctoationPercent,
            IsAmbientTemperatureCombined = this.IsAmbientTemperatureCombined,
            Temperature4Motor = this.Temperature4Motor,
            Temperature4FrequencyConverter = this.Temperature4FrequencyConverter,
            IsInstallationAltitudeCombined = this.IsInstallationAltitudeCombined,
            Altitude4Motor = this.Altitude4Motor,
            Altitude4FrequencyConverter = this.Altitude4FrequencyConverter,
            CoolantTemperatureSelection = this.CoolantTemperatureSelection,
            CoolantTemperature = this.CoolantTemperature,
            ExplosionProtectionDust = this.ExplosionProtectionDust,
            ExplosionProtectionGas = this.ExplosionProtectionGas,
            SafetyFunctions = this.SafetyFunctions,
            SelectedSafetyActualValueSensing = this.SelectedSafetyActualValueSensing,
            SelectedSafetyIntegrityLevel = this.SelectedSafetyIntegrityLevel,
            GearboxSeries = GearboxSeries.CloneEnumerable()?.ToArray(),
            MotorSeries = MotorSeries.CloneEnumerable()?.ToArray(),
            FrequencyConverterSeries = FrequencyConverterSeries.CloneEnumerable()?.ToArray(),
            CountryId = this.CountryId,
            Gearbox = this.Gearbox.CloneSafe(),
            ProductCertificates = this.ProductCertificates,
            RegenerativeBrake = this.RegenerativeBrake,
            FieldBus = this.FieldBus,
            Installation = this.Installation,
            Mounting = this.Mounting,
            AxisDriveType = this.AxisDriveType,
            LineModule = this.LineModule,
            MotionControl = this.MotionControl,
            NumericalControlType = this.NumericalControlType,
            SpeedControlMode = this.SpeedControlMode,
            MotorSolution = this.MotorSolution,
            ControlMode = this.ControlMode,
            AlmRegulationMode = this.AlmRegulationMode,
            MotorFreqConverterCombinations = this.MotorFreqConverterCombinations.CloneEnumerable()?.ToArray(),
            MotorGearboxCombinations = this.MotorGearboxCombinations.CloneEnumerable()?.ToArray()
        };

        return cloned;

    }

    /// <summary>
    /// A null argument, or an object of any other type, turns into null through the as cast, and
    /// the typed overload then returns false.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as PortfolioSelectionData);

    /// <summary>
    /// Checks reference identity first, so an instance equals itself without comparing fields. It
    /// then rejects null, and finally requires every one of the forty properties to match.
    /// </summary>
    public bool Equals(PortfolioSelectionData other)
    {
        if (ReferenceEquals(this, other)) return true;
        if (other is null) return false;
        // The SZDouble values go through Compare.Double.IsEqual instead of ==. The lists go
        // through SequenceEqualSafe, so their contents decide the result rather than the list
        // objects. Gearbox uses EqualityComparer<GearboxPortfolio>.Default, which accepts null on
        // either side and otherwise defers to GearboxPortfolio's own Equals. Everything else uses
        // ==. Because && short-circuits, the order of the terms only changes how soon a mismatch
        // stops evaluation, not the result.
        return Compare.Double.IsEqual(this.StandardVoltageOfSupplySystem, other.StandardVoltageOfSupplySystem) &&
               Compare.Double.IsEqual(this.PermanentlyDivergentSupplyVoltage, other.PermanentlyDivergentSupplyVoltage) &&
               this.Frequency == other.Frequency &&
               this.Phases == other.Phases &&
               this.IsAmbientTemperatureCombined == other.IsAmbientTemperatureCombined &&
               this.Temperature4Motor == other.Temperature4Motor &&
               this.Temperature4FrequencyConverter == other.Temperature4FrequencyConverter &&
               this.IsInstallationAltitudeCombined == other.IsInstallationAltitudeCombined &&
               this.Altitude4Motor == other.Altitude4Motor &&
               this.Altitude4FrequencyConverter == other.Altitude4FrequencyConverter &&
               this.CoolantTemperatureSelection == other.CoolantTemperatureSelection &&
               Compare.Double.IsEqual(this.CoolantTemperature, other.CoolantTemperature) &&
               this.ExplosionProtectionDust == other.ExplosionProtectionDust &&
               this.ExplosionProtectionGas == other.ExplosionProtectionGas &&
               this.SafetyFunctions == other.SafetyFunctions &&
               this.SelectedSafetyActualValueSensing == other.SelectedSafetyActualValueSensing &&
               this.SelectedSafetyIntegrityLevel == other.SelectedSafetyIntegrityLevel &&
               this.GearboxSeries.SequenceEqualSafe(other.GearboxSeries) &&
               this.MotorSeries.SequenceEqualSafe(other.MotorSeries) &&
               this.FrequencyConverterSeries.SequenceEqualSafe(other.FrequencyConverterSeries) &&
               this.CountryId == other.CountryId &&
               EqualityComparer<GearboxPortfolio>.Default.Equals(this.Gearbox, other.Gearbox) &&
               this.ProductCertificates == other.ProductCertificates &&
               this.RegenerativeBrake == other.RegenerativeBrake &&
               this.FieldBus == other.FieldBus &&
               this.Installation == other.Installation &&
               this.Mounting == other.Mounting &&
               this.AxisDriveType == other.AxisDriveType &&
               this.MotionControl == other.MotionControl &&
               this.NumericalControlType == other.NumericalControlType &&
               this.SpeedControlMode == other.SpeedControlMode &&
               this.MotorSolution == other.MotorSolution &&
               this.ControlMode == other.ControlMode &&
               this.MotorFreqConverterCombinations.SequenceEqualSafe(other.MotorFreqConverterCombinations) &&
               this.MotorGearboxCombinations.SequenceEqualSafe(other.MotorGearboxCombinations) &&
               this.LineModule == other.LineModule &&
               this.AlmRegulationMode == other.AlmRegulationMode &&
               this.ShortTermFluctoationEnabled == other.ShortTermFluctoationEnabled &&
               this.FluctoationPercent == other.FluctoationPercent &&
               this.SupplySystemVoltageLevel == other.SupplySystemVoltageLevel;
    }

    /// <summary>
    /// Feeds the same forty properties that Equals compares into a System.HashCode. The order of
    /// the Add calls changes the resulting number, but it does not have to follow the order used in
    /// Equals.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(StandardVoltageOfSupplySystem);
        hash.Add(PermanentlyDivergentSupplyVoltage);
        hash.Add(Frequency);
        hash.Add(Phases);
        hash.Add(IsAmbientTemperatureCombined);
        hash.Add(Temperature4Motor);
        hash.Add(Temperature4FrequencyConverter);
        hash.Add(IsInstallationAltitudeCombined);
        hash.Add(Altitude4Motor);
        hash.Add(Altitude4FrequencyConverter);
        hash.Add(CoolantTemperatureSelection);
        hash.Add(CoolantTemperature);
        hash.Add(ExplosionProtectionDust);
        hash.Add(ExplosionProtectionGas);
        hash.Add(SafetyFunctions);
        hash.Add(SelectedSafetyActualValueSensing);
        hash.Add(SelectedSafetyIntegrityLevel);
        // Lists contribute GetEnumerableHashCode of their contents rather than the list object's
        // own hash. The reference hash would differ for two lists with the same contents held in
        // separate arrays, such as a source and its Clone.
        hash.Add(GearboxSeries.GetEnumerableHashCode());
        hash.Add(MotorSeries.GetEnumerableHashCode());
        hash.Add(FrequencyConverterSeries.GetEnumerableHashCode());
        hash.Add(CountryId);
        // Gearbox is added directly, so its GetHashCode has to agree with the Equals that
        // EqualityComparer<GearboxPortfolio>.Default uses above.
        hash.Add(Gearbox);
        hash.Add(ProductCertificates);
        hash.Add(RegenerativeBrake);
        hash.Add(FieldBus);
        hash.Add(Installation);
        hash.Add(Mounting);
        hash.Add(AxisDriveType);
        hash.Add(MotionControl);
        hash.Add(NumericalControlType);
        hash.Add(SpeedControlMode);
        hash.Add(MotorSolution);
        hash.Add(ControlMode);
        hash.Add(MotorFreqConverterCombinations.GetEnumerableHashCode());
        hash.Add(MotorGearboxCombinations.GetEnumerableHashCode());
        hash.Add(LineModule);
        hash.Add(AlmRegulationMode);
        hash.Add(ShortTermFluctoationEnabled);
        hash.Add(FluctoationPercent);
        hash.Add(SupplySystemVoltageLevel);
        // System.HashCode is seeded randomly per process, so the returned value must not be stored
        // or compared across runs.
        return hash.ToHashCode();
    }
}
