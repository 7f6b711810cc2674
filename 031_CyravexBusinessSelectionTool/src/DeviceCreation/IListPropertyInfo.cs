using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.DeviceCreation;

/// <summary>
///     Specifies info about one of the properties of the SelectionTool, which is available in list form for selection.
/// </summary>
public interface IListPropertyInfo : IPropertyInfo
{
    /// <summary>
    ///     All available values for this property.
    /// </summary>
    IList<ValueWithUnit> AvailableValues { get; }
}
