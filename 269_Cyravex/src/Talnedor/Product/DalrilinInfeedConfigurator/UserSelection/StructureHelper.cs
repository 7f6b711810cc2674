/*
 * Extension methods on the configurator graph that find user-selection options for the infeed
 * configurator by page id and option id, handing every lookup to UserSelectionStructureHelper.
 * Page-level options are found by page and id. Load-feeder options are found by first getting the
 * feeder elements from the "InfeedSystem.LoadFeeders" list and then reading child options of one
 * element. The slot totals combine both kinds: they walk the feeder elements and add the reserve
 * read from the page. Every getter returns an optional wrapper that may be null, so callers are
 * expected to null-check it, as the slot helpers below do.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection
{
    internal static class StructureHelper
    {
        /// <summary>
        /// The feeder list sits on the "InfeedSystem" page; GetLoadFeeders and the slot totals
        /// start from the list this returns.
        /// </summary>
        public static UserSelectionConfiguratorList GetLoadFeedersList(this IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "InfeedSystem", "InfeedSystem.LoadFeeders");
        }

        /// <summary>
        /// Feeds the list element from GetLoadFeedersList to the shared ordering helper, so the
        /// elements come back in that helper's order rather than in graph order.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetLoadFeeders(this IGraph model)
        {
            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, GetLoadFeedersList(model));
        }

        /// <summary>
        /// Per-feeder lookups search under the given list element, not the whole page, so the same
        /// option id can exist once for each feeder.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetLoadFeederBusinessObjectOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildString(model, loadFeeder, "LoadFeeder.BusinessObject");
        }

        public static UserSelectionConfiguratorOptionalString GetLoadFeederDisplayNameOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildString(model, loadFeeder, "LoadFeeder.DisplayName");
        }

        public static UserSelectionConfiguratorOptionalBool GetLoadFeederLinkModuleOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildBool(model, loadFeeder, "LoadFeeder.HasLinkModule");
        }

        public static UserSelectionConfiguratorOptionalBool GetLoadFeederAssignableOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildBool(model, loadFeeder, "LoadFeeder.IsAssignable");
        }

        public static UserSelectionConfiguratorOptionalBool GetLoadFeederAssignedOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildBool(model, loadFeeder, "LoadFeeder.IsAssigned");
        }

        public static UserSelectionConfiguratorOptionalBool GetLoadFeederSinglePoleOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildBool(model, loadFeeder, "LoadFeeder.IsSinglePole");
        }

        public static UserSelectionConfiguratorOptionalBool GetLoadFeederSeparateLayoutOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildBool(model, loadFeeder, "LoadFeeder.SeparateLayout");
        }

        public static UserSelectionConfiguratorOptionalBool GetLoadFeederDerating80PercentOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildBool(model, loadFeeder, "LoadFeeder.Derating80Percent");
        }

        public static UserSelectionConfiguratorOptionalBool GetLoadFeederHasIntegratedLinkModuleOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildBool(model, loadFeeder, "LoadFeeder.HasIntegratedLinkModule");
        }

        /// <summary>
        /// Read by SelectedLoadFeederSlots as the number of slots an assigned feeder takes up.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetLoadFeederSlotCountOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildInt(model, loadFeeder, "LoadFeeder.SlotCount");
        }

        public static UserSelectionConfiguratorOptionalBool GetLoadFeederUsableWithContactorBaseOption(this IGraph model, UserSelectionConfiguratorListElement loadFeeder)
        {
            return UserSelectionStructureHelper.GetChildBool(model, loadFeeder, "LoadFeeder.UsableWithContactorBase");
        }

        /// <summary>
        /// Page-level lookups take no feeder element; they resolve an option by page id and option
        /// id alone.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetContactorBaseOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "InfeedSystem", "InfeedSystem.UseContactorBase");
        }

        public static UserSelectionConfiguratorOptionalString GetInfeedSideOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "InfeedSystem", "InfeedSystem.InfeedSide");
        }

        public static UserSelectionConfiguratorOptionalInt GetReserveOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "InfeedSystem", "InfeedSystem.Reserve");
        }

        /// <summary>
        /// This getter and the two after it read from the "Accessories" page rather than
        /// "InfeedSystem".
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetExtensionModuleCountOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "Accessories", "Accessories.ExtensionModuleCount");
        }

        public static UserSelectionConfiguratorOptionalBool GetSeparateConsumersSelectedOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "Accessories", "Accessories.SeparateConsumersSelected");
        }

        public static UserSelectionConfiguratorOptionalInt GetExtensionConnectorBroadOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, "Accessories", "Accessories.ExtensionConnectorBroadCount");
        }

        /// <summary>
        /// Adds the slots of the assigned feeders to the reserve. For example, feeders with slot
        /// counts 2 and 3 that are assigned, a third with 4 that is not, and a reserve of 1 give 2
        /// + 3 + 1 = 6.
        /// </summary>
        public static int TotalRequiredSlots(this IGraph model)
        {
            return SelectedLoadFeederSlots(model) + ReserveSlots(model);
        }

        /// <summary>
        /// A feeder counts only if its assigned option exists and is true; a missing assigned
        /// option is treated as false and a missing slot count as 0, so an incomplete feeder adds
        /// nothing instead of throwing.
        /// </summary>
        private static int SelectedLoadFeederSlots(IGraph model)
        {
            return GetLoadFeeders(model)
                .Where(userSelectionLoadFeeder => GetLoadFeederAssignedOption(model, userSelectionLoadFeeder)?.Value ?? false)
                .Sum(lf => GetLoadFeederSlotCountOption(model, lf)?.Value ?? 0);
        }

        private static int ReserveSlots(IGraph model)
        {
            var reserve = GetReserveOption(model);
            // A reserve option that is missing or has no value adds 0 slots.
            return reserve?.HasValue == true ? reserve.Value : 0;
        }

        /// <summary>
        /// Read from the "InfeedSystem" page like the contactor-base option, but under a separate
        /// id.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetCanCreateContactorBasesOption(this IGraph model)
        {
            return UserSelectionStructureHelper.GetBoolOnPage(model, "InfeedSystem", "InfeedSystem.CanHaveContactorBases");
        }
    }
}
