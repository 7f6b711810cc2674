/*
 * Reads and writes selections in a configurator graph by walking named children. Two pages are
 * used: "DevicePage" and "AccessoryPage". On the device page, a device composition holds a
 * "Device" option and an "InterfaceList". Each interface element holds an "AntennaList", and each
 * antenna element carries an "Antenna" option plus cable and bushing options. Downward getters
 * chain GetChild calls from a page or composition, and the upward getters chain GetParent calls
 * back to the interface or device. Writes are SetAccessories, which rebuilds an accessory list
 * through the core, and UpdateAntennaAccessoryValues, which copies missing antenna options from
 * one model into another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

/// <summary>
/// Helper class for accessing elements in the iwlan configurator structure.
/// </summary>
public static class IwlanStructureHelper
{
    /// <summary>
    /// Reads the "AntennaConnectionCountWarning" boolean option that sits directly on "DevicePage".
    /// </summary>
    public static UserSelectionConfiguratorOptionalBool AntennaConnectionCountWarning(IGraph model)
    {
        return UserSelectionStructureHelper.GetBoolOnPage(model, "DevicePage", "AntennaConnectionCountWarning");
    }

    /// <summary>
    /// Returns a Tuple for every Accessory. The first item="mlfb-Option", the second item ="quantity-iwlan-accessory".
    /// </summary>
    /// <param name="model">The model.</param>
    /// <param name="parentComposition">The parent composition.</param>
    /// <returns>Tuples containing the accessory id and the quantity of the selected iwlan accessory.</returns>
    public static IEnumerable<Tuple<string, int>> GetAccessories(this IGraph model, UserSelectionConfiguratorComposition parentComposition)
    {
        // This is an iterator, so none of these lookups run until the caller enumerates the
        // result, and they run again on each enumeration.
        var accessoryList = GetAccessoryList(model, parentComposition);
        var children = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, accessoryList);
        foreach (var child in children)
        {
            var mlfbOption = GetAccessoryMlfbOption(model, child);
            var countOption = GetAccessoryCountOption(model, child);

            // Elements missing either value are skipped, so there can be fewer tuples than list
            // elements: with three elements where the second has an Mlfb but no Count, two tuples
            // come back.
            if (mlfbOption.HasValue && countOption.HasValue)
            {
                yield return new Tuple<string, int>(mlfbOption.Value, countOption.Value);
            }
        }
    }

    /// <summary>
    /// A direct cast: a missing child passes through as null, while a child of another option type
    /// throws InvalidCastException.
    /// </summary>
    private static UserSelectionConfiguratorOptionalInt GetAccessoryCountOption(IGraph model, UserSelectionConfiguratorListElement accessoryElement)
    {
        return (UserSelectionConfiguratorOptionalInt)UserSelectionConfiguratorHelper.GetChild(model, accessoryElement, "Count");
    }

    public static UserSelectionConfiguratorList GetAccessoryList(this IGraph model, UserSelectionConfiguratorComposition parentComposition)
    {
        return (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetChild(model, parentComposition, "AccessoryList");
    }

    private static UserSelectionConfiguratorOptionalString GetAccessoryMlfbOption(IGraph model, UserSelectionConfiguratorListElement accessoryElement)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, accessoryElement, "Mlfb");
    }
    
    /// <summary>
    /// Walks down the tree one level per call, from page to device composition to device option,
    /// then to the interface list and each interface's antenna list.
    /// </summary>
    public static List<UserSelectionConfiguratorListElement> GetAllAntennaCompositions(this IGraph model)
    {
        var devicePage = GetDevicePage(model);
        var deviceComposition = GetDeviceComposition(model, devicePage);
        var deviceOption = GetDeviceOption(model, deviceComposition);
        var interfaceList = GetInterfaceList(model, deviceOption);
        var interfaceElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, interfaceList).ToList();
        // Returns null, not an empty list, when there are no interfaces. With interfaces but no
        // antennas it returns an empty list, so callers must handle both results.
        if (!interfaceElements.Any())
        {
            return null;
        }

        var antennaElements = new List<UserSelectionConfiguratorListElement>();
        foreach (var interfaceElement in interfaceElements)
        {
            var antennaList = GetAntennaListOption(model, interfaceElement);
            // The result is flattened: all antennas of the first interface in list order, then
            // those of the second, and so on.
            antennaElements.AddRange(UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaList).ToList());
        }

        return antennaElements;
    }

    /// <summary>
    /// Passes the null from GetAllAntennaCompositions through unchanged. Otherwise it yields one
    /// "Antenna" option per antenna element, in the same flattened order.
    /// </summary>
    public static List<UserSelectionConfiguratorOptionalString> GetAllAntennaOption(this IGraph model)
    {
        var antennaCompositions = GetAllAntennaCompositions(model);
        if (antennaCompositions == null)
        {
            return null;
        }

        return antennaCompositions.Select(antennaComposition => GetAntennaOption(model, antennaComposition)).ToList();

    }

    /// <summary>
    /// A lazy counterpart of GetAllAntennaCompositions that starts from a given device option
    /// instead of the device page. When there are no interfaces it yields nothing rather than
    /// returning null.
    /// </summary>
    public static IEnumerable<UserSelectionConfiguratorComposition> GetAntennaElements(this IGraph model, UserSelectionConfiguratorOptionalString deviceOption)
    {
        foreach (var interfaceElement in GetInterfaces(model, deviceOption))
        {
            foreach (var antennaElement in GetAntennas(model, interfaceElement))
            {
                yield return antennaElement;
            }
        }
    }

    private static IEnumerable<UserSelectionConfiguratorListElement> GetAntennas(IGraph model, UserSelectionConfiguratorListElement interfaceElement)
    {
        var antennaList = GetAntennaListOption(model, interfaceElement);

        return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaList);
    }

    private static IEnumerable<UserSelectionConfiguratorListElement> GetInterfaces(IGraph model, UserSelectionConfiguratorOptionalString deviceOption)
    {
        var interfaceList = GetInterfaceList(model, deviceOption);

        return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, interfaceList);
    }
    
    /// <summary>
    /// Uses UserSelectionStructureHelper.GetChildList instead of the direct cast the other antenna
    /// getters use.
    /// </summary>
    public static UserSelectionConfiguratorList GetAntennaListOption(this IGraph model, UserSelectionConfiguratorListElement interfaceElement)
    {
        return UserSelectionStructureHelper.GetChildList(model, interfaceElement, "AntennaList");
    }
    
    public static UserSelectionConfiguratorOptionalString GetAntennaOption(this IGraph model, UserSelectionConfiguratorComposition antennaListElement)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, antennaListElement, "Antenna");
    }
    
    /// <summary>
    /// Reads the same "Count" and "Mlfb" child names as the accessory getters, but through the
    /// typed GetChildInt and GetChildString helpers rather than a cast.
    /// </summary>
    public static UserSelectionConfiguratorOptionalInt GetArticleCountOption(this IGraph model, UserSelectionConfiguratorListElement articleRow)
    {
        return UserSelectionStructureHelper.GetChildInt(model, articleRow, "Count");
    }

    public static UserSelectionConfiguratorOptionalString GetArticleMlfbOption(this IGraph model, UserSelectionConfiguratorListElement articleRow)
    {
        return UserSelectionStructureHelper.GetChildString(model, articleRow, "Mlfb");
    }

    /// <summary>
    /// Page-level getters such as this and the list getters below resolve their option by page and
    /// child name on every call, with nothing cached.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetTopologyInfoOptionFromPage(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "AccessoryPage", "TopologyInfoText");
    }
    
    /// <summary>
    /// Returns the list node itself; its rows are read with
    /// UserSelectionConfiguratorListHelper.GetOrderedChildren as elsewhere in this class.
    /// </summary>
    public static UserSelectionConfiguratorList GetCableAccessoryListFromPage(this IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "CableList");
    }

    public static UserSelectionConfiguratorOptionalString GetClientAntennaCableLengthOption(this IGraph model, UserSelectionConfiguratorComposition antennaComposition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, antennaComposition, "CableLengthClientAntenna");
    }

    public static UserSelectionConfiguratorOptionalString GetClientBushingAntennaCableLengthOption(this IGraph model, UserSelectionConfiguratorComposition antennaComposition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, antennaComposition, "CableLengthBushingAntenna");
    }
    
    public static UserSelectionConfiguratorOptionalString GetClientBushingCableLengthOption(this IGraph model, UserSelectionConfiguratorComposition antennaComposition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, antennaComposition, "CableLengthClientBushing");
    }

    public static UserSelectionConfiguratorOptionalString GetClientCabinetBushingLpCableLengthOption(this IGraph model, UserSelectionConfiguratorComposition antennaComposition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, antennaComposition, "CableLengthSsdLp");
    }

    /// <summary>
    /// This getter and the next return null for a null composition without consulting the graph;
    /// the cable-length getters pass the composition straight to GetChild.
    /// </summary>
    public static UserSelectionConfiguratorOptionalBool GetClientCabinetBushingOption(this IGraph model, UserSelectionConfiguratorComposition antennaComposition)
    {
        return antennaComposition == null
                   ? null
                   : (UserSelectionConfiguratorOptionalBool)UserSelectionConfiguratorHelper.GetChild(model, antennaComposition, "CabinetBushing");
    }

    public static UserSelectionConfiguratorOptionalBool GetClientIsPlacedOutsideOption(this IGraph model, UserSelectionConfiguratorComposition antennaComposition)
    {
        return antennaComposition == null
                   ? null
                   : (UserSelectionConfiguratorOptionalBool)UserSelectionConfiguratorHelper.GetChild(model, antennaComposition, "IsPlacedOutside");
    }

    public static UserSelectionConfiguratorOptionalString GetClientLpAntennaCableLengthOption(this IGraph model, UserSelectionConfiguratorComposition antennaComposition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, antennaComposition, "CableLengthLpAntenna");
    }

    public static UserSelectionConfiguratorOptionalString GetClientLpCableLengthOption(this IGraph model, UserSelectionConfiguratorComposition antennaComposition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, antennaComposition, "CableLengthClientLp");
    }
    
    public static UserSelectionConfiguratorComposition GetDeviceComposition(this IGraph model, UserSelectionConfiguratorComposition page)
    {
        return (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetChild(model, page, "DeviceComposition");
    }
    
    public static UserSelectionConfiguratorOptionalString GetDeviceOption(this IGraph model, UserSelectionConfiguratorComposition composition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, composition, "Device");
    }
    
    /// <summary>
    /// Climbs four parents: antenna element to antenna list, to interface element, to interface
    /// list, to device composition. It then takes that composition's "Device" child, reversing the
    /// downward path of GetAllAntennaCompositions.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetDeviceOptionForAntennaComposition(this IGraph model, UserSelectionConfiguratorComposition antennaListElement)
    {
        var antennaList = (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetParent(model, antennaListElement);
        var interfaceElement = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetParent(model, antennaList);
        var interfaceList = (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetParent(model, interfaceElement);
        var deviceComposition = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetParent(model, interfaceList);
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, deviceComposition, "Device");
    }

    public static UserSelectionConfiguratorComposition GetDevicePage(this IGraph model)
    {
        return UserSelectionStructureHelper.GetPage(model, "DevicePage");
    }

    /// <summary>
    /// Climbs three parents from the antenna option: its antenna list element, the antenna list,
    /// then the interface element that owns that list.
    /// </summary>
    public static UserSelectionConfiguratorListElement GetInterfaceElementForAntennaOption(this IGraph model, UserSelectionConfiguratorOptionalString antennaOption)
    {
        var antennaListElement = (UserSelectionConfiguratorListElement)UserSelectionConfiguratorHelper.GetParent(model, antennaOption);
        var antennaList = (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetParent(model, antennaListElement);
        return (UserSelectionConfiguratorListElement)UserSelectionConfiguratorHelper.GetParent(model, antennaList);
    }
    
    /// <summary>
    /// The interface list is a sibling of the device option: it goes up to the option's parent
    /// composition and then down to "InterfaceList".
    /// </summary>
    public static UserSelectionConfiguratorList GetInterfaceList(this IGraph model, UserSelectionConfiguratorOptionalString deviceOption)
    {
        var deviceComposition = (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetParent(model, deviceOption);
        return (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetChild(model, deviceComposition, "InterfaceList");
    }
    public static UserSelectionConfiguratorOptionalBool GetKeyPlugWarningOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetBoolOnPage(model, "DevicePage", "KeyPlugWarning");
    }
    
    /// <summary>
    /// Unlike most getters here, this one is internal and not an extension method.
    /// </summary>
    internal static UserSelectionConfiguratorOptionalString GetMontageKitOption(IGraph model, UserSelectionConfiguratorComposition composition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, composition, "MontageKit");
    }
    
    public static UserSelectionConfiguratorList GetPlugsListFromPage(this IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "PlugsList");
    }

    public static UserSelectionConfiguratorList GetPowerSupplyAccessoryListFromPage(this IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "PowerSupplyList");
    }

    public static UserSelectionConfiguratorList GetRcoaxAccessoryListFromPage(this IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "RcoaxAccessoryList");
    }

    public static UserSelectionConfiguratorList GetSfpAccessoryListFromPage(this IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "SfpAccessoryList");
    }

    /// <summary>
    /// The SFP port getters read string options from whatever composition the caller passes, so
    /// that composition must be the one holding these children.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetSfpPortFirstOption(this IGraph model, UserSelectionConfiguratorComposition composition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, composition, "SfpPortFirst");
    }

    public static UserSelectionConfiguratorOptionalString GetSfpPortsCountOption(this IGraph model, UserSelectionConfiguratorComposition composition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, composition, "SfpPortsCount");
    }

    public static UserSelectionConfiguratorOptionalString GetSfpPortSecondOption(this IGraph model, UserSelectionConfiguratorComposition composition)
    {
        return (UserSelectionConfiguratorOptionalString)UserSelectionConfiguratorHelper.GetChild(model, composition, "SfpPortSecond");
    }

    public static UserSelectionConfiguratorList GetSmallPartAccessoryListFromPage(this IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "AccessoryPage", "SmallPartList");
    }
    
    /// <summary>
    /// Clears each direct child returned by GetChildren through the initializer. Whether deeper
    /// descendants are cleared depends on ClearSelection itself.
    /// </summary>
    public static void ResetComposition(IGraph model, IModelInitializer modelInitializer, UserSelectionConfiguratorComposition composition)
    {
        UserSelectionConfiguratorHelper.GetChildren(model, composition)
                                       .ForEach(child =>
                                           {
                                               modelInitializer.ClearSelection(model, child);
                                           });
    }

    /// <summary>
    /// Pairs tuples with list elements by index, so the list must hold at least as many ordered
    /// elements as there are tuples, or the indexer throws.
    /// </summary>
    private static void SetAccessories(IGraph model, UserSelectionConfiguratorList accessoryList, List<Tuple<string, int>> accessoriesAsList)
    {
        var accessoryListElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, accessoryList).ToList();
        for (int index = 0; index < accessoriesAsList.Count; index++)
        {
            var mlfbOption = GetAccessoryMlfbOption(model, accessoryListElements[index]);
            var countOption = GetAccessoryCountOption(model, accessoryListElements[index]);
            // A tuple with a null or empty Mlfb leaves both options of its element untouched.
            // Given ("A", 2), ("", 5), the second element keeps no values and a later
            // GetAccessories skips it.
            if (!string.IsNullOrEmpty(accessoriesAsList[index].Item1))
            {
                mlfbOption.Value = accessoriesAsList[index].Item1;
                countOption.Value = accessoriesAsList[index].Item2;
            }
        }
    }

    /// <summary>
    /// The order matters. Clearing first means the list holds only the elements added next, so the
    /// index-based fill lines each tuple up with its own new element.
    /// </summary>
    public static void SetAccessories(IUserSelectionConfiguratorCore core, IGraph model, UserSelectionConfiguratorComposition parent, IEnumerable<Tuple<string, int>> accessories)
    {
        var accessoryList = GetAccessoryList(model, parent);
        // The accessories sequence is enumerated only after this clear. A lazy GetAccessories over
        // this same list would then see an empty list and yield nothing, so pass a materialized
        // copy.
        ClearAccessories(core, model, accessoryList);
        var elements = AddAccessories(core, accessories, accessoryList);
        SetAccessories(model, accessoryList, elements);
    }

    private static List<Tuple<string, int>> AddAccessories(IUserSelectionConfiguratorCore core, IEnumerable<Tuple<string, int>> accessories, UserSelectionConfiguratorList accessoryList)
    {
        // Materializing once makes the added element count equal to the tuple count used by the
        // fill step, and keeps a lazy source from being enumerated twice.
        var accessoriesAsList = accessories.ToList();
        for (int i = 0; i < accessoriesAsList.Count; i++)
        {
            core.AddNewListElement(accessoryList);
        }
        return accessoriesAsList;
    }

    private static void ClearAccessories(IUserSelectionConfiguratorCore core, IGraph model, UserSelectionConfiguratorList accessoryList)
    {
        // The children are copied to a list before removal, so removing elements does not disturb
        // the sequence being walked.
        var elementsOnPage = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, accessoryList).ToList();
        foreach (var element in elementsOnPage)
        {
            core.RemoveListElement(element);
        }
    }

    /// <summary>
    /// For the eight bushing, placement and cable-length options, a value is copied from the
    /// current antenna element only where the new element has none. The new element's own choices
    /// are kept.
    /// </summary>
    public static void UpdateAntennaAccessoryValues(IGraph newModel, UserSelectionConfiguratorComposition newAntennaElement, IGraph currentModel, UserSelectionConfiguratorComposition currentAntennaElement)
    {
        UpdateOptionValues(GetClientCabinetBushingOption(currentModel, currentAntennaElement), GetClientCabinetBushingOption(newModel, newAntennaElement));
        UpdateOptionValues(GetClientIsPlacedOutsideOption(currentModel, currentAntennaElement), GetClientIsPlacedOutsideOption(newModel, newAntennaElement));
        UpdateOptionValues(GetClientAntennaCableLengthOption(currentModel, currentAntennaElement), GetClientAntennaCableLengthOption(newModel, newAntennaElement));
        UpdateOptionValues(GetClientBushingAntennaCableLengthOption(currentModel, currentAntennaElement), GetClientBushingAntennaCableLengthOption(newModel, newAntennaElement));
        UpdateOptionValues(GetClientCabinetBushingLpCableLengthOption(currentModel, currentAntennaElement), GetClientCabinetBushingLpCableLengthOption(newModel, newAntennaElement));
        UpdateOptionValues(GetClientLpAntennaCableLengthOption(currentModel, currentAntennaElement), GetClientLpAntennaCableLengthOption(newModel, newAntennaElement));
        UpdateOptionValues(GetClientBushingCableLengthOption(currentModel, currentAntennaElement), GetClientBushingCableLengthOption(newModel, newAntennaElement));
        UpdateOptionValues(GetClientLpCableLengthOption(currentModel, currentAntennaElement), GetClientLpCableLengthOption(newModel, newAntennaElement));
    }

    /// <summary>
    /// Fills gaps only. If current holds "5" and new is empty, new becomes "5". If new already
    /// holds "3", it stays "3". If current is empty, nothing changes.
    /// </summary>
    private static void UpdateOptionValues<T>(UserSelectionConfiguratorOptionalValue<T> currentOption, UserSelectionConfiguratorOptionalValue<T> newOption)
    {
        if (!newOption.HasValue && currentOption.HasValue)
        {
            newOption.Value = currentOption.Value;
        }
    }
}
