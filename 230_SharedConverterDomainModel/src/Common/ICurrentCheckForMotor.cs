using Shared.Common.DomainModel;

namespace Shared.Converter.DomainModel.Common;

/// <summary>
/// Result of checking a converter's currents against the motor's currents
/// (<see cref="StallCurrentCheck"/> for servo motors, <see cref="OverloadCurrentCheck"/> for induction motors).
/// </summary>
public interface ICurrentCheckForMotor : ICloneable<ICurrentCheckForMotor>
{
}
