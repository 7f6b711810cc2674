/*
 * Hides signal-board and battery-board options in the S7-1200 signal-board accessory group, and
 * removes a fixed list of signal-board article numbers from accessory lists. FilterItems finds the
 * group by name and then runs two independent steps. Battery boards are hidden for every catalog
 * number. Signal-board options and the fixed signal-board numbers are dropped only when the
 * catalog number contains "2XB0".
 */
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    public class CpusS71200 : IAccessoryTypeFilter
    {
        /// <summary>
        /// Name of the group FilterItems looks for; when no group has this name, nothing is
        /// filtered.
        /// </summary>
        const string s71200AccessoryGroup = "AccessoryGroupSignalBoard";
        const string signalBoardModus = "AccessoryGroupSignalBoardModus";
        const string signalBoardHeader = "AccessoryGroupSignalBoardHeader";
        const string batteryBoardModus = "AccessoryGroupBatteryBoardModus";
        const string batteryBoardHeader = "AccessoryGroupBatteryBoardHeader";

        public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Business.SelectionTool.Model.Device device, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            // Only the first group with a matching name is handled.
            var s71200Group = accessoryGroups.FirstOrDefault(item => item.Name == s71200AccessoryGroup);

            if (null == s71200Group)
            {
                return;
            }

            FilterSignalBoards(accessoryTypeGraph, catalogMlfb, s71200Group);
            // Runs even when the signal-board step returned early, because each step has its own
            // early returns.
            FilterBatteryBoards(accessoryTypeGraph, s71200Group);
        }

        private static void FilterBatteryBoards(IProductDefinitionGraph accessoryTypeGraph, Group accessoryGroup)
        {
            // The "as OptionList" cast gives null for an option of another type, which ends the
            // method just as a missing option does.
            var batteryBoardOption = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).FirstOrDefault(item => item.Name == batteryBoardModus) as OptionList;

            if (null == batteryBoardOption)
            {
                return;
            }

            var batteryBoardHeaderOption = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).FirstOrDefault(item => item.Name == batteryBoardHeader) as HeaderOption;

            if (null == batteryBoardHeaderOption)
            {
                return;
            }

            // Both options are hidden only when both were found; if either is missing, neither is
            // changed.
            batteryBoardOption.DefaultVisible = false;
            batteryBoardHeaderOption.DefaultVisible = false;
        }

        private static void FilterSignalBoards(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, Group accessoryGroup)
        {
            //"mit Signalbaugruppe" ist immer aktiv und nicht abwählbar
            var signalBoardOption = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).FirstOrDefault(item => item.Name == signalBoardModus) as OptionList;

            if (null == signalBoardOption)
            {
                return;
            }

            var signalBoardHeaderOption = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).FirstOrDefault(item => item.Name == signalBoardHeader) as HeaderOption;

            if (null == signalBoardHeaderOption)
            {
                return;
            }

            // Case-sensitive substring test anywhere in the catalog number, so any number
            // containing "2XB0" hides the signal-board options.
            if (!catalogMlfb.Contains("2XB0"))
            {
                return;
            }

            signalBoardOption.DefaultVisible = false;
            signalBoardHeaderOption.DefaultVisible = false;
        }

        /// <summary>
        /// Reports accessories for every catalog number and slot.
        /// </summary>
        public bool HasAccessoriesType(string catalogMlfb, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            return true;
        }

        public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Business.SelectionTool.Model.Device device, Business.SelectionTool.Model.Slot slot, Business.SelectionTool.Model.ISolutionGraph solutionGraph)
        {
            //alle potenziellen Signalbaugruppen entfernen
            //die gültigen Baugruppen werden im Calculationplugin S7_1200_M2XBxx_EQ gesetzt
            var signalBoards = new string[]
            {
                "6AG1232-4HA30-5XB0",
                "6AG1222-1AD30-5XB0",
                "6AG1222-1BD30-5XB0",
                "6AG1223-3BD30-5XB0",
                "6AG1223-3AD30-5XB0",
                "6AG1223-0BD30-5XB0"
            };

            // Same "2XB0" test as FilterSignalBoards, so trimming the article list matches hiding
            // the options.
            if (!catalogMlfb.Contains("2XB0"))
            {
                return accessoryMlfbs;
            }

            // Except matches whole strings case-sensitively and also drops duplicates. For
            // example, ["6AG1222-1AD30-5XB0", "X", "X"] becomes ["X"].
            return accessoryMlfbs.Except(signalBoards);
        }
    }
}
