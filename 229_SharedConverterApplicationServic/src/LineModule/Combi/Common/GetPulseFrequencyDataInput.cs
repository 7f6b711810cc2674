using HashCode = System.HashCode;
using CombiSlotId = Shared.Converter.DomainModel.LineModule.Combi.CombiSlotId;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.Common;

/// <summary>
/// Input for "GetPulseFrequencyDataInput".
/// </summary>
public class GetPulseFrequencyDataInput : EqualityComparerBase<GetPulseFrequencyDataInput>, ICloneable<GetPulseFrequencyDataInput>
{
    /// <summary>
    /// Gets the motor module 1 data
    /// </summary>
    public MotorModuleDataInput MotorModule1Data { get; }

    /// <summary>
    /// Gets the motor module 2 data
    /// </summary>
    public MotorModuleDataInput MotorModule2Data { get; }

    /// <summary>
    /// Gets the motor module 3 data
    /// </summary>
    public MotorModuleDataInput MotorModule3Data { get; }

    /// <summary>
    /// Gets the motor module 4 data
    /// </summary>
    public MotorModuleDataInput MotorModule4Data { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="GetPulseFrequencyDataInput" /> class.
    /// </summary>
    /// <param name="motorModule1Data">Motor module 1 data.</param>
    /// <param name="motorModule2Data">Motor module 2 data.</param>
    /// <param name="motorModule3Data">Motor module 3 data.</param>
    /// <param name="motorModule4Data">Motor module 4 data.</param>
    public GetPulseFrequencyDataInput(
        MotorModuleDataInput motorModule1Data,
        MotorModuleDataInput motorModule2Data,
        MotorModuleDataInput motorModule3Data,
        MotorModuleDataInput motorModule4Data)
    {
        MotorModule1Data = motorModule1Data;
        MotorModule2Data = motorModule2Data;
        MotorModule3Data = motorModule3Data;
        MotorModule4Data = motorModule4Data;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public GetPulseFrequencyDataInput Clone()
    {
        // Shallow copy: the motor module inputs are shared, not cloned, unlike the result type's
        // Clone.
        return new GetPulseFrequencyDataInput(
            this.MotorModule1Data,
            this.MotorModule2Data,
            this.MotorModule3Data,
            this.MotorModule4Data);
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

        // All four modules must match; a null module is passed to ObjectsEqual as is.
        return obj is GetPulseFrequencyDataInput other &&
               MotorModule1Data.ObjectsEqual(other.MotorModule1Data) &&
               MotorModule2Data.ObjectsEqual(other.MotorModule2Data) &&
               MotorModule3Data.ObjectsEqual(other.MotorModule3Data) &&
               MotorModule4Data.ObjectsEqual(other.MotorModule4Data);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // Relies on MotorModuleDataInput's value hash so that equal inputs hash the same.
        return HashCode.Combine(
            this.MotorModule1Data,
            this.MotorModule2Data,
            this.MotorModule3Data,
            this.MotorModule4Data);
    }
}
