using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.DeviceCreation;

/// <summary>
///     Specifies info about one of the properties of the SelectionTool.
/// </summary>
public interface IPropertyInfo
{
    /// <summary>
    ///     The property's value.
    /// </summary>
    ValueWithUnit Value { get; set; }

    /// <summary>
    /// The property's filter id, expected to be one of the PropertyInfoIds strings.
    /// </summary>
    string GetId();
}
