/*
 * Holds the inputs for working out which cable connections are possible: the selected products at
 * both cable ends, whether the first and second direct measuring systems were created, and an
 * optional encoder evaluation. Instances cannot be changed after construction, are deep-copied by
 * Clone and compare by value.
 */
using System;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleConnections;

public class GetPossibleConnectionsInput : EqualityComparerBase<GetPossibleConnectionsInput>, ICloneable<GetPossibleConnectionsInput>
{
    public SelectedProductInfoAtCableEnds SelectedProductInfo { get; }

    public bool DirectMeasuringSystem1Created { get; }

    public bool DirectMeasuringSystem2Created { get; }

    public IEncoderEvaluation EncoderEvaluation { get; }

    public GetPossibleConnectionsInput(SelectedProductInfoAtCableEnds selectedProductInfo, bool directMeasuringSystem1Created, bool directMeasuringSystem2Created, IEncoderEvaluation encoderEvaluation)
    {
        // Rejecting null here lets Clone, Equals and GetHashCode use SelectedProductInfo without
        // null checks.
        SelectedProductInfo = selectedProductInfo ?? throw new ArgumentNullException(nameof(selectedProductInfo));
        DirectMeasuringSystem1Created = directMeasuringSystem1Created;
        DirectMeasuringSystem2Created = directMeasuringSystem2Created;
        // EncoderEvaluation may be null. The connection service then treats the encoder count per
        // axis as 0, so it offers no machine encoder connection.
        EncoderEvaluation = encoderEvaluation;
    }

    public GetPossibleConnectionsInput Clone()
    {
        // Only EncoderEvaluation uses the null-conditional operator, because it is the one
        // reference member that can be null.
        return new GetPossibleConnectionsInput(SelectedProductInfo.Clone(), DirectMeasuringSystem1Created, DirectMeasuringSystem2Created, EncoderEvaluation?.Clone());
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is null)
        {
            return false;
        }

        if (obj is not GetPossibleConnectionsInput other)
        {
            return false;
        }

        if (!SelectedProductInfo.Equals(other.SelectedProductInfo))
        {
            return false;
        }

        if (DirectMeasuringSystem1Created != other.DirectMeasuringSystem1Created)
        {
            return false;
        }

        if (DirectMeasuringSystem2Created != other.DirectMeasuringSystem2Created)
        {
            return false;
        }

        if (!Equals(EncoderEvaluation, other.EncoderEvaluation))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(SelectedProductInfo, DirectMeasuringSystem1Created, DirectMeasuringSystem2Created, EncoderEvaluation);
    }
}
