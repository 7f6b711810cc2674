using Shared.Common.DomainModel;

namespace Shared.Converter.DomainServices.Interfaces.LineModule;

/// <summary>
/// Defines the behavior to access cable data
/// </summary>
public interface ICableDataForLineModule : ICloneable<ICableDataForLineModule>
{
    /// <summary>
    /// Returns the effective length, not the raw cable length. The unit is defined by the
    /// implementation.
    /// </summary>
    double GetEffectivePowerCableLength();
}
