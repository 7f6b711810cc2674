/*
 * Reads the named child options of an ASI system composition and of its slave rows from the graph.
 * Each getter wraps one UserSelectionStructureHelper lookup under a fixed child name. String
 * options, the int slave count and the two child lists are all fetched this way. Lists come back
 * as their ordered children through UserSelectionConfiguratorListHelper. The triggered actions
 * call these getters inside their per-composition loops, and several of these child names reappear
 * there as trigger names.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper {
    public static class AsiStructureHelper {
        /// <summary>
        /// The composition-level getters take the ASI system composition; the slave getters further
        /// down take a list element row instead.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetAsiDataCouplingTypesOption(IGraph model, UserSelectionConfiguratorComposition asiSystemComposition) {
            return UserSelectionStructureHelper.GetChildString(model, asiSystemComposition, "AsiDataCouplingType");
        }

        public static UserSelectionConfiguratorOptionalString GetAsiDecouplingMlfbOption(IGraph model, UserSelectionConfiguratorComposition composition) {
            return UserSelectionStructureHelper.GetChildString(model, composition, "AsiDataDecouplingMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetAsiMasterDeviceTypeOption(IGraph model, UserSelectionConfiguratorComposition composition) {
            return UserSelectionStructureHelper.GetChildString(model, composition, "AsiMasterDeviceType");
        }

        public static UserSelectionConfiguratorOptionalString GetAsiMasterMlfbOption(IGraph model, UserSelectionConfiguratorComposition composition) {
            return UserSelectionStructureHelper.GetChildString(model, composition, "AsiMasterMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetAsiPowerSupplyMlfbOption(IGraph model, UserSelectionConfiguratorComposition composition) {
            return UserSelectionStructureHelper.GetChildString(model, composition, "AsiPowerSupplyMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetErrorMessageOption(IGraph model, UserSelectionConfiguratorComposition composition) {
            return UserSelectionStructureHelper.GetChildString(model, composition, "ErrorMessage");
        }

        public static UserSelectionConfiguratorOptionalString GetPowerSupplyTypeOption(IGraph model, UserSelectionConfiguratorComposition asiSystemComposition) {
            return UserSelectionStructureHelper.GetChildString(model, asiSystemComposition, "AsiPowerSupplyType");
        }

        /// <summary>
        /// This is the only int-typed getter; SetErrorMessageVisibility sums its Value across the
        /// slave rows of a composition.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetSlaveCountOption(IGraph model, UserSelectionConfiguratorListElement slaveRow) {
            return UserSelectionStructureHelper.GetChildInt(model, slaveRow, "SlaveCount");
        }

        public static UserSelectionConfiguratorOptionalString GetSlaveMlfbOption(IGraph model, UserSelectionConfiguratorListElement slaveRow) {
            return UserSelectionStructureHelper.GetChildString(model, slaveRow, "SlaveMlfb");
        }

        /// <summary>
        /// Unlike its neighbours, its name has no Option suffix, but it returns the same option
        /// type through the same lookup.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetSlaveAccessoryMlfb(IGraph model, UserSelectionConfiguratorListElement row) {
            return UserSelectionStructureHelper.GetChildString(model, row, "SlaveAccessoryMlfb");
        }

        /// <summary>
        /// Works in two steps: it fetches the Slaves list child of the composition, then returns
        /// that list's elements in the order the list helper gives. Each element is one slave row
        /// for the slave getters above.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetSlaveRows(IGraph model, UserSelectionConfiguratorComposition asiSystemComposition) {
            UserSelectionConfiguratorList list = UserSelectionStructureHelper.GetChildList(model, asiSystemComposition, "Slaves");

            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list);
        }

        /// <summary>
        /// Uses the same two-step lookup one level deeper: the SlaveAccessoryList child of a slave
        /// row, returned as ordered elements.
        /// </summary>
        public static IEnumerable<UserSelectionConfiguratorListElement> GetSlaveAccessoriesRows(IGraph model, UserSelectionConfiguratorListElement slaveRow) {
            UserSelectionConfiguratorList list = UserSelectionStructureHelper.GetChildList(model, slaveRow, "SlaveAccessoryList");

            return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, list);
        }
    }
}
