using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Double = Siemens.Sizer.Significance.Compare.Double;


namespace Shared.Converter.DomainModel.Common.ProductData;

/// <summary>
/// Implements derating factors and the capacitor factor.
/// </summary>
[Serializable]
public class DeratingFactors : EqualityComparerBase<DeratingFactors>, ISerializable, ICloneable<DeratingFactors>
{
    /// <summary>
    /// Gets the continuous current factor.
    /// </summary>
    /// <returns>The continuous current factor.</returns>
    public double Factor4Continuous { get; }

    /// <summary>
    /// Gets the maximum current factor.
    /// </summary>
    /// <returns>The maximum current factor.</returns>
    public double Factor4Max { get; }

    /// <summary>
    /// Gets the capacitor factor.
    /// Power = Factor * RatedPower
    /// </summary>
    public double PowerDeratingFactor { get; }

    /// <summary>
    /// Gets the current factor from ambient conditions.
    /// </summary>
    public double Factor4CurrentFromAmbientConditions { get; }

    /// <summary>
    /// Gets the factor from IGBT conditions.
    /// </summary>
    public double Factor4IGBT { get; }

    /// <summary>
    /// Gets the factor from Line Voltage conditions.
    /// </summary>
    public double Factor4LineVoltage { get; }

    /// <summary>
    /// Current Factor which comes from the DriveLineUp behind the converter 
    /// </summary>
    public double Factor4MaxDriveLineUp { get; }

    /// <summary>
    /// Factor because of restricted Braking Chopper
    /// </summary>
    public double Factor4BrakingChopper { get; }


    /// <summary>
    /// Is the factor restricted?
    /// </summary>
    public bool IsFactorRestricted { get; }

    /// <summary>
    /// Gets the reason for derating.
    /// </summary>
    public DeratingReason Reason { get; }


    /// <summary>
    /// Initializes a new instance of the <see cref="DeratingFactors"/> class.
    /// </summary>
    public DeratingFactors()
    {
        // Only five members are set here. The other factors keep the double default of 0, so an
        // instance from this constructor has every factor at 0, no restriction and Reason None.
        this.Factor4Continuous = 0;
        this.Factor4Max = 0;
        this.PowerDeratingFactor = 0;
        this.IsFactorRestricted = false;
        this.Reason = DeratingReason.None;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="DeratingFactors"/> class.
    /// </summary>
    /// <param name="factor4Continuous">The current factor for allowed continuous current.</param>
    /// <param name="factor4Max">The current factor for allowed maximum current.</param>
    /// <param name="powerDeratingFactor">The capacitor factor.</param>
    /// <param name="factor4CurrentFromAmbientConditions">The current factor because of ambient conditions.</param>
    /// <param name="factor4IGBT">The current factor because of IGBT conditions.</param>
    /// <param name="factor4LineVoltage">The current factor because of line voltage conditions.</param>
    /// <param name="factor4MaxDriveLineUp">The current factor because of Drive Line Up behind the converter.</param>
    /// <param name="factor4BrakingChopper">The current factor because of Braking Chopper.</param>
    /// <param name="isFactorRestricted">Is the factor restricted?</param>
    /// <param name="deratingReason">The reason for derating.</param>
    public DeratingFactors(double factor4Continuous,
                           double factor4Max,
                           double powerDeratingFactor,
                           double factor4CurrentFromAmbientConditions,
                           double factor4IGBT,
                           double factor4LineVoltage,
                           double factor4MaxDriveLineUp,
                           double factor4BrakingChopper,
                           bool isFactorRestricted,
                           DeratingReason deratingReason)
    {
        // The values are stored as given. Nothing checks that a factor is positive or lies within
        // any range.
        this.Factor4Continuous = factor4Continuous;
        this.Factor4Max = factor4Max;
        this.PowerDeratingFactor = powerDeratingFactor;
        this.Factor4CurrentFromAmbientConditions = factor4CurrentFromAmbientConditions;
        this.Factor4IGBT = factor4IGBT;
        this.Factor4LineVoltage = factor4LineVoltage;
        this.Factor4MaxDriveLineUp = factor4MaxDriveLineUp;
        this.Factor4BrakingChopper = factor4BrakingChopper;
        this.IsFactorRestricted = isFactorRestricted;
        this.Reason = deratingReason;
    }

    /// <summary>
    /// Deserialization constructor. Every double and the bool must be present under its name, or
    /// GetValue throws. Only Reason may be missing.
    /// </summary>
    [SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = "<Pending>")]
    public DeratingFactors(SerializationInfo info, StreamingContext context)
    {
        // Each key string must match the name written in GetObjectData. Renaming a property
        // without keeping its key breaks reading of stored data.
        this.Factor4Continuous = (double)info.GetValue("Factor4Continuous", typeof(double));
        this.Factor4Max = (double)info.GetValue("Factor4Max", typeof(double));
        this.PowerDeratingFactor = (double)info.GetValue("PowerDeratingFactor", typeof(double));
        this.Factor4CurrentFromAmbientConditions = (double)info.GetValue("Factor4CurrentFromAmbientConditions", typeof(double));
        this.Factor4IGBT = (double)info.GetValue("Factor4IGBT", typeof(double));
        this.Factor4LineVoltage = (double)info.GetValue("Factor4LineVoltage", typeof(double));
        this.Factor4MaxDriveLineUp = (double)info.GetValue("Factor4MaxDriveLineUp", typeof(double));
        this.Factor4BrakingChopper = (double)info.GetValue("Factor4BrakingChopper", typeof(double));
        this.IsFactorRestricted = (bool)info.GetValue("IsFactorRestricted", typeof(bool));
        // Reason is read through a lookup, so data written without a Reason entry still loads,
        // with Reason set to None.
        this.Reason = this.GetDeratingReason(info);
    }

    #region Implement ICloneable<DeratingFactors>
    /// <summary>
    /// All members are values, so the copy is independent of this instance and equals it.
    /// </summary>
    public DeratingFactors Clone()
    {
        return new DeratingFactors(
                                    this.Factor4Continuous,
                                    this.Factor4Max,
                                    this.PowerDeratingFactor,
                                    this.Factor4CurrentFromAmbientConditions,
                                    this.Factor4IGBT,
                                    this.Factor4LineVoltage,
                                    this.Factor4MaxDriveLineUp,
                                    this.Factor4BrakingChopper,
                                    this.IsFactorRestricted,
                                    this.Reason);
    }
    #endregion

    #region Overrides PropertyModel

    /// <summary>
    /// The eight factors are compared within tolerance. IsFactorRestricted and Reason must match
    /// exactly.
    /// </summary>
    public override bool Equals(object obj)
    {
        // Check for null and compare run-time types.
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj is not DeratingFactors)
        {
            return false;
        }
        var other = obj as DeratingFactors;
        if (!Double.IsEqual(this.Factor4Continuous, other.Factor4Continuous))
        {
            return false;
        }
        if (!Double.IsEqual(this.Factor4Max, other.Factor4Max))
        {
            return false;
        }
        if (!Double.IsEqual(this.PowerDeratingFactor, other.PowerDeratingFactor))
        {
            return false;
        }
        if (!Double.IsEqual(this.Factor4CurrentFromAmbientConditions, other.Factor4CurrentFromAmbientConditions))
        {
            return false;
        }
        if (!Double.IsEqual(this.Factor4IGBT, other.Factor4IGBT))
        {
            return false;
        }
        if (!Double.IsEqual(this.Factor4LineVoltage, other.Factor4LineVoltage))
        {
            return false;
        }
        if (!Double.IsEqual(this.Factor4MaxDriveLineUp, other.Factor4MaxDriveLineUp))
        {
            return false;
        }
        if (!Double.IsEqual(this.Factor4BrakingChopper, other.Factor4BrakingChopper))
        {
            return false;
        }
        if (this.IsFactorRestricted != other.IsFactorRestricted)
        {
            return false;
        }
        // Reason is checked last and compared exactly as an enum value.
        return this.Reason == other.Reason;
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(this.Factor4Continuous);
        hashCode.Add(this.Factor4Max);
        hashCode.Add(this.PowerDeratingFactor);
        hashCode.Add(this.Factor4CurrentFromAmbientConditions);
        hashCode.Add(this.Factor4IGBT);
        hashCode.Add(this.Factor4LineVoltage);
        hashCode.Add(this.Factor4MaxDriveLineUp);
        hashCode.Add(this.Factor4BrakingChopper);
        hashCode.Add(this.IsFactorRestricted);
        hashCode.Add(this.Reason);
        return hashCode.ToHashCode();
    }
    #endregion

    #region Implements ISerializable

    /// <summary>
    /// Each value is written under the name of its property. These names are the contract with the
    /// deserialization constructor and must stay in step with it.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info", "serialization info is null");
        }
        info.AddValue("Factor4Continuous", this.Factor4Continuous, typeof(double));
        info.AddValue("Factor4Max", this.Factor4Max, typeof(double));
        info.AddValue("PowerDeratingFactor", this.PowerDeratingFactor, typeof(double));
        info.AddValue("Factor4CurrentFromAmbientConditions", this.Factor4CurrentFromAmbientConditions, typeof(double));
        info.AddValue("Factor4IGBT", this.Factor4IGBT, typeof(double));
        info.AddValue("Factor4LineVoltage", this.Factor4LineVoltage, typeof(double));
        info.AddValue("Factor4MaxDriveLineUp", this.Factor4MaxDriveLineUp, typeof(double));
        info.AddValue("Factor4BrakingChopper", this.Factor4BrakingChopper, typeof(double));
        info.AddValue("IsFactorRestricted", this.IsFactorRestricted, typeof(bool));
        // Reason is stored with its enum type, so it reads back as a DeratingReason.
        info.AddValue("Reason", this.Reason, this.Reason.GetType());
    }

    /// <summary>
    /// GetValue throws when a name is absent, so this scans the entries first. It returns None when
    /// no Reason entry exists.
    /// </summary>
    private DeratingReason GetDeratingReason(SerializationInfo info)
    {
        DeratingReason deratingReason = DeratingReason.None;
        var entries = info.GetEnumerator();
        while (entries.MoveNext())
        {
            if (entries.Current.Name == "Reason")
            {
                // Reason has not been assigned yet, but GetType on its default value still yields
                // the DeratingReason enum type that GetValue needs.
                deratingReason = (DeratingReason)info.GetValue("Reason", this.Reason.GetType());

            }
        }
        return deratingReason;
    }

    #endregion

}
