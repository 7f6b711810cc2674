/*
 * Gives typed access to the configurator's option tree, so callers need not repeat child and page
 * names. Each method passes a fixed name to a structure helper, either for a child under a given
 * row or for an item on a named page ("Networks" or "System"). The child names match those that
 * the ConfiguratorFactory initializers create. Several lists reuse a child name, so the row passed
 * in, not the method called, decides which option comes back.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers
{
    public static class StructureHelper
    {
        /// <summary>
        /// Reads the BraridexProductUnits list on the System page, whose elements
        /// InitializeBraridexProducts fills.
        /// </summary>
        public static UserSelectionConfiguratorList GeBraridexProductUnitsList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "System", "BraridexProductUnits");
        }

        /// <summary>
        /// Takes a NetworksUnits row and returns that unit's own Accessories list.
        /// </summary>
        public static UserSelectionConfiguratorList GetAccessoriesList(IGraph model, UserSelectionConfiguratorListElement row)
        {
            return UserSelectionStructureHelper.GetChildList(model, row, "Accessories");
        }

        /// <summary>
        /// Enabled and Ordered are both bool children of the same Accessories row.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetAccessoryEnabledOption(IGraph model, UserSelectionConfiguratorListElement element)
        {
            return UserSelectionStructureHelper.GetChildBool(model, element, "Enabled");
        }

        /// <summary>
        /// Reads AccessoryMlfb from an Accessories row; GetAntennaAccessoryMlfbOption makes the
        /// identical lookup for a UnitAccessories row.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetAccessoryMlfbOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "AccessoryMlfb");
        }

        /// <summary>
        /// This overload takes no row and reads AccessoryMlfb from the System page instead of from
        /// a list row.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetAccessoryMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "AccessoryMlfb");
        }

        public static UserSelectionConfiguratorOptionalBool GetAccessoryOrderedOption(IGraph model, UserSelectionConfiguratorListElement element)
        {
            return UserSelectionStructureHelper.GetChildBool(model, element, "Ordered");
        }

        /// <summary>
        /// Unlike the other methods, this one reads through
        /// UserSelectionConfiguratorHelper.GetChild, takes any composition and casts the result to
        /// a list. The explicit cast throws InvalidCastException if the child named UnitAccessories
        /// is not a list. Pass an AntennaAccessories row.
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
        /// Same child name as GetBraridexUnitFactorOption and GetUnitFactorOption; the row passed in
        /// decides which list's factor is read.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetAntennaAccessoriesUnitFactorOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildInt(model, articleRow, "UnitFactor");
        }

        /// <summary>
        /// Takes a NetworksUnits row; each unit owns its own AntennaAccessories list.
        /// </summary>
        public static UserSelectionConfiguratorList GetAntennaAccessoriesUnitList(IGraph model, UserSelectionConfiguratorListElement row)
        {
            return UserSelectionStructureHelper.GetChildList(model, row, "AntennaAccessories");
        }

        public static UserSelectionConfiguratorOptionalString GetAntennaAccessoryMlfbOption(IGraph model, UserSelectionConfiguratorListElement accessoryElement)
        {
            return UserSelectionStructureHelper.GetChildString(model, accessoryElement, "AccessoryMlfb");
        }

        /// <summary>
        /// Connection, DataTransmission and Device are string options of a NetworksUnits row.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetConnectionOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "Connection");
        }

        public static UserSelectionConfiguratorOptionalString GetDataTransmissionOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "DataTransmission");
        }

        public static UserSelectionConfiguratorOptionalString GetDeviceOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "Device");
        }

        /// <summary>
        /// NeedBraridexPlatform is a per-unit flag on a NetworksUnits row.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetNeedBraridexPlatformOption(IGraph model, UserSelectionConfiguratorListElement row)
        {
            return UserSelectionStructureHelper.GetChildBool(model, row, "NeedBraridexPlatform");
        }

        /// <summary>
        /// The unit list lives on the "Networks" page, while the Braridex product list and the
        /// remote network options live on "System".
        /// </summary>
        public static UserSelectionConfiguratorList GetNetworkUnitsList(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "Networks", "NetworksUnits");
        }

        /// <summary>
        /// Passes a page name of any kind straight through.
        /// </summary>
        public static UserSelectionConfiguratorComposition GetPage(IGraph model, string pageName)
        {
           return UserSelectionStructureHelper.GetPage(model, pageName);
        }
        /// <summary>
        /// RemoteNetworks and RemoteNetworksType are page-level strings on System, not options of a
        /// row.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetRemoteNetworksOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "RemoteNetworks");
        }

        public static UserSelectionConfiguratorOptionalString GetRemoteNetworksTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "System", "RemoteNetworksType");
        }

        /// <summary>
        /// Expects a row from BraridexProductUnits, where UnitFactor is created with the range 1 to
        /// 100.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetBraridexUnitFactorOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildInt(model, articleRow, "UnitFactor");
        }

        public static UserSelectionConfiguratorOptionalString GetBraridexUnitProductsOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "UnitProducts");
        }
        /// <summary>
        /// Meant for a NetworksUnits row, whose UnitFactor is also bounded 1 to 100; the lookup
        /// itself is identical to GetBraridexUnitFactorOption.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetUnitFactorOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildInt(model, articleRow, "UnitFactor");
        }
        public static UserSelectionConfiguratorOptionalString GetUnitNameOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "UnitName");
        }
        /// <summary>
        /// VpnExceeded is the page-level flag that InitializeUnits adds beside the NetworksUnits
        /// list.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetVpnExceededOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "Networks", "VpnExceeded");
        
        }
    }
}
