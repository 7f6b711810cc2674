/*
 * Supplies the motion-profile layer with a linear motor's selection state, inertia and, for load
 * calculation, the primary-part mass and derated attraction force.
 * GetMotorValuesForLoadCalculation takes the terminal voltage of the first relevant converter
 * series and looks up product data with the product id, that voltage and the dimension specs. It
 * then reads an optional cover type from the configuration consequences, computes masses through
 * the secondary-section track and mass calculators, and derates the attraction force for the
 * configured air gap. If any step in that chain finds nothing, the result is a pair of nulls.
 * Equality and hashing cover the converter provider, id, dimension specs, inertia and consequences
 * by content, but not the database adapter. Segment calculation always yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Load.DomainServices.Interfaces;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
///     Generic information about linear motors.
/// </summary>
public class LinearMotorDataForMotionProfile : EqualityComparerBase<LinearMotorDataForMotionProfile>,
    IMotorDataForMotionProfile
{
    /// <summary>
    /// Database adapter for linear motors.
    /// </summary>
    private IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

    /// <summary>
    ///     Provides general information about the selected converter.
    /// </summary>
    private IConverterDataProvider ConverterDataProvider { get; }

    /// <summary>
    ///     Product data id.
    /// </summary>
    private LinearMotorProductDataId MotorProductDataId { get; }

    /// <summary>
    ///     Motor dimension specifications.
    /// </summary>
    private LinearMotorDimSpecs MotorDimSpecs { get; }

    /// <inheritdoc cref="IMotorDataForMotionProfile.MotorInertia" />
    public double? MotorInertia { get; }

    /// <inheritdoc cref="IMotorDataForMotionProfile.IsMotorSelected" />
    public bool IsMotorSelected { get; }

    /// <inheritdoc cref="IMotorDataForMotionProfile.IsGearedMotor" />
    public bool IsGearedMotor { get; }

    /// <inheritdoc cref="IMotorDataForMotionProfile.IsAdapterGearMotor" />
    public bool IsAdapterGearMotor { get; }

    /// <summary>
    ///     The config consequences.
    /// </summary>
    private IDictionary<string, object> ConfigConsequences { get; }

    /// <summary>
    ///     Initializes a new instance of the <see cref="LinearMotorDataForMotionProfile" /> class.
    /// </summary>
    /// <param name="dbAdapterForLinearMotors">Database adapter for linear motors</param>
    /// <param name="converterDataProvider">provides general information about the selected converter</param>
    /// <param name="motorProductDataId">Product data id.</param>
    /// <param name="motorDimSpecs">Motor dimension specifications.</param>
    public LinearMotorDataForMotionProfile(IDBAdapterForLinearMotors dbAdapterForLinearMotors,
        IConverterDataProvider converterDataProvider,
        LinearMotorProductDataId motorProductDataId,
        LinearMotorDimSpecs motorDimSpecs,
        double? motorInertia,
        IDictionary<string, object> configConsequences)
    {
        // Only the database adapter is checked here; every other argument is stored as given and
        // may be null.
        DbAdapterForLinearMotors = dbAdapterForLinearMotors;
        if (DbAdapterForLinearMotors == null)
        {
            throw new ArgumentNullException(nameof(dbAdapterForLinearMotors));
        }

        ConverterDataProvider = converterDataProvider;
        MotorProductDataId = motorProductDataId;
        MotorDimSpecs = motorDimSpecs;
        MotorInertia = motorInertia;
        // A motor counts as selected only when the product id exists and has a non-empty order
        // number, so a null id, a null order number or "" all give false; the flag is fixed at
        // construction.
        IsMotorSelected = !string.IsNullOrEmpty(MotorProductDataId?.OrderNumber);
        ConfigConsequences = configConsequences;
    }

    /// <inheritdoc cref="IMotorDataForMotionProfile.IsLinearMotor" />
    public bool IsLinearMotor => true; //always true in this class;

    /// <inheritdoc />
    public LinearMotorDataForMotionProfile Clone()
    {
        // The consequences go through CloneDictionary with identity selectors for keys and values;
        // a null dictionary stays null.
        var configConsequencesCopy =
            ConfigConsequences?.CloneDictionary(a => a, b => b);

        // The remaining members are passed on unchanged, and the new instance recomputes
        // IsMotorSelected from the same id.
        return new LinearMotorDataForMotionProfile(DbAdapterForLinearMotors,
            ConverterDataProvider,
            MotorProductDataId,
            MotorDimSpecs,
            MotorInertia,
            configConsequencesCopy);
    }

    /// <inheritdoc />
    IMotorDataForMotionProfile ICloneable<IMotorDataForMotionProfile>.Clone()
    {
        // Explicit interface implementation, so callers holding the interface get the same clone
        // as callers holding the class.
        return Clone();
    }

    #region IEquatable

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (!(obj is LinearMotorDataForMotionProfile other))
        {
            return false;
        }

        // The two-argument static Equals treats two nulls as equal and otherwise calls the
        // instance Equals of the first value.
        if (!Equals(ConverterDataProvider, other.ConverterDataProvider))
        {
            return false;
        }

        if (!Equals(MotorProductDataId, other.MotorProductDataId))
        {
            return false;
        }

        if (!Equals(MotorDimSpecs, other.MotorDimSpecs))
        {
            return false;
        }

        // Both inertias are boxed nullable doubles, so two nulls compare equal and a null never
        // equals a number.
        if (!Equals(MotorInertia, other.MotorInertia))
        {
            return false;
        }

        // Consequences are compared by content through the primary comparer, which also hashes
        // them in GetHashCode.
        if (!new PrimaryConsequenceDictionaryComparer().Equals(ConfigConsequences,
                other.ConfigConsequences))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the same members that Equals compares and hashes the consequences with the same
        // comparer, so objects that are equal also get equal hash codes.
        return HashCode.Combine(ConverterDataProvider, MotorProductDataId, MotorDimSpecs, MotorInertia,
            new PrimaryConsequenceDictionaryComparer().GetHashCode(ConfigConsequences));
    }

    #endregion

    /// <inheritdoc />
    public IEnumerable<SegmentLoadDataOnMotorOutput> CalculateMotorOutputSegments(IEnumerable<LoadSegment> loadSegments,
        double? additionalInertiaMotorSide)
    {
        // currently no calculation functionality exists for this sort of motors.

        return Enumerable.Empty<SegmentLoadDataOnMotorOutput>();
    }

    /// <inheritdoc />
    public (double? jMot, double? maxForceOrTorque) GetMotorValuesForLoadCalculation()
    {
        // Without dimension specs neither the product lookup nor the mass calculation can run.
        if (MotorDimSpecs == null)
        {
            return (null, null);
        }

        // The product lookup needs a voltage, so a missing converter or missing voltage data ends
        // with no values.
        double? terminalVoltage = GetTerminalVoltage();
        if (terminalVoltage == null)
        {
            return (null, null);
        }

        // Product data is selected by id, terminal voltage and dimension specs; a null result
        // means no matching motor.
        var productData = DbAdapterForLinearMotors.GetMotorByConditions(
            MotorProductDataId,
            terminalVoltage.Value,
            MotorDimSpecs);
        if (productData == null)
        {
            return (null, null);
        }

        // The cover type stays null when there are no consequences or the key is absent; a stored
        // value is converted with Convert.ToInt32, so a boxed number or numeric string both work.
        int? motorCoverType = null;
        if (ConfigConsequences?.ContainsKey(ConfigurationConsequenceList.CoverType) == true)
        {
            motorCoverType = Convert.ToInt32(ConfigConsequences[ConfigurationConsequenceList.CoverType]);
        }

        // Masses come from the product data; only the primary-part mass is returned, in the slot
        // named jMot.
        var linearMotorMasses = CalculateMasses(productData);
        // The nominal attraction force F_Attr is derated using the product's derating setting, the
        // catalogue air gap against the configured one, the cover offset and the optional cover
        // type.
        double maxAttractionForce = LinearMotorEnvironmentalAdjustments.GetAttractionForceDerated(
            productData.BasicData.DeratingAirGapAttractionForce,
            productData.OpData.F_Attr,
            productData.BasicData.AirGap,
            MotorDimSpecs.AirGap,
            productData.BasicData.AirGapOffsetCover,
            motorCoverType);

        return (linearMotorMasses.MassPrimary, maxAttractionForce);
    }

    private double? GetTerminalVoltage()
    {
        // Only the first relevant series counts; with an empty list the series id is null and is
        // still passed to the voltage lookup, while a null provider makes the whole result null.
        IReadOnlyList<ConverterSeriesInfo> relevantConverterSeriesInfos =
            ConverterDataProvider?.GetRelevantConverterSeriesInfos();
        int? converterSeriesId = relevantConverterSeriesInfos?.FirstOrDefault()?.SeriesId;
        var converterVoltageInfo =
            ConverterDataProvider?.GetVoltagesForConverterSeriesId(converterSeriesId);

        return converterVoltageInfo?.TerminalVoltage;
    }

    private LinearMotorMasses CalculateMasses(LinearMotorProductData primaryProductData)
    {
        // Both secondary parts are looked up by order numbers taken from the primary's basic data;
        // either may be missing and then contributes a length of 0.0 below.
        var secondSectionProductData =
            DbAdapterForLinearMotors.GetSecondaryPartByOrderNumber(
                primaryProductData?.BasicData?.SecondarySection);
        var secondSectionExtProductData =
            DbAdapterForLinearMotors.GetSecondaryPartByOrderNumber(
                primaryProductData?.BasicData?.SecondarySectionExt);

        // An unset traversing distance defaults to 1 before the number of secondary sections is
        // calculated.
        var trackCalculator = new
            Shared.Motor.DomainServices.MotorCalculationLinear.SecondarySectionTracksCalculator(
                MotorDimSpecs.MaxTraversingDistance ?? 1, MotorDimSpecs.SecondarySectionConfig,
                primaryProductData?.BasicData, secondSectionProductData?.Length ?? 0.0,
                secondSectionExtProductData?.Length ?? 0.0);
        // The section count is a double and feeds straight into the mass calculation.
        double numberOfSections = trackCalculator.CalculateNumberOfSections();

        // The mass calculator combines the precision-cooler flag, section count, primary basic and
        // water-cooling data and both secondary parts.
        var massCalculator = new Shared.Motor.DomainServices.MotorCalculationLinear.LinearMotorMassCalculator(
            MotorDimSpecs.PrecisionCoolerNeeded, numberOfSections, primaryProductData?.BasicData,
            primaryProductData?.WaterCoolingData,
            secondSectionProductData, secondSectionExtProductData);
        return massCalculator.CalculateMasses();
    }
}
