/*
 * Reports how many encoders a control unit handles: a fixed count given at construction, plus one
 * when the selected motor has its own encoder. EncoderCount is recomputed on every read, so it
 * follows later changes to the selected motor.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainServices;

public class EncoderProviderForCu : EqualityComparerBase<EncoderProviderForCu>, ICloneable<EncoderProviderForCu>, IEncoderProviderForCu
{
    private ISelectedMotorInfo SelectedMotorInfo { get; }
    private int EncoderCountDms { get; }

    public int EncoderCount => DetermineEncoderCount();

    public EncoderProviderForCu(ISelectedMotorInfo selectedMotorInfo, int encoderCountDms)
    {
        SelectedMotorInfo = selectedMotorInfo;
        EncoderCountDms = encoderCountDms;
    }

    private int DetermineEncoderCount()
    {
        var encoderCount = EncoderCountDms;
        // A null motor info counts as no encoder. Example: a fixed count of 2 and a motor encoder
        // type other than None or Unknown give 3.
        var encoderType = SelectedMotorInfo?.GetSelectedMotorEncoderType() ?? EncoderType.None;
        if (encoderType != EncoderType.None && encoderType != EncoderType.Unknown)
        {
            encoderCount += 1;
        }

        return encoderCount;
    }

    public EncoderProviderForCu Clone()
    {
        // The clone refers to the same motor info instance rather than a copy.
        return new EncoderProviderForCu(SelectedMotorInfo, EncoderCountDms);
    }

    IEncoderProviderForCu ICloneable<IEncoderProviderForCu>.Clone()
    {
        return Clone();
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (this == obj)
        {
            return true;
        }

        if (obj is not EncoderProviderForCu other)
        {
            return false;
        }

        // object.Equals lets two null motor infos compare equal.
        if (!object.Equals(SelectedMotorInfo, other.SelectedMotorInfo))
        {
            return false;
        }

        if (EncoderCountDms != other.EncoderCountDms)
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(SelectedMotorInfo, EncoderCountDms);
    }
}
