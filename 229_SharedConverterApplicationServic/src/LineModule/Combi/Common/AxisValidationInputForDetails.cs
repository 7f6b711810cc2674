using Shared.Converter.DomainModel.LineModule.Combi;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.Common;

/// <summary>
/// Input for AxisValidation...allocation table (drive) or LM and drive
/// </summary>
public class AxisValidationInputForDetails :
    EqualityComparerBase<AxisValidationInput>,
    ICloneable<AxisValidationInputForDetails>
{
    /// <summary>
    /// Gets the axis inputs; none elements in the key means the power unit, just expansion axis have indexes in key
    /// </summary>
    public IDictionary<CombiSlotId, CombiMotorModuleDetailsInput> InternalAxes { get; }

    /// <summary>
    /// Dictionary of expansion axes, with <see cref="CombiSlotId"/> as key and <see cref="MotorModuleCalculationsInput"/> as value.
    /// </summary>
    public IDictionary<CombiSlotId, MotorModuleCalculationsInput> ExpansionAxes { get; }

    /// <summary>
    /// Gets the CPU pulse frequency limit for converter.
    /// </summary>
    public ICpuPulseFrequencyLimitForConverter CpuPulseFrequencyLimitForConverter { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AxisValidationInputForDetails" /> class.
    /// </summary>
    /// <param name="internalAxes">The command internal axes.</param>
    /// <param name="expansionAxes">The drive axes.</param>
    /// <param name="cpuPulseFrequencyLimitForConverter">The CPU pulse frequency limit for converter.</param>
    public AxisValidationInputForDetails(
        IDictionary<CombiSlotId, CombiMotorModuleDetailsInput> internalAxes,
        IDictionary<CombiSlotId, MotorModuleCalculationsInput> expansionAxes,
        ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimitForConverter)
    {
        // Dictionaries are stored as given, so later changes by the caller show through this
        // instance.
        InternalAxes = internalAxes;
        ExpansionAxes = expansionAxes;
        CpuPulseFrequencyLimitForConverter = cpuPulseFrequencyLimitForConverter;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public AxisValidationInputForDetails Clone()
    {
        // Deep copy: keys and values of both dictionaries are cloned. It throws if either
        // dictionary is null, unlike the extension method above, which accepts them.
        return new AxisValidationInputForDetails(
            InternalAxes.CloneDictionary(x => x.Clone(), y => y.Clone()),
            ExpansionAxes.CloneDictionary(x => x.Clone(), y => y.Clone()),
            CpuPulseFrequencyLimitForConverter.CloneSafe());
    }

    /// <summary>
    /// Determines whether the specified <see cref="object">object</see>, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object">object</see> to compare with the current object.</param>
    /// <returns>
    /// <c>true</c> if the specified <see cref="object">object</see> is equal to this instance;
    /// otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj is not AxisValidationInputForDetails other)
            return false;

        // Dictionary comparison is by sequence, so equal contents in a different enumeration order
        // may compare unequal.
        if (!InternalAxes.SequenceEqualSafe(other.InternalAxes))
            return false;

        if (!ExpansionAxes.SequenceEqualSafe(other.ExpansionAxes))
            return false;

        if (!CpuPulseFrequencyLimitForConverter.ObjectsEqual(other.CpuPulseFrequencyLimitForConverter))
            return false;

        return true;
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash uses the limit object's own hash, while Equals uses ObjectsEqual; both must
        // agree for use as a key.
        return System.HashCode.Combine(
            InternalAxes.GetEnumerableHashCode(),
            ExpansionAxes.GetEnumerableHashCode(),
            CpuPulseFrequencyLimitForConverter);
    }
}
