/*
 * Builds a text key from an article's equipment location, unit and label, which can be used to
 * compare articles for uniqueness. An accessory's key also includes its sub-label. A separate
 * check says whether all the identifier parts are filled with real values rather than
 * placeholders. Both methods read the same string properties through GetProperty and branch on
 * whether the article is an Accessory.
 */
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules;

internal static class EquipmentIdentifierRuleHelper
{
    private const string _equipmentLocationNone = "EquipmentLocation.None";
    private const string _equipmentUnitNone = "EquipmentUnit.None";

    /// <summary>
    /// Key made from both placeholders and an empty label:
    /// =EquipmentLocation.None+EquipmentUnit.None-.
    /// </summary>
    private static readonly string DefaultToBeIgnored = $"={_equipmentLocationNone}+{_equipmentUnitNone}-{string.Empty}";

    public static string? GetValueForUniqueComparision(IGraphElement article)
    {
        if (article.GetProperty("EquipmentLabel") is not string equipmentLabel || string.IsNullOrWhiteSpace(equipmentLabel)) { return null; }
        
        string? equipmentLocation = article.GetProperty("EquipmentLocation") as string;
        string? equipmentUnit = article.GetProperty("EquipmentUnit") as string;
        
        // When both location and unit are missing there is no key. When only one is missing it
        // gets its placeholder, so an empty location with unit U1 and label K1 gives
        // =EquipmentLocation.None+U1-K1.
        if (string.IsNullOrWhiteSpace(equipmentLocation) && string.IsNullOrWhiteSpace(equipmentUnit)) { return null; }

        if (string.IsNullOrWhiteSpace(equipmentLocation)) { equipmentLocation = _equipmentLocationNone; }
        if (string.IsNullOrWhiteSpace(equipmentUnit)) { equipmentUnit = _equipmentUnitNone; }
        
        var equipmentIdentifier = $"={equipmentLocation}+{equipmentUnit}-{equipmentLabel}";

        // An accessory returns null unless it also has a sub-label. Other articles get null only
        // when their key matches DefaultToBeIgnored.
        return article switch
        {
            Accessory accessory => GetAccessoryValueForUniqueComparision(accessory, equipmentIdentifier),
            _ => equipmentIdentifier.Equals(DefaultToBeIgnored) ? null : equipmentIdentifier
        };
    }
    
    public static bool HasCompleteEquipmentIdentifier(IGraphElement article)
    {
        var equipmentLabel = article.GetProperty("EquipmentLabel") as string;
        var equipmentLocation = article.GetProperty("EquipmentLocation") as string;
        var equipmentUnit = article.GetProperty("EquipmentUnit") as string;

        // IsNullOrEmpty counts a whitespace-only value as present, unlike the whitespace checks in
        // GetValueForUniqueComparision. The placeholder strings count as missing.
        var isEquipmentLabelInvalid = string.IsNullOrEmpty(equipmentLabel);
        var isEquipmentLocationInvalid = string.IsNullOrEmpty(equipmentLocation) || 
                                         equipmentLocation.Equals(_equipmentLocationNone);
        var isEquipmentUnitInvalid = string.IsNullOrEmpty(equipmentUnit) || 
                                     equipmentUnit.Equals(_equipmentUnitNone);
        var isEquipmentIdentifierValid = !isEquipmentLabelInvalid && !isEquipmentLocationInvalid && !isEquipmentUnitInvalid;
        
        return article switch
        {
            Accessory accessory => isEquipmentIdentifierValid && !IsSubLabelInvalid(accessory),
            _ => isEquipmentIdentifierValid
        };
    }
    
    private static string? GetAccessoryValueForUniqueComparision(IGraphElement accessory, string equipmentIdentifier)
    {
        if (accessory.GetProperty("EquipmentSubLabel") is not string subLabel || string.IsNullOrWhiteSpace(subLabel)) { return null; }

        // An "=" is put in front of an identifier that already starts with "=", so =L+U-K with
        // sub-label S gives ==L+U-K-S.
        var accessoryEquipmentIdentifier = $"={equipmentIdentifier}-{subLabel}";

        return accessoryEquipmentIdentifier.Equals($"{DefaultToBeIgnored}-{string.Empty}") ? null : accessoryEquipmentIdentifier;
    }
    
    private static bool IsSubLabelInvalid(IGraphElement accessory)
    {
        return string.IsNullOrEmpty(accessory.GetProperty("EquipmentSubLabel") as string);
    }
}
