/*
 * Reads the user's selections out of a configurator model graph by page and option name, and hands
 * them to callers either as raw option objects or as plain values. The raw accessors delegate to
 * UserSelectionStructureHelper, which looks up a named option on a named page or under a given
 * list row. The "GetSelected" and "Is" methods then unwrap those options with fixed defaults, and
 * some translate the value through the DatabaseMappings dictionaries. The pairing methods walk the
 * ordered unit and IM lists and join them by position. The class keeps no state, so every call
 * queries the model again and sees its current selections.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using IGraph = Cyravex.Graph.IGraph;

#endregion

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
    /// <summary>
    /// Many members are extension methods on IGraph, so callers can write model.GetCpuMlfbOption()
    /// as well as StructureHelper.GetCpuMlfbOption(model).
    /// </summary>
    public static class StructureHelper
    {
        /// <summary>
        /// Treats the IMs inside the cabinet as equal unless the model holds an explicit false. The
        /// default of true passed to GetValueOrDefault covers the case where the option has no
        /// value.
        /// </summary>
        public static bool AreAllImsEqual(this IGraph model)
        {
            return GetEqualImsInsideOption(model).GetValueOrDefault(true);
        }

        /// <summary>
        /// Same rule as AreAllImsEqual, but it reads the CpuIm/EqualOutsideIms flag that governs
        /// the outside IMs, and it also defaults to true.
        /// </summary>
        public static bool AreAllOutsideImsEqual(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "CpuIm", "EqualOutsideIms").GetValueOrDefault(true);
        }

        /// <summary>
        /// Returns the rows of the AsInterface/AsiUnits list in the order given by
        /// GetOrderedChildren, not in raw child order.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetAllAsiUnits(IGraph model)
        {
            var asiUnitListOption = GetAsiUnitsList(model);
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, asiUnitListOption);
        }

        /// <summary>
        /// Ordered rows of the inside IM list (CpuIm/Ims). It is private because callers only reach
        /// it through the positional pairing in GetUnitImPairsInside.
        /// </summary>
        private static IEnumerable<UserSelectionConfiguratorListElement> GetAllIms(IGraph model)
        {
            var imsListOption = GetImsList(model);
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, imsListOption);
        }

        /// <summary>
        /// Yields a fixed sequence of three design-type keys in this order. Because it is an
        /// iterator, every enumeration produces the same three strings again without reading the
        /// model.
        /// </summary>
        public static IEnumerable<string> GetAllIpcDesignTypes()
        {
            yield return "PlantConfigurator.CpuIm.IpcDesignTypes.BoxPc";
            yield return "PlantConfigurator.CpuIm.IpcDesignTypes.PanelPc";
            yield return "PlantConfigurator.CpuIm.IpcDesignTypes.RackPc";
        }

        /// <summary>
        /// Ordered rows of the outside IM list (CpuIm/OutsideIms), consumed by
        /// GetUnitImPairsOutside.
        /// </summary>
        private static IEnumerable<UserSelectionConfiguratorListElement> GetAllOutsideIms(IGraph model)
        {
            var imsListOption = GetOutsideImsList(model);
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, imsListOption);
        }

        /// <summary>
        /// The page name picks which units list is read. The pair methods pass "DecentralModules"
        /// for inside units and "DecentralModulesOutside" for outside units, and each page has its
        /// own "Units" list.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetAllUnits(IGraph model, string pageName)
        {
            var unitsPage = UserSelectionStructureHelper.GetListOnPage(model, pageName, "Units");
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, unitsPage);
        }

        /// <summary>
        /// Unlike most row accessors, this one takes a composition rather than a list element and
        /// reads its AsiUnitToConnectTo child string.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetAsiCompositionToConnectToOption(
            IGraph model,
            UserSelectionConfiguratorComposition unit)
        {
            return UserSelectionStructureHelper.GetChildString(model, unit, "AsiUnitToConnectTo");
        }

        public static UserSelectionConfiguratorOptionalBool GetAsInterfaceOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "System", "AsInterface");
        }

        public static UserSelectionConfiguratorOptionalString GetAsiUnitNameOption(
            IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildString(model, unit, "AsiUnitName");
        }

        /// <summary>
        /// Backing list for GetAllAsiUnits. It is exposed directly so callers can work on the list
        /// option itself instead of its ordered rows.
        /// </summary>
        public static UserSelectionConfiguratorList GetAsiUnitsList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "AsInterface", "AsiUnits");
        }

        public static UserSelectionConfiguratorOptionalString GetBaseIpAddressOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "Network", "BaseIpAddress");
        }

        public static UserSelectionConfiguratorOptionalInt GetBaseProfibusAddressOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "Network", "BaseProfibusAddress");
        }

        public static UserSelectionConfiguratorOptionalString GetCentralModulesFrontPlugOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CentralModules", "FrontPlug");
        }

        public static UserSelectionConfiguratorList GetCentralModulesList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "CentralModules", "Modules");
        }

        public static UserSelectionConfiguratorOptionalString GetCommunicationOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "Communication");
        }

        public static UserSelectionConfiguratorOptionalString GetConcurrencyFactorOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupply", "ConcurrencyFactor");
        }

        /// <summary>
        /// Returns the option whether or not it is visible. GetSelectedConnectionType adds the
        /// visibility check, so callers that want the effective selection should use that method
        /// instead.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetConnectionTypeOption(
            IGraph model,
            UserSelectionConfiguratorListElement row)
        {
            return UserSelectionStructureHelper.GetChildString(model, row, "ConnectionType");
        }

        /// <summary>
        /// Reads the per-unit ConnectToUnit flag. It sits beside GetUnitToConnectToOption, which
        /// holds the target unit's name.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetConnectToUnitOption(
            this IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildBool(model, unit, "ConnectToUnit");
        }

        public static UserSelectionConfiguratorOptionalString GetControlMemoryCardMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "MemoryCard");
        }

        public static UserSelectionConfiguratorOptionalString GetControlOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "Control");
        }

        /// <summary>
        /// Reads the row child literally named "Count2". It is a different option from the one
        /// GetCountOption reads.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetCount2Option(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            return UserSelectionStructureHelper.GetChildInt(model, moduleRow, "Count2");
        }

        /// <summary>
        /// Despite the method name, the child read here is "SignalCount", not "Count".
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetCountOption(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            return UserSelectionStructureHelper.GetChildInt(model, moduleRow, "SignalCount");
        }

        public static UserSelectionConfiguratorOptionalString GetCpuMlfbOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "Cpu");
        }

        public static UserSelectionConfiguratorOptionalBool GetCreateLogicalNetworkOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "Network", "CreateLogicalNetwork");
        }

        public static UserSelectionConfiguratorOptionalString GetDecentralInsideModulesFrontPlugOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "DecentralModules", "FrontPlug");
        }

        public static UserSelectionConfiguratorOptionalString GetDecentralOutsideModulesFrontPlugOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "DecentralModulesOutside", "FrontPlug");
        }

        /// <summary>
        /// Raw option behind AreAllImsEqual. Use it when visibility or the presence of a value
        /// matters, rather than the defaulted bool.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetEqualImsInsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "CpuIm", "EqualIms");
        }

        public static UserSelectionConfiguratorOptionalBool GetFailsafeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "System", "Failsafe");
        }

        public static UserSelectionConfiguratorOptionalString GetImMlfbOption(
            this IGraph model,
            UserSelectionConfiguratorListElement imComposition)
        {
            return UserSelectionStructureHelper.GetChildString(model, imComposition, "ImMlfb");
        }

        /// <summary>
        /// Extension form of the inside IM list accessor. GetAllIms wraps it with ordering.
        /// </summary>
        public static UserSelectionConfiguratorList GetImsList(
            this IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "CpuIm", "Ims");
        }

        /// <summary>
        /// The parameter order here is (model, optionName, pageName), the reverse of
        /// GetStringOptionForAllUnits and GetListForAllUnits. The names are passed to
        /// GetOptionForAllUnits in the right places, so callers must supply them in this method's
        /// own order.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorOptionalInt>
            GetIntOptionForAllUnits(
            IGraph model,
            string optionName,
            string pageName)
        {
            // OfType drops every child that is not an int option, including null results from
            // GetChild. The returned sequence can therefore be shorter than the number of units,
            // and its positions need not match unit positions.
            return GetOptionForAllUnits(model, pageName, optionName).OfType<UserSelectionConfiguratorOptionalInt>();
        }

        public static UserSelectionConfiguratorOptionalString GetIpcDesignTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "IpcDesignType");
        }

        public static UserSelectionConfiguratorOptionalString GetIpcOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "Ipc");
        }

        /// <summary>
        /// Same filtering as the int variant: units whose named child is missing or is not a list
        /// produce no element.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorList>
            GetListForAllUnits(
            IGraph model,
            string pageName,
            string listName)
        {
            return GetOptionForAllUnits(model, pageName, listName).OfType<UserSelectionConfiguratorList>();
        }

        /// <summary>
        /// Takes the page name so the same MinLoadGroups option can be read from different pages.
        /// GetSelectedMinLoadGroups fixes it to DecentralModules.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetMinLoadGroupsOption(IGraph model, string pageName)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, pageName, "MinLoadGroups");
        }

        public static UserSelectionConfiguratorOptionalString GetMlfbOption(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, moduleRow, "ModuleMlfb");
        }

        /// <summary>
        /// The direct cast throws InvalidCastException when the parent is some other kind of
        /// object. GetUnitFromOption uses "as" and yields null in that case.
        /// </summary>
        public static UserSelectionConfiguratorListElement GetModuleRowFromChild(
            IGraph model,
            UserSelectionConfiguratorBusinessObject child)
        {
            return (UserSelectionConfiguratorListElement)UserSelectionConfiguratorHelper.GetParent(model, child);
        }

        public static UserSelectionConfiguratorOptionalString GetModuleScopeOption(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, moduleRow, "ModuleScope");
        }

        public static UserSelectionConfiguratorOptionalString GetModuleTypeOption(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, moduleRow, "IoType");
        }

        public static UserSelectionConfiguratorOptionalString GetNoProfinetIrtSupport(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "DecentralModules", "NoProfinetIrtSupport");
        }

        /// <summary>
        /// Shared core of the "ForAllUnits" methods. It finds the Units option with GetOptionOnPage
        /// and lists its children through GetChildren, not GetOrderedChildren as GetAllUnits does,
        /// so the order is not guaranteed to match GetAllUnits. It then maps each unit to its child
        /// with the given name.
        /// </summary>
        private static IEnumerable<UserSelectionConfiguratorBusinessObject> GetOptionForAllUnits(
            IGraph model,
            string pageName,
            string optionName)
        {
            var unitsPage = UserSelectionStructureHelper.GetOptionOnPage(model, pageName, "Units");

            var unitsOption = UserSelectionConfiguratorHelper.GetChildren(model, unitsPage);

            // Select is deferred, so GetChild runs only while the caller enumerates. Each new
            // enumeration queries the model again.
            return unitsOption.Select(unit => UserSelectionConfiguratorHelper.GetChild(model, unit, optionName));
        }

        public static UserSelectionConfiguratorList GetOutsideImsList(
            IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "CpuIm", "OutsideIms");
        }

        /// <summary>
        /// Same Units list that GetAllUnits(model, "DecentralModulesOutside") orders. This method
        /// returns the list option itself.
        /// </summary>
        public static UserSelectionConfiguratorList GetOutsideUnitsList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "DecentralModulesOutside", "Units");
        }

        /// <summary>
        /// Climbs two levels: unit row to its containing list, then list to the page composition
        /// that owns it. Both steps are hard casts and throw if the unit does not sit in a list
        /// directly under a composition.
        /// </summary>
        public static UserSelectionConfiguratorComposition GetPageOfUnit(
            this IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            var unitList = (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetParent(model, unit);
            return (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetParent(
                model,
                unitList);
        }

        /// <summary>
        /// Same lookup and cast as GetModuleRowFromChild. The two methods are interchangeable for
        /// any child whose parent is a list element.
        /// </summary>
        public static UserSelectionConfiguratorListElement GetParentModuleRow(
            IGraph model,
            UserSelectionConfiguratorBusinessObject child)
        {
            return (UserSelectionConfiguratorListElement)UserSelectionConfiguratorHelper.GetParent(
                model,
                child);
        }

        public static UserSelectionConfiguratorOptionalString GetIpcSystemDisplayProductCategoryOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "ProductCategory");
        }

        public static UserSelectionConfiguratorOptionalString GetIpcSystemDisplayPanelOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "Panel");
        }


        public static UserSelectionConfiguratorOptionalString GetIpcSystemDisplayPanelTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "CpuImPanelType");
        }

        public static UserSelectionConfiguratorOptionalString GetIpcSystemDisplayPlacementOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "Placement");
        }

        public static UserSelectionConfiguratorOptionalString GetPeripheryInsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "Periphery");
        }

        /// <summary>
        /// Takes a specific IM composition, so each IM can carry its own periphery memory card,
        /// unlike the page-level CPU memory card in GetControlMemoryCardMlfbOption.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetPeripheryMemoryCardMlfbOption(
            IGraph model,
            UserSelectionConfiguratorComposition im)
        {
            return UserSelectionStructureHelper.GetChildString(model, im, "PeripheryMemoryCard");
        }

        public static UserSelectionConfiguratorOptionalString GetPeripheryOutsideOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "PeripheryOutside");
        }

        public static UserSelectionConfiguratorOptionalString GetInformationDisclaimerOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "InformationDisclaimer");
        }

        public static UserSelectionConfiguratorOptionalString GetNoIpcDisclaimerOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupply", "NoIpcDisclaimer");
        }

        public static UserSelectionConfiguratorOptionalString GetPowerSupplyInputVoltage(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupply", "InputVoltage");
        }

        public static UserSelectionConfiguratorOptionalBool GetPowerSupplyRedundancyOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "PowerSupply", "Redundancy");
        }

        /// <summary>
        /// GetProductLineOption and GetProductLinesForPowerSupply read the same
        /// PowerSupply/ProductLine option and return the same result.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetProductLineOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupply", "ProductLine");
        }

        public static UserSelectionConfiguratorOptionalString GetProductLinesForPowerSupply(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "PowerSupply", "ProductLine");
        }

        /// <summary>
        /// Generic escape hatch: it returns the named child as the untyped business object, and the
        /// caller must cast it to the expected option type.
        /// </summary>
        public static UserSelectionConfiguratorBusinessObject GetRuntimeOptionOptionOfParent(
            IGraph model,
            UserSelectionConfiguratorBusinessObject parent,
            string optionName)
        {
            return UserSelectionConfiguratorHelper.GetChild(model, parent, optionName);
        }

        public static string GetSelectedAsiMasterTypeForControlDeviceType(IGraph model)
        {
            // An unset control selection becomes the empty string. MapToAsiDeviceType then turns
            // any unmapped key, the empty string included, into "NetworkTransitions".
            var selectedSystem = GetControlOption(model).GetValueOrDefault(string.Empty);
            return MapToAsiDeviceType(selectedSystem);
        }

        /// <summary>
        /// The result is an article group string, or the empty string when the chosen front plug
        /// has no mapping entry.
        /// </summary>
        public static string GetSelectedCentralModulesFrontPlugArticleGroup(IGraph model)
        {
            var selectedFrontPlug = GetCentralModulesFrontPlugOption(model).GetValueOrDefault(string.Empty);

            return MapFrontPlugArticleGroup(selectedFrontPlug);
        }

        public static string GetSelectedConnectionType(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            // Reads the ConnectionType child directly instead of calling GetConnectionTypeOption,
            // then filters it by visibility.
            var selectedConnectionTypeOption =
                UserSelectionStructureHelper.GetChildString(model, moduleRow, "ConnectionType");

            // A hidden connection type counts as not selected, even when it still holds a value.
            // In that case the method returns the empty string, the same as when the visible
            // option has no value.
            if (selectedConnectionTypeOption.Visible)
            {
                return selectedConnectionTypeOption.GetValueOrDefault(string.Empty);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the mapped device type, or the empty string when the control selection is
        /// missing or unmapped. HasControlDeviceType tells these cases apart beforehand.
        /// </summary>
        public static string GetSelectedControlDeviceType(this IGraph model)
        {
            var selectedSystem = GetControlOption(model).GetValueOrDefault(string.Empty);
            return MapToDeviceType(selectedSystem);
        }

        /// <summary>
        /// Inside counterpart of GetSelectedCentralModulesFrontPlugArticleGroup, using the
        /// DecentralModules front plug.
        /// </summary>
        public static string GetSelectedDentralModulesFrontPlugArticleGroup(IGraph model)
        {
            var selectedFrontPlug = GetDecentralInsideModulesFrontPlugOption(model).GetValueOrDefault(string.Empty);

            return MapFrontPlugArticleGroup(selectedFrontPlug);
        }

        /// <summary>
        /// Defaults to one load group when the DecentralModules page has no value.
        /// </summary>
        public static int GetSelectedMinLoadGroups(IGraph model)
        {
            return GetMinLoadGroupsOption(model, "DecentralModules").GetValueOrDefault(1);
        }

        public static string GetSelectedMlfb(IGraph model, UserSelectionConfiguratorListElement moduleRow)
        {
            return GetMlfbOption(model, moduleRow).GetValueOrDefault(string.Empty);
        }

        /// <summary>
        /// Reads the same System/Communication option as GetCommunicationOption.
        /// </summary>
        public static string
            GetSelectedNetworkType(
            this IGraph model)
        {
            var selectedNetTypeKey = UserSelectionStructureHelper.GetStringOnPage(model, "System", "Communication")
                .GetValueOrDefault(string.Empty);

            // Unlike the private Map helpers, no ContainsKey check is made here. The selected key,
            // including the empty string used when nothing is selected, must exist in
            // NetworkTypeMapping.
            return DatabaseMappings.NetworkTypeMapping[selectedNetTypeKey];
        }

        /// <summary>
        /// Each periphery selection can be mapped two ways: to an ASI master type (with the
        /// "NetworkTransitions" fallback) or to a device type (with the empty-string fallback).
        /// </summary>
        public static string GetSelectedPeripheryInsideAsiDeviceType(IGraph model)
        {
            var selectedSystem = GetPeripheryInsideOption(model).GetValueOrDefault(string.Empty);
            return MapToAsiDeviceType(selectedSystem);
        }

        public static string GetSelectedPeripheryInsideDeviceType(this IGraph model)
        {
            var selectedSystem = GetPeripheryInsideOption(model).GetValueOrDefault(string.Empty);
            return MapToDeviceType(selectedSystem);
        }

        public static string GetSelectedPeripheryOutsideAsiDeviceType(IGraph model)
        {
            var selectedSystem = GetPeripheryOutsideOption(model).GetValueOrDefault(string.Empty);
            return MapToAsiDeviceType(selectedSystem);
        }

        public static string GetSelectedPeripheryOutsideDeviceType(IGraph model)
        {
            var selectedSystem = GetPeripheryOutsideOption(model).GetValueOrDefault(string.Empty);
            return MapToDeviceType(selectedSystem);
        }

        /// <summary>
        /// An unset unit factor counts as 1. For example, a unit with no UnitFactor value yields 1,
        /// while a value of 3 yields 3.
        /// </summary>
        public static int GetSelectedUnitFactor(IGraph model, UserSelectionConfiguratorListElement unit)
        {
            return GetUnitFactorOption(model, unit).GetValueOrDefault(1);
        }

        /// <summary>
        /// Returns the option's Value as is. No default is supplied, unlike most "GetSelected"
        /// methods.
        /// </summary>
        public static string GetSelectedUnitName(
            IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return GetUnitNameOption(model, unit).Value;
        }

        public static UserSelectionConfiguratorOptionalString GetSoftwareControllerDeliveryTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "DeliveryType");
        }

        public static UserSelectionConfiguratorOptionalString GetTypeOfSoftwareControllerOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "CpuIm", "SoftwareController");
        }

        public static IEnumerable<UserSelectionConfiguratorOptionalString>
            GetStringOptionForAllUnits(
            IGraph model,
            string pageName,
            string optionName)
        {
            return GetOptionForAllUnits(model, pageName, optionName).OfType<UserSelectionConfiguratorOptionalString>();
        }

        /// <summary>
        /// With no MaxWidth value the system width is 200. For example, an empty option yields 200
        /// and a value of 160 yields 160.
        /// </summary>
        public static int GetSystemMaxWidth(this IGraph model)
        {
            return GetSystemMaxWidthOption(model).GetValueOrDefault(200);
        }

        public static UserSelectionConfiguratorOptionalInt GetSystemMaxWidthOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "System", "MaxWidth");
        }

        /// <summary>
        /// An unset reserve counts as 0.
        /// </summary>
        public static int GetSystemReserve(this IGraph model)
        {
            return GetSystemReserveOption(model).GetValueOrDefault(0);
        }

        public static UserSelectionConfiguratorOptionalInt GetSystemReserveOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "System", "Reserve");
        }

        public static UserSelectionConfiguratorOptionalBool GetTemperatureOption(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow)
        {
            return UserSelectionStructureHelper.GetChildBool(model, moduleRow, "Temperature");
        }

        public static UserSelectionConfiguratorOptionalInt GetUnitFactorOption(
            IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildInt(model, unit, "UnitFactor");
        }

        /// <summary>
        /// Returns null when the option's parent is not a list element, rather than throwing as the
        /// casting parent lookups do.
        /// </summary>
        public static UserSelectionConfiguratorListElement GetUnitFromOption(
            IGraph model,
            UserSelectionConfiguratorBusinessObject option)
        {
            return UserSelectionConfiguratorHelper.GetParent(model, option) as UserSelectionConfiguratorListElement;
        }

        /// <summary>
        /// Pairs each inside unit with an IM. When the two ordered lists have the same length they
        /// are joined by index; otherwise every unit gets the first IM.
        /// </summary>
        public static IEnumerable<UnitImPair> GetUnitImPairsInside(this IGraph model)
        {
            // Both lists are materialized first, so the deferred Select below indexes fixed
            // snapshots instead of querying the model again.
            var units = GetAllUnits(model, "DecentralModules").ToList();
            var ims = GetAllIms(model).ToList();
            // Worked example: 3 units and 3 IMs give (u0,i0), (u1,i1), (u2,i2), while 3 units and
            // 1 IM give (u0,i0), (u1,i0), (u2,i0). When both lists are empty the counts match and
            // the result is empty.
            if (units.Count == ims.Count)
            {
                return units.Select(
                    (unit, i) =>
                    {
                        return new UnitImPair(unit, ims[i]);
                    });
            }

            // When the counts differ, ims[0] requires at least one IM. With units but no IMs,
            // enumerating the result throws ArgumentOutOfRangeException.
            return units.Select(unit =>
            {
                return new UnitImPair(unit, ims[0]);
            });
        }

        /// <summary>
        /// Same positional pairing as GetUnitImPairsInside, over the DecentralModulesOutside units
        /// and the CpuIm/OutsideIms list.
        /// </summary>
        public static IEnumerable<UnitImPair> GetUnitImPairsOutside(IGraph model)
        {
            var units = GetAllUnits(model, "DecentralModulesOutside").ToList();
            var ims = GetAllOutsideIms(model).ToList();

            // Equal counts join unit i with IM i. Any other count pairs every outside unit with
            // the first outside IM, which must then exist.
            if (units.Count == ims.Count)
            {
                return units.Select(
                    (unit, i) =>
                    {
                        return new UnitImPair(unit, ims[i]);
                    });
            }

            return units.Select(unit =>
            {
                return new UnitImPair(unit, ims[0]);
            });
        }


        public static UserSelectionConfiguratorOptionalInt GetUnitMaxWidthOption(
            this IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildInt(model, unit, "UnitMaxWidth");
        }

        public static UserSelectionConfiguratorOptionalString GetUnitModuleDistanceOption(
            IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildString(model, unit, "UnitModuleDistance");
        }

        public static UserSelectionConfiguratorList GetUnitModulesList(
            IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildList(model, unit, "UnitModules");
        }

        public static UserSelectionConfiguratorOptionalString GetUnitNameOption(
            IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildString(model, unit, "UnitName");
        }

        /// <summary>
        /// Gets UnitReserve through GetChild plus a hard cast rather than GetChildInt. A child of a
        /// different type throws InvalidCastException.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetUnitReserveOption(
            this IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return (UserSelectionConfiguratorOptionalInt)UserSelectionConfiguratorHelper.GetChild(
                model,
                unit,
                "UnitReserve");
        }

        public static UserSelectionConfiguratorList GetUnitsList(this IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "DecentralModules", "Units");
        }

        public static UserSelectionConfiguratorOptionalString GetUnitToConnectToOption(
            this IGraph model,
            UserSelectionConfiguratorListElement unit)
        {
            return UserSelectionStructureHelper.GetChildString(model, unit, "UnitToConnectTo");
        }

        public static UserSelectionConfiguratorOptionalString GetBaseUnitOptimizationOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "DecentralModules", "OptimizeBaseUnits");
        }

        /// <summary>
        /// True exactly when MapToDeviceType would return a mapped value for the control selection
        /// rather than the empty-string fallback.
        /// </summary>
        public static bool HasControlDeviceType(this IGraph model)
        {
            var system = GetControlOption(model).GetValueOrDefault(string.Empty);
            return DatabaseMappings.SystemToDeviceType.ContainsKey(system);
        }

        /// <summary>
        /// Same check over the inside periphery selection, matching
        /// GetSelectedPeripheryInsideDeviceType.
        /// </summary>
        public static bool HasPeripheryInsideDeviceType(this IGraph model)
        {
            var system = GetPeripheryInsideOption(model).GetValueOrDefault(string.Empty);
            return DatabaseMappings.SystemToDeviceType.ContainsKey(system);
        }

        public static bool HasPeripheryOutsideDeviceType(this IGraph model)
        {
            var system = GetPeripheryOutsideOption(model).GetValueOrDefault(string.Empty);
            return DatabaseMappings.SystemToDeviceType.ContainsKey(system);
        }

        /// <summary>
        /// Requires all three conditions: the option is shown, it holds a value, and that value is
        /// true. A hidden option counts as false even if its stored value is true.
        /// </summary>
        public static bool IsChooseSoftwareSelected(this IGraph model)
        {
            var chooseSoftware = UserSelectionStructureHelper.GetBoolOnPage(model, "System", "ChooseSoftware");
            return chooseSoftware.Visible && chooseSoftware.HasValue && chooseSoftware.Value;
        }

        /// <summary>
        /// A hidden failsafe option counts as not selected. A visible one without a value counts as
        /// false through the default.
        /// </summary>
        public static bool IsFailsafeSelected(this IGraph model)
        {
            var failsafe = GetFailsafeOption(model);
            return failsafe.Visible && failsafe.GetValueOrDefault(false);
        }

        /// <summary>
        /// Compares the scope value with the == operator on strings, so the match is ordinal and
        /// case-sensitive. A null value matches only a null scopeType.
        /// </summary>
        public static bool IsScopeTypeModule(
            IGraph model,
            UserSelectionConfiguratorListElement moduleRow,
            string scopeType)
        {
            return GetModuleScopeOption(model, moduleRow).Value == scopeType;
        }

        /// <summary>
        /// Reads the same Temperature child as GetTemperatureOption. The result is true only while
        /// the option is visible and its Value is true.
        /// </summary>
        public static bool IsTemperatureSelected(IGraph model, UserSelectionConfiguratorListElement moduleRow)
        {
            var temperatureOption = UserSelectionStructureHelper.GetChildBool(model, moduleRow, "Temperature");
            return temperatureOption.Visible && temperatureOption.Value;
        }

        /// <summary>
        /// Turns a front plug selection into its article group. Keys missing from
        /// FrontPlugArticleGroupMapping, including the empty string used for no selection, give the
        /// empty string.
        /// </summary>
        private static string MapFrontPlugArticleGroup(string optionValue)
        {
            if (!DatabaseMappings.FrontPlugArticleGroupMapping.ContainsKey(optionValue))
            {
                return string.Empty;
            }

            return DatabaseMappings.FrontPlugArticleGroupMapping[optionValue];
        }

        /// <summary>
        /// Maps a system selection to its ASI master device type. Any key not in
        /// SystemToAsiMasterDeviceType falls back to "NetworkTransitions" rather than the empty
        /// string.
        /// </summary>
        private static string MapToAsiDeviceType(string optionValue)
        {
            if (!DatabaseMappings.SystemToAsiMasterDeviceType.ContainsKey(optionValue))
            {
                return "NetworkTransitions";
            }

            return DatabaseMappings.SystemToAsiMasterDeviceType[optionValue];
        }

        /// <summary>
        /// Shares SystemToDeviceType with the Has...DeviceType checks. An unmapped key gives the
        /// empty string, which callers can test with those checks.
        /// </summary>
        private static string MapToDeviceType(string optionValue)
        {
            if (!DatabaseMappings.SystemToDeviceType.ContainsKey(optionValue))
            {
                return string.Empty;
            }

            return DatabaseMappings.SystemToDeviceType[optionValue];
        }

        /// <summary>
        /// Power supplies are created unless the AutoCreate option explicitly holds false. A
        /// missing value counts as true.
        /// </summary>
        public static bool ShouldCreatePowerSupply(IGraph model)
        {
            var createPowerSupply = UserSelectionStructureHelper.GetBoolOnPage(model, "PowerSupply", "AutoCreate")
                .GetValueOrDefault(true);
            return createPowerSupply;
        }
    }
}
