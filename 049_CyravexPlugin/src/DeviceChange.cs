using Cyravex.Shared;
using JetBrains.Annotations;

namespace Cyravex.Plugin;

/// <summary>
/// Represents a modified property value on a device
/// </summary>
[PublicAPI]
public class DeviceChange : GraphElementChange
{
    /// <inheritdoc />
    internal DeviceChange(IReadOnlyAccessor element, string propertyName) : base(element, propertyName)
    {
    }

    /// <summary>
    /// Returns the changed device
    /// </summary>
    public IReadOnlyDevice? Device => Element as IReadOnlyDevice;
}
