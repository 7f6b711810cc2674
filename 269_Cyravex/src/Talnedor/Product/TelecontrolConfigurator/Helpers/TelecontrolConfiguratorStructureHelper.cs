using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers
{
    public static class TelecontrolConfiguratorStructureHelper
    {

        /// <summary>
        /// Gets the antennaAccessoryMlfb option
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <param name="accessoryElement">The accessoryElement</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetAntennaAccessoryMlfbOption(this IGraph model, UserSelectionConfiguratorListElement accessoryElement)
        {
            return UserSelectionStructureHelper.GetChildString(model, accessoryElement, "AccessoryMlfb");
        }

        /// <summary>
        /// Gets the antennaCableListOption
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorList GetAntennaCableListOption(this IGraph model)
        {
           
            return UserSelectionStructureHelper.GetListOnPage(model, "System",
                "AntennaCableProcessor");
        }

        /// <summary>
        /// Gets the antennaItemAntennaAccessoriesList
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <param name="antennaOptionRow">The antennaOptionRow</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorList GetAntennaItemAntennasAccessoriesList(this IGraph model, UserSelectionConfiguratorListElement antennaOptionRow)
        {
            return UserSelectionStructureHelper.GetChildList(model, antennaOptionRow, "Accessories");
        }

        /// <summary>
        /// Gets the antennaItemAntennasAccessoriesMlfbOption
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <param name="accessoriesRow">The accessoriesRow</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetAntennaItemAntennasAccessoriesMlfbOption(this IGraph model, UserSelectionConfiguratorListElement accessoriesRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, accessoriesRow, "AccessoryMlfb");
        }

        /// <summary>
        /// Gets the antennaItemAntennasFactor option
        /// </summary>
        /// <param name="actualModel">The configurator model</param>
        /// <param name="antennaOptionRow">The antennaOptionRow</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalInt GetAntennaItemAntennasFactorOption(this IGraph actualModel, UserSelectionConfiguratorListElement antennaOptionRow)
        {
            return UserSelectionStructureHelper.GetChildInt(actualModel, antennaOptionRow, "AntennaFactor");
        }

        /// <summary>
        /// Gets the antennaItemAntennasList
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <param name="antennaItemRow">The antennaItemRow</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorList GetAntennaItemAntennasList(this IGraph model, UserSelectionConfiguratorListElement antennaItemRow)
        {
            return UserSelectionStructureHelper.GetChildList(model, antennaItemRow, "Antennas");
        }

        /// <summary>
        /// Gets the antennaItemAntennasMlfbOption
        /// </summary>
        /// <param name="actualModel">The configurator model</param>
        /// <param name="antennaOptionRow">The antennaOptionRow</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetAntennaItemAntennasMlfbOption(this IGraph actualModel, UserSelectionConfiguratorListElement antennaOptionRow)
        {
            return UserSelectionStructureHelper.GetChildString(actualModel, antennaOptionRow, "AntennaMlfb");
        }

        /// <summary>
        /// Gets the antennaItemAntennasVisibilityOption
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <param name="articleRow">The articleRow</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalBool GetAntennaItemAntennasVisibilityOption(this IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildBool(model, articleRow, "AntennasVisibility");
        }

        /// <summary>
        /// Gets the antennaItemOption
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <param name="articleRow">The articleRow</param>
        /// <param name="componentOption">The componentOption</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetAntennaItemOption(this IGraph model, UserSelectionConfiguratorListElement articleRow, string componentOption)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, componentOption);
        }

        /// <summary>
        /// Gets the compact Rtu option
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetCompactRtuOption(this IGraph model)
        {
           
            return UserSelectionStructureHelper.GetStringOnPage(model, "System",
                "CompactRtuOption");
        }

        /// <summary>
        /// Gets the controller option
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetControllerOption(this IGraph model)
        {
           
            return UserSelectionStructureHelper.GetStringOnPage(model, "System",
                "Controller");
        }

        /// <summary>
        /// Gets the networkComponentAntennaItemsList
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorList GetNetworkComponentAntennaItemsList(this IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "NetworkComponents",
                "NetworkComponentAntennaItems");
        }

        /// <summary>
        /// Gets the networkComponentOption
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <param name="networkComponent">The networkComponent</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetNetworkComponentOption(this IGraph model, string networkComponent)
        {
           
            return UserSelectionStructureHelper.GetStringOnPage(model, "NetworkComponents",
                networkComponent);
        }

        /// <summary>
        /// Gets the network type option
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetNetworkTypeOption(this IGraph model)
        {
           
            return UserSelectionStructureHelper.GetStringOnPage(model, "System",
                "NetworkType");
        }

        /// <summary>
        /// Gets the networkUnitsList
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorList GetNetworkUnitsList(this IGraph model)
        {

            return UserSelectionStructureHelper.GetListOnPage(model, "Networks",
                "NetworksUnits");
        }

        /// <summary>
        /// Gets the page by the given name
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <param name="pageName">The pageName</param>
        /// <returns>The Childcollection of the page</returns>
        public static UserSelectionConfiguratorComposition GetPage(this IGraph model, string pageName)
        {
           
            return UserSelectionStructureHelper.GetPage(model, pageName);
        }

        /// <summary>
        /// Gets the protocol option
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetProtocolOption(this IGraph model)
        {
           
            return UserSelectionStructureHelper.GetStringOnPage(model, "System",
                "Protocol");
        }

        /// <summary>
        /// Gets the telecontrolComponentOption
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetTelecontrolComponentOption(this IGraph model)
        {
           
            return UserSelectionStructureHelper.GetStringOnPage(model, "System",
                "TelecontrolComponent");
        }

        /// <summary>
        /// Gets the rtuTypeOption
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetRtuTypeOption(this IGraph model)
        {
           
            return UserSelectionStructureHelper.GetStringOnPage(model, "System",
                "RtuType");
        }

        /// <summary>
        /// Gets the busAdapter option
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetBusAdapterOption(this IGraph model)
        {
           
            return UserSelectionStructureHelper.GetStringOnPage(model, "System",
                "BusAdapter");
        }

        /// <summary>
        /// Gets the networkComponent option
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalString GetNetworkComponentOption(this IGraph model)
        {

            return UserSelectionStructureHelper.GetStringOnPage(model, "System",
                "NetworkComponent");
        }
        /// <summary>
        /// Gets the railway application option
        /// </summary>
        /// <param name="model">The configurator model</param>
        /// <returns>The Optional</returns>
        public static UserSelectionConfiguratorOptionalBool GetRailwayApplicationOption(this IGraph model)
        {

            return UserSelectionStructureHelper.GetBoolOnPage(model, "System",
                "RailwayApplication");
        }
        /// <summary>
        /// Gets the value from given option
        /// </summary>
        /// <param name="actualModel">The actualModel</param>
        /// <param name="pageName">The page Name</param>
        /// <param name="optionName">The option Name</param>
        /// <returns>The Value or empty String</returns>
        public static string TryGetValueFromOption(this IGraph actualModel, string pageName, string optionName)
        {
            UserSelectionConfiguratorOptionalString option = UserSelectionStructureHelper.GetStringOnPage(actualModel, pageName, optionName);

            return option.HasValue ? option.Value : string.Empty;
        }
    }
}
