namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

/// <summary>
///     Accessory from the solution graph.
/// </summary>
public interface IAccessory : IIdentifiable, IEquipmentIdentifierItem
{
    /// <summary>
    ///     Returns whether <paramref name="deviceTypeId" /> matches the device type ID of the original device this accessory
    ///     was made for.
    /// </summary>
    /// <param name="deviceTypeId">The device type ID to check.</param>
    /// <returns>True if the accessory was created for that device type, false if not.</returns>
    bool IsMemberOfDeviceType(string deviceTypeId);

    /// <summary>
    /// Only a proposed quantity. There is no setter, so it cannot change through this interface.
    /// </summary>
    int ProposedOrderQuantity { get; }
}
