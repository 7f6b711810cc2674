using Shared.Common.DomainModel;

namespace Shared.CE.DomainServices.Interfaces;

/// <summary>
/// Gives the number of encoders an axis puts on its control unit.
/// </summary>
public interface IEncoderProviderForCu : ICloneable<IEncoderProviderForCu>
{
    int EncoderCount { get; }
}
