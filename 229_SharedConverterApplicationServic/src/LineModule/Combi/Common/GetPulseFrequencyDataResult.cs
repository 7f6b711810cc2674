using Siemens.Sizer.Significance;
using HashCode = System.HashCode;
using CombiSlotId = Shared.Converter.DomainModel.LineModule.Combi.CombiSlotId;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.ApplicationServices.LineModule.Combi.Common;

/// <summary>
/// Result for "GetPulseFrequencyData".
/// </summary>
public class GetPulseFrequencyDataResult : EqualityComparerBase<GetPulseFrequencyDataResult>, ICloneable<GetPulseFrequencyDataResult>
{
    /// <summary>
    /// Gets the motor module 1 pulse frequency data
    /// </summary>
    public PulseFrequencyData MotorModule1PulseFrequencyData { get; }

    /// <summary>
    /// Gets the motor module 2 pulse frequency data
    /// </summary>
    public PulseFrequencyData MotorModule2PulseFrequencyData { get; }

    /// <summary>
    /// Gets the motor module 3 pulse frequency data
    /// </summary>
    public PulseFrequencyData MotorModule3PulseFrequencyData { get; }

    /// <summary>
    /// Gets the motor module 4 pulse frequency data
    /// </summary>
    public PulseFrequencyData MotorModule4PulseFrequencyData { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="GetPulseFrequencyDataResult" /> class.
    /// </summary>
    /// <param name="motorModule1PulseFrequencyData">Motor module 1 pulse frequency data.</param>
    /// <param name="motorModule2PulseFrequencyData">Motor module 2 pulse frequency data.</param>
    /// <param name="motorModule3PulseFrequencyData">Motor module 3 pulse frequency data.</param>
    /// <param name="motorModule4PulseFrequencyData">Motor module 4 pulse frequency data.</param>
    public GetPulseFrequencyDataResult(
        PulseFrequencyData motorModule1PulseFrequencyData,
        PulseFrequencyData motorModule2PulseFrequencyData,
        PulseFrequencyData motorModule3PulseFrequencyData,
        PulseFrequencyData motorModule4PulseFrequencyData)
    {
        MotorModule1PulseFrequencyData = motorModule1PulseFrequencyData;
        MotorModule2PulseFrequencyData = motorModule2PulseFrequencyData;
        MotorModule3PulseFrequencyData = motorModule3PulseFrequencyData;
        MotorModule4PulseFrequencyData = motorModule4PulseFrequencyData;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public GetPulseFrequencyDataResult Clone()
    {
        // Each pulse frequency entry is cloned individually; CloneSafe is used because entries may
        // be null, as in Empty.
        return new GetPulseFrequencyDataResult(
            this.MotorModule1PulseFrequencyData.CloneSafe(),
            this.MotorModule2PulseFrequencyData.CloneSafe(),
            this.MotorModule3PulseFrequencyData.CloneSafe(),
            this.MotorModule4PulseFrequencyData.CloneSafe());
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

        // Instances are equal only when all four slot results are equal, including cases where
        // both are null.
        return obj is GetPulseFrequencyDataResult other &&
               MotorModule1PulseFrequencyData.ObjectsEqual(other.MotorModule1PulseFrequencyData) &&
               MotorModule2PulseFrequencyData.ObjectsEqual(other.MotorModule2PulseFrequencyData) &&
               MotorModule3PulseFrequencyData.ObjectsEqual(other.MotorModule3PulseFrequencyData) &&
               MotorModule4PulseFrequencyData.ObjectsEqual(other.MotorModule4PulseFrequencyData);
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // Null entries are allowed here, since HashCode.Combine hashes null as zero, and Empty has
        // four nulls.
        return HashCode.Combine(
            this.MotorModule1PulseFrequencyData,
            this.MotorModule2PulseFrequencyData,
            this.MotorModule3PulseFrequencyData,
            this.MotorModule4PulseFrequencyData);
    }

    /// <summary>
    /// Represents an empty <see cref="GetPulseFrequencyDataResult"/> data.
    /// </summary>
    public static readonly GetPulseFrequencyDataResult Empty =
        new GetPulseFrequencyDataResult(null, null, null, null);
}
