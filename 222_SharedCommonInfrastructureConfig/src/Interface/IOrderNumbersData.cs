using System.Collections.Generic;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface;

/// <summary>
/// Contains a sorted list with all OrderNumberData objects belonging to a config for secondary orderNumbers e.g.
/// Meant as SecondaryOrderNumbers for an UpgradeConfig
/// Order of OrderNumbers within the List is as defined with the CC0 import XML Definition.
/// Used within OrderNumberDefinition.
/// </summary>
public interface IOrderNumbersData
{
    bool Editable { get; set; }

    /// <summary>
    /// Id of the entry in this list treated as the primary order number.
    /// </summary>
    string PrimaryOrderNumberId { get; }

    string BaseTypeOrderNumber { get; }

    IOrderNumbers ConvertToOrderNumbers();

    /// <summary>
    /// Lookup is by the same id as OrderNumberDef; SetOrderNumber replaces the entry with that id.
    /// </summary>
    IOrderNumberData GetOrderNumber(string id);

    void SetOrderNumber(IOrderNumberData value);

    /// <summary>
    /// Yields entries in the order defined by the import definition, not in insertion order.
    /// </summary>
    IEnumerable<IOrderNumberData> EnumerateOrderNumbers();
}
