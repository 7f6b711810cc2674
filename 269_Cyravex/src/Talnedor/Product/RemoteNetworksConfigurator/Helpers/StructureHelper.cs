/*
 * Maps fixed names in the user-selection structure to typed accessors. Each method hands a page,
 * list or child name to UserSelectionStructureHelper or UserSelectionConfiguratorHelper and
 * returns the list, composition or optional value found there. Page-level lookups use the "System"
 * or "Networks" page. Row-level lookups take a list element and read a named child of it. Callers
 * check HasValue, read Value or assign Value on the returned options; these methods only locate
 * them.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Helpers
{
    public static class StructureHelper
    {
        /// <summary>
        /// RemoteNetworksHelper.SetBraridexRemoteConnectItem walks these rows looking for one
        /// without a product.
        /// </summary>
        public static UserSelectionConfiguratorList GetBraridexProductUnitsList(IGraph model)
        {
            // The product unit rows live in the "BraridexProductUnits" list on the "System" page.
            return UserSelectionStructureHelper.GetListOnPage(model, "System", "BraridexProductUnits");
        }

        /// <summary>
        /// Returns the "Accessories" child list nested under a single row.
        /// </summary>
        public static UserSelectionConfiguratorList GetAccessoriesList(IGraph model, UserSelectionConfiguratorListElement row)
        {
            return UserSelectionStructureHelper.GetChildList(model, row, "Accessories");
        }

        public static UserSelectionConfiguratorOptionalBool GetAccessoryEnabledOption(IGraph model, UserSelectionConfiguratorListElement element)
        {
            return UserSelectionStructureHelper.GetChildBool(model, element, "Enabled");
        }

        /// <summary>
        /// Row-level "AccessoryMlfb"; the overload without a row reads the value of the same name
        /// on the "System" page.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetAccessoryMlfbOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "AccessoryMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetAccessoryMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "AccessoryMlfb");
        }

        public static UserSelectionConfiguratorOptionalBool GetAccessoryOrderedOption(IGraph model, UserSelectionConfiguratorListElement element)
        {
            return UserSelectionStructureHelper.GetChildBool(model, element, "Ordered");
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the "UnitAccessories" child of the
        /// composition is not a list.
        /// </summary>
        public static UserSelectionConfiguratorList GetAntennaAccessoriesAccessoriesOption(IGraph model, UserSelectionConfiguratorComposition parent)
        {
            return (UserSelectionConfiguratorList)UserSelectionConfiguratorHelper.GetChild(model, parent, "UnitAccessories");
        }

        public static UserSelectionConfiguratorOptionalString GetAntennaAccessoriesMlfbOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "UnitMlfb");
        }

        /// <summary>
        /// Reads the same "UnitFactor" child as the Braridex and network unit-factor lookups. They
        /// differ only in which row they are given.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetAntennaAccessoriesUnitFactorOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildInt(model, articleRow, "UnitFactor");
        }

        /// <summary>
        /// Returns the "AntennaAccessories" child list nested under a row.
        /// </summary>
        public static UserSelectionConfiguratorList GetAntennaAccessoriesUnitList(IGraph model, UserSelectionConfiguratorListElement row)
        {
            return UserSelectionStructureHelper.GetChildList(model, row, "AntennaAccessories");
        }

        /// <summary>
        /// Reads the same "AccessoryMlfb" child name as the row-level GetAccessoryMlfbOption.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetAntennaAccessoryMlfbOption(IGraph model, UserSelectionConfiguratorListElement accessoryElement)
        {
            return UserSelectionStructureHelper.GetChildString(model, accessoryElement, "AccessoryMlfb");
        }

        /// <summary>
        /// Row-level string child named "Connection".
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetConnectionOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "Connection");
        }

        /// <summary>
        /// Row-level string child named "DataTransmission".
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetDataTransmissionOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "DataTransmission");
        }

        public static UserSelectionConfiguratorOptionalString GetDeviceOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "Device");
        }

        /// <summary>
        /// Row-level boolean child named "NeedBraridexPlatform".
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetNeedBraridexPlatformOption(IGraph model, UserSelectionConfiguratorListElement row)
        {
            return UserSelectionStructureHelper.GetChildBool(model, row, "NeedBraridexPlatform");
        }

        /// <summary>
        /// The stored list name is "NetworksUnits" on the "Networks" page.
        /// </summary>
        public static UserSelectionConfiguratorList GetNetworkUnitsList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "Networks", "NetworksUnits");
        }

        /// <summary>
        /// Passes straight through to UserSelectionStructureHelper.GetPage with the caller's page
        /// name.
        /// </summary>
        public static UserSelectionConfiguratorComposition GetPage(IGraph model, string pageName)
        {
            return UserSelectionStructureHelper.GetPage(model, pageName);
        }

        /// <summary>
        /// Holds one of the values listed by RemoteNetworksHelper.GetRemoteNetworksValues.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetRemoteNetworksOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "RemoteNetworks");
        }

        /// <summary>
        /// Page-level string on "System" named "RemoteNetworksType".
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetRemoteNetworksTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "RemoteNetworksType");
        }

        public static UserSelectionConfiguratorOptionalInt GetBraridexUnitFactorOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildInt(model, articleRow, "UnitFactor");
        }

        /// <summary>
        /// Holds the product Mlfb that SetBraridexRemoteConnectItem writes into a row.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetBraridexUnitProductsOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "UnitProducts");
        }

        /// <summary>
        /// Reads the same "UnitFactor" child as GetBraridexUnitFactorOption, applied to a
        /// network-unit row.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetUnitFactorOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildInt(model, articleRow, "UnitFactor");
        }

        /// <summary>
        /// Row-level string child named "UnitName".
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetUnitNameOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "UnitName");
        }

        /// <summary>
        /// Page-level boolean on the "Networks" page named "VpnExceeded".
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetVpnExceededOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "Networks", "VpnExceeded");
        }
    }
}
