/*
 * Combines two independent calculators into one immutable result. The job runs the dimensioning
 * load-cycle calculator and the electrical braking ramp calculator, each only when present. It
 * pairs the produced load cycle with the braking effect. The result supports cloning and value
 * equality. SS_CreateLoadCycle4Dimensioning hands the job to ServiceBaseEx at normal priority with
 * a cache size of 10.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Load.DomainModel;
using System;
using System.Threading;

namespace Shared.Load.ApplicationServices.LoadCycle.SS_CreateLoadCycle4Dimensioning;


/// <inheritdoc />
public class CreateLoadCycle4DimensioningResult : ICloneable<CreateLoadCycle4DimensioningResult>, IEquatable<CreateLoadCycle4DimensioningResult>
{
    /// <summary>
    /// Getter-only: both properties are fixed by the constructor, and Clone builds a new instance
    /// instead of mutating one.
    /// </summary>
    public LoadCycle4Dimensioning? LoadCycle4Dimensioning { get; }

    public double? ElectricalBrakingTorque { get; }

    public CreateLoadCycle4DimensioningResult(LoadCycle4Dimensioning? loadCycle4Dimensioning, double? electricalBrakingTorque)
    {
        LoadCycle4Dimensioning = loadCycle4Dimensioning; 
        ElectricalBrakingTorque = electricalBrakingTorque;
    }

    public CreateLoadCycle4DimensioningResult Clone()
    {
        // The load cycle is cloned through its own Clone, while the nullable double is copied by
        // value; a null load cycle stays null.
        return new CreateLoadCycle4DimensioningResult(
            LoadCycle4Dimensioning?.Clone(),
            ElectricalBrakingTorque);
    }

    public override bool Equals(object? obj)
    {
        if(obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // An object of another type becomes null through 'as', so the typed overload returns
        // false.
        return Equals(obj as CreateLoadCycle4DimensioningResult);
    }

    public bool Equals(CreateLoadCycle4DimensioningResult? other)
    {
        // The load cycle is compared with ObjectsEqual and the torque with Compare.Double.IsEqual
        // rather than ==. Both must match, and a null other is never equal.
        return other != null && 
            LoadCycle4Dimensioning.ObjectsEqual(other.LoadCycle4Dimensioning) 
            && Siemens.Sizer.Significance.Compare.Double.IsEqual(ElectricalBrakingTorque, other.ElectricalBrakingTorque);
    }

    public override int GetHashCode()
    {
        // Combines the load cycle's own hash with the torque value.
        var hashCode = new HashCode();
        hashCode.Add(LoadCycle4Dimensioning);
        hashCode.Add(ElectricalBrakingTorque);
        return hashCode.ToHashCode();
    }
}

/// <inheritdoc />
public class CreateLoadCycle4DimensioningServiceJob : ServiceJobExBase<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>
{
    /// <inheritdoc />
    public CreateLoadCycle4DimensioningServiceJob(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure)
    {
    }

    /// <inheritdoc />
    public override CreateLoadCycle4DimensioningResult Execute(CreateLoadCycle4DimensioningInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        // When input or the calculator is null, Calculate is not called and lcOutput is null.
        LoadCycle4DimensioningValidationResult? lcOutput = input?.LoadCycle4DimensioningCalculator?.Calculate();
        // Runs whether or not the first calculator was present; the two results do not depend on
        // each other.
        DomainModel.MotionProfile.ElectricalBrake.ElectricalBrakingRampValidationResult? lbOuput = input?.ElectricalBrakingRampCalculator?.Calculate();

        // Either part may be null. If both calculators are missing, the result holds two nulls
        // rather than signalling an error.
        return new CreateLoadCycle4DimensioningResult(lcOutput?.LoadCycle4Dimensioning, lbOuput?.BrakingEffect);
    }

}


/// <inheritdoc />
public sealed class SS_CreateLoadCycle4Dimensioning : ServiceBaseEx<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult>
{
    /// <summary>
    /// Passed to ServiceBaseEx as its maximum request cache size, with TaskPriority.Normal.
    /// </summary>
    const uint MaxRequestCacheSize = 10;

    /// <inheritdoc />
    public SS_CreateLoadCycle4Dimensioning(IServiceJobEx<CreateLoadCycle4DimensioningInput, CreateLoadCycle4DimensioningResult> serviceJob, IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Normal, MaxRequestCacheSize)
    {
    }
}
