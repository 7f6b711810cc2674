/*
 * For the interface-module slot at rack position 1, preselects the "EM_3_M12" value of the first
 * accessory group's "ElectronicModuleModus" option list. When the catalog article is a Profinet
 * interface module, it then reads the "CableMedium" property of the module plugged in that slot.
 * It maps that medium to an option list value. A mapped medium hides and deactivates every article
 * option in the group and makes the mapped value the only selected one. An unmapped or absent
 * medium keeps the default. The other two interface members accept every slot and pass MLFBs
 * through unchanged.
 */
namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.ProductDefinition.Model;
    using Cyravex.Business.ProductDefinition.Model.BaseObjects;
    using Cyravex.Business.ProductDefinition.Model.Structure;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.Graph;

    internal sealed class Et200ProProfinetImEm3 : IAccessoryTypeFilter
    {
        private const string OptionListName = "ElectronicModuleModus";
        private const string DefaultFoArticleOptionName = "EM_3_PushPullFO";
        private const string DefaultCuArticleOptionName = "EM_3_M12";

        private const int ImSlotPosition = 1;

        /// <summary>
        /// Keys are compared with the default case-sensitive string comparer, so "FO" maps to the
        /// push-pull value while "fo" finds nothing and leaves the earlier Cu preselection in
        /// place.
        /// </summary>
        private static readonly Dictionary<string, string> CableMediumToOptionListValue = new()
        {
            { "FO", "EM_3_PushPullFO" },
            { "Cu", "EM_3_M12" }
        };

        private readonly IProductService _productService;

        public Et200ProProfinetImEm3(IProductService productService)
        {
            _productService = productService;
        }

        public void FilterItems(
            IProductDefinitionGraph accessoryTypeGraph,
            string catalogMlfb,
            IEnumerable<Group> accessoryGroups,
            Device device,
            Slot slot,
            ISolutionGraph solutionGraph)
        {
            // Slots at any other rack position leave the accessory graph untouched.
            if (slot.SlotPositionInRack == ImSlotPosition)
            {
                SetDefaultTerminalModuleOption(accessoryTypeGraph, accessoryGroups, catalogMlfb, slot, solutionGraph);
            }
        }

        private void SetDefaultTerminalModuleOption(
            IProductDefinitionGraph accessoryTypeGraph,
            IEnumerable<Group> accessoryGroups,
            string catalogMlfb,
            Slot slot,
            ISolutionGraph solutionGraph)
        {
            Group? accessoryGroup = accessoryGroups.FirstOrDefault();

            if (accessoryGroup is null)
            {
                return;
            }

            // Materialized because the options are scanned twice: once here for the option list
            // and again later for the article options.
            List<Option> options = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).ToList();

            OptionList? optionList = options.OfType<OptionList>().FirstOrDefault(artOpt => artOpt.Name == OptionListName);

            if (optionList is null)
            {
                return;
            }

            List<OptionListValue> optionListValues = accessoryTypeGraph.GetOptionListValuesFromOption(optionList).ToList();

            // First throws if the list has no value with this name, so an "ElectronicModuleModus"
            // list is expected to contain it. Setting it here does not clear Selected on the other
            // values; only ConfigureOptionsByCableMedium does that.
            OptionListValue optionListValueCu = optionListValues.First(opt => opt.Name == DefaultCuArticleOptionName);

            optionListValueCu.Selected = true;

            // Articles that are not Profinet interface modules stop here with the Cu value
            // preselected.
            if (!IsProfinetIm(catalogMlfb))
            {
                return;
            }

            string? cableMedium = GetCableMedium(slot, solutionGraph);

            if (cableMedium == null)
            {
                return;
            }

            ConfigureOptionsByCableMedium(cableMedium, options.OfType<ArticleOption>(), optionListValues);
        }

        private static void ConfigureOptionsByCableMedium(
            string cableMedium,
            IEnumerable<ArticleOption> articleOptions,
            List<OptionListValue> listOptions)
        {
            // An unmapped medium returns before any change, so article options stay visible and
            // the Cu preselection stands.
            if (!CableMediumToOptionListValue.TryGetValue(cableMedium, out string? optionListValueName))
            {
                return;
            }

            // Every article option in the group is hidden and deactivated, leaving the option list
            // as the only choice shown.
            foreach (ArticleOption articleOption in articleOptions)
            {
                articleOption.DefaultVisible = false;
                articleOption.DefaultActive = false;
            }

            // Selection is exclusive: for medium "FO" the value "EM_3_PushPullFO" becomes
            // selected, and "EM_3_M12" and every other value become unselected.
            foreach (OptionListValue option in listOptions)
            {
                option.Selected = option.Name == optionListValueName;
            }
        }

        private static string? GetCableMedium(Slot slot, ISolutionGraph solutionGraph)
        {
            Module? module = solutionGraph.GetModule(slot);

            if (module is null)
            {
                return null;
            }

            // A missing property and an empty string both end as null, so the caller needs only
            // one null check.
            string? cableMedium = module["CableMedium"]?.ToString();

            if (!string.IsNullOrEmpty(cableMedium))
            {
                return cableMedium;
            }

            return null;
        }

        private bool IsProfinetIm(string catalogMlfb)
        {
            // Both checks must hold, and the property comparison is exact, so "PROFINET" in other
            // casing would not count.
            return _productService.IsMemberOfArticleGroup(catalogMlfb, "Interfacemodule") &&
                   _productService.GetArticlePropertyValue(catalogMlfb, "NetworkInterfaceType").AsString() == "Profinet";
        }

        /// <summary>
        /// Reports that this accessory type applies for every article and slot.
        /// </summary>
        public bool HasAccessoriesType(
            string catalogMlfb,
            Slot slot,
            ISolutionGraph solutionGraph)
        {
            return true;
        }

        /// <summary>
        /// Returns the accessory MLFBs unchanged.
        /// </summary>
        public IEnumerable<string> MapAccessoryMlfbs(
            string catalogMlfb,
            IEnumerable<string> accessoryMlfbs,
            Device device,
            Slot slot,
            ISolutionGraph solutionGraph)
        {
            return accessoryMlfbs;
        }
    }
}
