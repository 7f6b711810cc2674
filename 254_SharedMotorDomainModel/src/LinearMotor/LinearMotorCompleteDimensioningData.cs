/*
 * Bundles the full result of dimensioning one linear motor: product and adjusted data, sizing
 * results and status, the load envelope curve, load characteristics, braking checks, currents,
 * masses, installation dimensions and time curve infos. The object is immutable once built. Equals
 * checks every property through two private helpers so that each stays short. GetHashCode covers
 * the same fifteen properties. Clone copies the result objects and the curve, while product data,
 * adjusted data, load characteristics and braking check result are shared with the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.LinearMotor;

public class LinearMotorCompleteDimensioningData : EqualityComparerBase<LinearMotorCompleteDimensioningData>, ICloneable<LinearMotorCompleteDimensioningData>
{
    public LinearMotorProductData ProductData { get; }
    public LinearMotorDataAdjusted AdjustedData { get; }
    public LinearMotorDimensioningResults DimensioningResults { get; }
    public LinearMotorDimensioningStatus DimensioningStatus { get; }
    /// <summary>
    /// The curve is compared element by element in Equals and hashed per element in GetHashCode, so
    /// two distinct lists with equal points count as equal.
    /// </summary>
    public IReadOnlyList<CurvePoint2D> LoadEnvelopeCurve { get; }
    /// <summary>
    /// The three output frequencies are nullable and are compared with Compare.Double.IsEqual
    /// rather than ==.
    /// </summary>
    public double? RequiredOutputFrequency { get; }
    public double? MinimumOutputFrequency { get; }
    public double? MinimumConstantOutputFrequency { get; }
    public LinearMotorElectricalBrakingChecksResult ElectricalBrakingChecksResult { get; }
    public ILoadCharacteristics LoadCharacteristics { get; }
    public MotorCurrentsForLoads MotorCurrents { get; }
    public LinearMotorCurrentsAdjusted CurrentsAdjusted { get; }
    public LinearMotorMasses Masses { get; }
    public LinearMotorInstallationDimensions InstallationDimensions { get; }
    public TimeCurveInfos TimeCurveInfos { get; }
    
    public LinearMotorCompleteDimensioningData(LinearMotorProductData productData, LinearMotorDataAdjusted adjustedData, LinearMotorDimensioningResults dimensioningResults, LinearMotorDimensioningStatus dimensioningStatus, IReadOnlyList<CurvePoint2D> loadEnvelopeCurve, ILoadCharacteristics loadCharacteristics, LinearMotorElectricalBrakingChecksResult electricalBrakingChecksResult, MotorCurrentsForLoads motorCurrents, double? requiredOutputFrequency, double? minimumOutputFrequency, double? minimumConstantOutputFrequency, LinearMotorCurrentsAdjusted currentsAdjusted, LinearMotorMasses masses, LinearMotorInstallationDimensions installationDimensions, TimeCurveInfos timeCurveInfos)
    {
        ProductData = productData;
        AdjustedData = adjustedData;
        DimensioningResults = dimensioningResults;
        DimensioningStatus = dimensioningStatus;
        LoadEnvelopeCurve = loadEnvelopeCurve;
        LoadCharacteristics = loadCharacteristics;
        ElectricalBrakingChecksResult = electricalBrakingChecksResult;
        MotorCurrents = motorCurrents;
        RequiredOutputFrequency = requiredOutputFrequency;
        MinimumOutputFrequency = minimumOutputFrequency;
        MinimumConstantOutputFrequency = minimumConstantOutputFrequency;
        CurrentsAdjusted = currentsAdjusted;
        Masses = masses;
        InstallationDimensions = installationDimensions;
        TimeCurveInfos = timeCurveInfos;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not LinearMotorCompleteDimensioningData toCompare)
        {
            return false;
        }

        // Part one runs first and covers the product, adjusted and result data, the envelope
        // curve, load characteristics, braking checks, motor currents and the required frequency.
        // Part two covers the rest, and the first mismatch in either part ends the check.
        if (!EqualsPartOne(toCompare))
        {
            return false;
        }

        if (!EqualsPartTwo(toCompare))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Checks the two minimum frequencies, the adjusted currents, masses, installation dimensions
    /// and time curve infos, each through its own Equals.
    /// </summary>
    private bool EqualsPartTwo(LinearMotorCompleteDimensioningData toCompare)
    {
        if (!Compare.Double.IsEqual(this.MinimumOutputFrequency, toCompare.MinimumOutputFrequency))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.MinimumConstantOutputFrequency, toCompare.MinimumConstantOutputFrequency))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorCurrentsAdjusted>.Default.Equals(this.CurrentsAdjusted, toCompare.CurrentsAdjusted))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorMasses>.Default.Equals(this.Masses, toCompare.Masses))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorInstallationDimensions>.Default.Equals(this.InstallationDimensions, toCompare.InstallationDimensions))
        {
            return false;
        }

        if (!EqualityComparer<TimeCurveInfos>.Default.Equals(this.TimeCurveInfos, toCompare.TimeCurveInfos))
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// The default comparer handles nulls on either side, but the envelope curve goes through
    /// SequenceEqualSafe instead, so its null handling rests on that helper.
    /// </summary>
    private bool EqualsPartOne(LinearMotorCompleteDimensioningData toCompare)
    {
        if (!EqualityComparer<LinearMotorProductData>.Default.Equals(this.ProductData, toCompare.ProductData))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorDataAdjusted>.Default.Equals(this.AdjustedData, toCompare.AdjustedData))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorDimensioningResults>.Default.Equals(this.DimensioningResults, toCompare.DimensioningResults))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorDimensioningStatus>.Default.Equals(this.DimensioningStatus, toCompare.DimensioningStatus))
        {
            return false;
        }

        // Compares the curves point by point in order, so the same points in a different order
        // make the objects unequal.
        if (!this.LoadEnvelopeCurve.SequenceEqualSafe(toCompare.LoadEnvelopeCurve))
        {
            return false;
        }

        if (!EqualityComparer<ILoadCharacteristics>.Default.Equals(this.LoadCharacteristics, toCompare.LoadCharacteristics))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorElectricalBrakingChecksResult>.Default.Equals(this.ElectricalBrakingChecksResult, toCompare.ElectricalBrakingChecksResult))
        {
            return false;
        }

        if (!EqualityComparer<MotorCurrentsForLoads>.Default.Equals(this.MotorCurrents, toCompare.MotorCurrents))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(this.RequiredOutputFrequency, toCompare.RequiredOutputFrequency))
        {
            return false;
        }
        return true;
    }

    public override int GetHashCode()
    {
        // An incremental HashCode is used because fifteen values exceed the eight that
        // HashCode.Combine accepts. Each property is added in the same order as the Equals checks.
        HashCode hashCode = new HashCode();
        hashCode.Add(ProductData);
        hashCode.Add(AdjustedData);
        hashCode.Add(DimensioningResults);
        hashCode.Add(DimensioningStatus);
        // Hashes the curve by content so that the hash stays in step with the element-wise
        // comparison in Equals.
        hashCode.Add(LoadEnvelopeCurve.GetEnumerableHashCode());
        hashCode.Add(LoadCharacteristics);
        hashCode.Add(ElectricalBrakingChecksResult);
        hashCode.Add(MotorCurrents);
        hashCode.Add(RequiredOutputFrequency);
        hashCode.Add(MinimumOutputFrequency);
        hashCode.Add(MinimumConstantOutputFrequency);
        hashCode.Add(CurrentsAdjusted);
        hashCode.Add(Masses);
        hashCode.Add(InstallationDimensions);
        hashCode.Add(TimeCurveInfos);
        return hashCode.ToHashCode();
    }
    
    public LinearMotorCompleteDimensioningData Clone()
    {
        // Several Clone calls run without null checks, so a null DimensioningResults,
        // DimensioningStatus, MotorCurrents, CurrentsAdjusted, Masses, InstallationDimensions or
        // TimeCurveInfos throws here. ToList first copies the read-only curve into a list so that
        // CloneList can clone its points.
        return new LinearMotorCompleteDimensioningData(ProductData, AdjustedData, DimensioningResults.Clone(), DimensioningStatus.Clone(), LoadEnvelopeCurve.ToList().CloneList(), LoadCharacteristics, ElectricalBrakingChecksResult, MotorCurrents.Clone(), RequiredOutputFrequency, MinimumOutputFrequency, MinimumConstantOutputFrequency, CurrentsAdjusted.Clone(), Masses.Clone(), InstallationDimensions.Clone(), TimeCurveInfos.Clone());
    }
}
