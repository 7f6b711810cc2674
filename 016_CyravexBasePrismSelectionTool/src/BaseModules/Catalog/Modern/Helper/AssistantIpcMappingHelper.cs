/*
 * Builds an IPC product definition graph for one device type, writes the user's assistant filter
 * selections into it, runs the conditioned action processor and reads the resulting configuration
 * back as an MLFB string. PerformAssistantMapping is the public entry point and fixes the order:
 * load the graph, copy the filter settings, switch the internal mapping option on, process, switch
 * it off, then read the MLFB. List filters mark the matching list value as user-selected and make
 * its enclosing groups visible. Spinner filters write a numeric user value. A missing mapping
 * option, or a spinner mapped to anything but an OptionNumber, raises CatalogPresenterException.
 */
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Helper.Ipc;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.ProductDefinition.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.Services;
using Cyravex.Graph;
using IdentifiableAssociation = Cyravex.Business.ProductDefinition.Model.Associations.IdentifiableAssociation;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;

public static class AssistantIpcMappingHelper
{
    private static void CopyFilterItemSelectionToTypeGraph(IBusinessObject filterItem, IProductDefinitionGraph productDefinitionGraph)
    {
        // The assistant option is looked up by the filter item's AssistantValueKey property; a
        // value that is not a string is passed on as null.
        var assistantId = filterItem.GetProperty("AssistantValueKey") as string;
        var assistantOption = productDefinitionGraph.GetAssistantOption(assistantId);

        // List options are checked first, and the filter item's Name selects the list value, so a
        // spinner bound to a list option is handled as a list.
        if (assistantOption is OptionList assistantOptionList)
        {
            SetFilterSelectionToListOption(productDefinitionGraph, assistantOptionList, filterItem.Name);
            return;
        }

        // Filter items that are neither bound to a list option nor spinners are skipped.
        if (filterItem is SpinnerOption spinnerOption)
        {
            SetFilterSelectionToSimpleOption(assistantOption, spinnerOption);
        }
    }

    private static void CopyFilterSettingsToProductTypeGraph(IEnumerable<IBusinessObject> selectedFilterItems, IProductDefinitionGraph productDefinitionGraph)
    {
        foreach (var filterItem in selectedFilterItems)
        {
            CopyFilterItemSelectionToTypeGraph(filterItem, productDefinitionGraph);
        }
    }

    private static void EnableVisibilityForParentGroups(IProductDefinitionGraph productDefinitionGraph, OptionList optionList)
    {
        // Walks from the option's group up through every parent until there is none, setting both
        // DefaultVisible and Visible so the selected value is not hidden by a collapsed ancestor.
        Group parentGroup = productDefinitionGraph.GetGroup(optionList);
        while (parentGroup is not null)
        {
            parentGroup.DefaultVisible = true;
            parentGroup.Visible = true;
            parentGroup = productDefinitionGraph.GetParentGroup(parentGroup);
        }
    }

    private static IProductDefinitionGraph LoadIpcProductTypeGraphForType(IIpcService ipcService, string deviceTypeId)
    {
        //Assistant-options are no longer part of the product definition graph of the IPC.
        //It is therefore necessary, to first create a new product definition graph for the IPC,
        //where the information regarding the available Assistant-options is also available.
        //This new product definition graph can then be used to determine the values of the assistant options.
        var ipcProductTypeGraph = ipcService.GetIpcTypeStructure(deviceTypeId) as IProductDefinitionGraph;
        return ipcProductTypeGraph;
    }

    public static string PerformAssistantMapping(IProductDefinitionGraphService graphService, IIpcService ipcService, IEnumerable<IBusinessObject> selectedFilterItems, IBaseProductService productService, string deviceTypeId)
    {
        var ipcProductTypeGraph = LoadIpcProductTypeGraphForType(ipcService, deviceTypeId);

        CopyFilterSettingsToProductTypeGraph(selectedFilterItems, ipcProductTypeGraph);
        // The mapping switch is on only while the processor runs and is cleared before the MLFB is
        // read.
        ToggleMappingOption(ipcProductTypeGraph, true);
        PerformMapping(ipcProductTypeGraph, productService);
        ToggleMappingOption(ipcProductTypeGraph, false);
        var ipcResultMlfb = IpcHelper.GetCurrentIpcConfigurationAsMlfb(graphService, ipcProductTypeGraph, ipcProductTypeGraph.GetSelectedProductType());

        return ipcResultMlfb;
    }

    private static void PerformMapping(IProductDefinitionGraph productDefinitionGraph, IBaseProductService productService)
    {
        var processor = new ConditionedActionProcessor(productDefinitionGraph, productService);
        processor.Process();
    }

    private static void SetFilterSelectionToListOption(IProductDefinitionGraph productDefinitionGraph, OptionList optionList, string nameOfFilterSetting)
    {
        // Only the first list value whose Name equals the filter name is marked; with no match the
        // option and its groups stay unchanged.
        var listValue = productDefinitionGraph.GetOptionValues(optionList).FirstOrDefault(listValue => listValue.Name == nameOfFilterSetting);

        if (listValue is null)
        {
            return;
        }

        listValue.UserSelected = true;
        EnableVisibilityForParentGroups(productDefinitionGraph, optionList);
    }

    private static void SetFilterSelectionToSimpleOption(Option option, SpinnerOption filterSetting)
    {
        // A null option also fails this check and throws.
        if (option is not OptionNumber)
        {
            throw new CatalogPresenterException("Unsupported mapping for SpinnerOption: Only OptionNumber is currently handled");
        }

        option.UserValue = (Value)filterSetting.Value;
    }

    private static void ToggleMappingOption(IProductDefinitionGraph productDefinitionGraph, bool setEnabled)
    {
        // Takes the first OptionBool named MapAssistantToType that is the target of a composition
        // association defined at product level; other options with the same name are ignored.
        var mappingOption = productDefinitionGraph
            .GetInputElements<OptionBool>()
            .FirstOrDefault(ol => ol.Name == "MapAssistantToType" && ol.Edges
                .OfType<IdentifiableAssociation>()
                .Any(ed => ed.Aggregation == AggregationType.Composition && ed.DefinedIn == ProductLevels.Product && ed.Target == ol));

        if (mappingOption is null)
        {
            throw new CatalogPresenterException("Internal Option to enable assistant value mapping not found!");
        }
        // The switch is written to DefaultValue, not to a user value.
        mappingOption.DefaultValue = setEnabled;
    }
}
