/*
 * Gives encoder count limits overall, for DQ and per axis, and whether DRIVE-CLiQ encoders are
 * allowed.
 */
using Shared.Common.DomainModel;

namespace Shared.Cable.DomainServices.Interfaces;

public interface IEncoderEvaluation: ICloneable<IEncoderEvaluation>
{
    int MaxCount();
    int MaxCountForDQ();
    int MaxCountPerAxis();
    bool DriveCliqEncoderAllowed();
}
