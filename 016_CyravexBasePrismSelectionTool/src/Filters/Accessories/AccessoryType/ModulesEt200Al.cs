/*
 * Tailors the ET 200AL accessory selection to the catalog module and its position. FilterItems
 * works on the group named Accessory. It makes the product graphic that matches the module's
 * article groups active and visible, and hides every option with X30 in its name for interface
 * modules. When the module sits at position 0 of an Extension rack on a device not of type
 * ET200_AL, it also preselects the last-sorted value in the X80 and X30 cable lists.
 * MapAccessoryMlfbs uses the same position test: on that first slot MLFBs pass through, elsewhere
 * they are replaced by their mapped counterparts where a mapping exists.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    public class ModulesEt200Al : IAccessoryTypeFilter
    {
        private readonly IProductService _productService;

        /// <summary>
        /// Names of the graphic options in the Accessory group; ReplaceArticleImage turns on at
        /// most one of them per article.
        /// </summary>
        private struct GraphicNames
        {
            public const string DigitalModuleM8 = "DigitalModulesM8_Graphic";
            public const string InterfaceModulePn = "InterfaceModulePN_Graphic";
            public const string InterfaceModuleDp = "InterfaceModuleDP_Graphic";
            public const string DigitalModuleM12X8 = "DigitalModulesM12_X8_Graphic";
            public const string DigitalModuleM12X4Diq = "DigitalModulesM12_X4_DIQ_Graphic";
            public const string DigitalModuleM12X4Di = "DigitalModulesM12_X4_DI_Graphic";
            public const string AnalogModule = "AnalogModule_Graphic";
            public const string IoLinkMaster = "IoLinkMaster_Graphic";
            public const string DigitalModuleM12X4FDI = "DigitalModulesM12_X4_FDI_Graphic";
        }

        public const string PowerCablesListOptionName = "X80_Cables";
        public const string EtCablesListOptionName = "X30_Cables";
        public const string AccessoryGroup = "Accessory";
        private const string X30 = "X30";

        public ModulesEt200Al(IProductService productService)
        {
            _productService = productService;
        }


        /// <summary>
        /// True only for a slot at position 0 of a rack whose type is Extension. A device of type
        /// ET200_AL always gives false, and so does a slot without a rack.
        /// </summary>
        private static bool IsModuleOnFirstAlSlot(Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            if (device.DeviceTypeId == "ET200_AL")
            {
                return false;
            }

            var rack = slot.GetRack(solutionGraph);
            return rack != null && rack.RackType == "Extension" && slot.SlotPositionInRack == 0;
        }

        private static void PreSelectAssembledOnceInList(
            IProductDefinitionGraph accessoryTypeGraph,
            string listOptionName)
        {
            var powerCableList =
                accessoryTypeGraph.GetInputElements<OptionList>().FirstOrDefault(ol => ol.Name == listOptionName);
            if (powerCableList == null)
            {
                return;
            }

            // Takes the value with the highest Sorting as the one to preselect; Last throws
            // InvalidOperationException when the list has no values.
            var pluggedAssembledOnceValue =
                accessoryTypeGraph.GetOptionListValuesFromOption(powerCableList)
                                  .OrderBy(olv => olv.Sorting)
                                  .Last();
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, powerCableList, pluggedAssembledOnceValue);
        }

        public void FilterItems(
            IProductDefinitionGraph accessoryTypeGraph,
            string catalogMlfb,
            IEnumerable<Group> accessoryGroups,
            Device device,
            Slot slot,
            ISolutionGraph solutionGraph)
        {
            // May be null when no group is named Accessory; it is passed to the graph lookups as
            // it is.
            var accessoryGroup = accessoryGroups.FirstOrDefault(g => g.Name == AccessoryGroup);
            ReplaceArticleImage(accessoryTypeGraph, accessoryGroup, catalogMlfb);
            // For interface modules, every option whose name contains X30 is hidden and
            // deactivated.
            if (_productService.IsMemberOfArticleGroup(catalogMlfb, "Interfacemodule"))
            {
                HideX30Options(accessoryTypeGraph, accessoryGroup);
            }

            // Cable preselection happens only on the first slot of an extension rack, which is the
            // same case in which MapAccessoryMlfbs passes MLFBs through unmapped.
            if (IsModuleOnFirstAlSlot(device, slot, solutionGraph))
            {
                PreSelectAssembledOnceInList(accessoryTypeGraph, PowerCablesListOptionName);
                PreSelectAssembledOnceInList(accessoryTypeGraph, EtCablesListOptionName);
            }
        }

        private static void HideX30Options(IProductDefinitionGraph accessoryTypeGraph, Group group)
        {
            // The name match is case-sensitive and matches anywhere in the name, so an option such
            // as X30_Cables is deactivated and hidden too.
            foreach (var option in accessoryTypeGraph.GetOptionsFromGroup(group).Where(x => x.Name.Contains(X30)))
            {
                option.DefaultActive = false;
                option.DefaultVisible = false;
            }
        }
        public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            // A null input is treated as an empty list.
            var accessoryMlfbsList = accessoryMlfbs?.ToList() ?? new List<string>();
            if (IsModuleOnFirstAlSlot(device, slot, solutionGraph))
            {
                return accessoryMlfbsList;
            }

            // Example: for inputs A and B where only A has a mapping A2, the result is [A2] and B
            // is dropped. The original list is returned only when no input maps at all.
            var result = accessoryMlfbsList.Select(Mlfbs.GetMappedEt200AlPreAssembledTwice).Where(mappedMlfb => !string.IsNullOrEmpty(mappedMlfb)).ToList();
            return !result.Any() ? accessoryMlfbsList : result;
        }

        public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
        {
            return true;
        }

        private void ReplaceArticleImage(
            IProductDefinitionGraph accessoryTypeGraph,
            Group accessoryGroup,
            string mlfb)
        {
            var optionsFromGroup = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).ToList();
            // Only the first matching article group decides the graphic, checked in this order:
            // interface module, analog, IoLink, digital. An article in none of these groups gets
            // no graphic change.
            if (_productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule"))
            {
                SetGraphicVisibilityForInterfaceModule(optionsFromGroup, mlfb);
            }
            else if (_productService.IsMemberOfArticleGroup(mlfb, "AnalogInput") || _productService.IsMemberOfArticleGroup(mlfb, "AnalogOutput"))
            {
                SetGraphicVisibility(optionsFromGroup, GraphicNames.AnalogModule);
            }
            else if (_productService.IsMemberOfArticleGroup(mlfb, "IoLink"))
            {
                SetGraphicVisibility(optionsFromGroup, GraphicNames.IoLinkMaster);
            }
            else if (_productService.IsMemberOfArticleGroup(mlfb, "DigitalInput") || _productService.IsMemberOfArticleGroup(mlfb, "DigitalOutput"))
            {
                SetGraphicVisibilityForDigitalModules(optionsFromGroup, mlfb);
            }
        }

        private void SetGraphicVisibilityForDigitalModules(List<Option> optionsFromGroup, string mlfb)
        {
            // M8 is checked before M12, so an article in both groups gets the M8 graphic.
            if (_productService.IsMemberOfArticleGroup(mlfb, "M8"))
            {
                SetGraphicVisibility(optionsFromGroup, GraphicNames.DigitalModuleM8);
            }
            else if (_productService.IsMemberOfArticleGroup(mlfb, "M12"))
            {
                SetGraphicByMlfb(mlfb, optionsFromGroup);
            }
        }

        private static void SetGraphicByMlfb(string mlfb, List<Option> optionsFromGroup)
        {
            // Three MLFBs have their own M12 graphics; every other M12 digital module falls back
            // to the X8 graphic.
            switch (mlfb)
            {
                case "6ES7141-5AF00-0BA0":
                    SetGraphicVisibility(optionsFromGroup, GraphicNames.DigitalModuleM12X4Di);
                    break;
                case "6ES7143-5AF00-0BA0":
                    SetGraphicVisibility(optionsFromGroup, GraphicNames.DigitalModuleM12X4Diq);
                    break;
                case "6ES7146-5FF00-0BA0":
                    SetGraphicVisibility(optionsFromGroup, GraphicNames.DigitalModuleM12X4FDI);
                    break;
                default:
                    SetGraphicVisibility(optionsFromGroup, GraphicNames.DigitalModuleM12X8);
                    break;
            }
        }

        private void SetGraphicVisibilityForInterfaceModule(List<Option> optionsFromGroup, string mlfb)
        {
            // Profibus is checked before Profinet; an interface module in neither group keeps its
            // graphics unchanged.
            if (_productService.IsMemberOfArticleGroup(mlfb, "Profibus"))
            {
                SetGraphicVisibility(optionsFromGroup, GraphicNames.InterfaceModuleDp);
            }
            else if (_productService.IsMemberOfArticleGroup(mlfb, "Profinet"))
            {
                SetGraphicVisibility(optionsFromGroup, GraphicNames.InterfaceModulePn);
            }
        }

        private static void SetGraphicVisibility(List<Option> optionsFromGroup, string diGraphic)
        {
            // Only the named graphic is turned on; other graphics keep their defaults, and a
            // missing or non-graphic option is ignored.
            var activeGraphic = optionsFromGroup.FirstOrDefault(item => item.Name == diGraphic) as GraphicOption;
            if (null == activeGraphic)
            {
                return;
            }

            activeGraphic.DefaultActive = true;
            activeGraphic.DefaultVisible = true;
        }
    }
}
