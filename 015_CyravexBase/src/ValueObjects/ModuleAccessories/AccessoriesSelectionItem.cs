/*
 * Holds one accessory selection: accessory type, device type, catalog and accessory order numbers,
 * and free-form properties. The parameterless constructor leaves every collection null. The other
 * constructor requires a non-empty accessoryType, throwing ArgumentNullException for null or
 * empty, and starts all three collections empty.
 */
using System;
using System.Collections.Generic;

namespace Cyravex.Base.ValueObjects.ModuleAccessories;
public class AccessoriesSelectionItem
{
    public AccessoriesSelectionItem()
    {
    }

    public AccessoriesSelectionItem(string accessoryType, string deviceType)
    {
        if (string.IsNullOrEmpty(accessoryType))
        {
            throw new ArgumentNullException(nameof(accessoryType));
        }

        AccessoryType = accessoryType;
        DeviceType = deviceType;
        CatalogMlfbs = new List<string>();
        AccessoryMlfbs = new List<string>();
        Properties = new Dictionary<string, string>();
    }

    public IEnumerable<string> AccessoryMlfbs { get; set; }

    public string AccessoryType { get; private set; }
    public string DeviceType { get; }
    public IList<string> CatalogMlfbs { get; set; }
    public Dictionary<string, string> Properties { get; set; }

    public string SelectedGroupId { get; set; }
}
