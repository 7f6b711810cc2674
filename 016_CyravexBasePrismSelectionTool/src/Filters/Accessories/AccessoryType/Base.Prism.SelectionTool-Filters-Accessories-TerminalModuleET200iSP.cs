/*
 * Adjusts the terminal-module accessory options for an interface module or an electronic module,
 * based on the catalog article's groups and on what is plugged into the predecessor slot.
 * FilterItems picks one path by article group. For an interface module, it selects redundant or
 * standard mode from the device's RedundantInterfacemodule property, unless the predecessor
 * already holds an interface module. For an electronic module, it selects standard mode only when
 * the predecessor carries no terminal-module article. HasAccessoriesType runs related but not
 * identical predecessor checks, and MapAccessoryMlfbs rewrites interface-module accessory article
 * numbers to fit the redundancy setting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.IoSystems.Helper;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

public class TerminalModuleEt200Isp : IAccessoryTypeFilter
{
    /// <summary>
    /// Group, option and list-value names are matched by exact string equality against nodes of the
    /// accessory type graph.
    /// </summary>
    public const string TerminalModuleGroupName = "TerminalModule";
    public const string TerminalModuleModus = "TerminalModuleModus";
    private readonly IProductService _productService;
    /// <summary>
    /// Built once in the constructor from the same product service, and used only to classify
    /// article numbers as terminal modules.
    /// </summary>
    private TerminalModulesHelper _terminalModulesHelper;

    public const string TerminalModuleScrewedContacts = "TerminalModuleScrewedContacts";
    public const string TerminalModuleSpringClips = "TerminalModuleSpringClips";
    public const string TerminalModuleRedundant = "TerminalModuleRedundant";
    public const string TerminalModuleStandard = "TerminalModuleStandard";

    public TerminalModuleEt200Isp(IProductService productService)
    {
        _productService = productService;
        _terminalModulesHelper = new(productService);
    }

    /// <summary>
    /// For an electronic module, switches the graph to standard mode when none of the predecessor
    /// slot's articles is in the terminal module group, and otherwise leaves the graph as it is. It
    /// throws when there is no predecessor slot, whereas HasAccessoriesType returns true in that
    /// case.
    /// </summary>
    private void FilterByDigitalElectronicModule(IProductDefinitionGraph accessoryTypeGraph,
        IEnumerable<Group> accessoryGroups, Slot slot,
        ISolutionGraph solutionGraph)
    {
        var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
        if (null == predecessorSlot)
        {
            throw new AccessoryGroupFilterException("The predecessor slot is null");
        }

        // Any is false for an empty article list, so an empty predecessor slot also leads to
        // standard mode.
        if (!predecessorSlot.GetArticlesAll(solutionGraph, false).Any(article => _terminalModulesHelper.IsInTerminalModuleGroup(article.Mlfb)))
        {
            SetTerminalModuleStandard(accessoryTypeGraph, accessoryGroups);
        }
    }

    /// <summary>
    /// For an interface module, nothing changes when the predecessor module is itself an interface
    /// module. Otherwise the device's redundancy setting picks redundant or standard mode. A
    /// missing predecessor slot throws through GetModuleInPredecessorSlot.
    /// </summary>
    private void FilterByInterfaceModule(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups,
        Device device, Slot slot,
        ISolutionGraph solutionGraph)
    {
        // module may be null when nothing is plugged. The check below then treats it as not being
        // an interface module, like HasAccessoriesType, which checks for null.
        var module = GetModuleInPredecessorSlot(solutionGraph, slot);
        if (null != module && _productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
            return;
        // For example, RedundantInterfacemodule unset or "False" gives standard mode, while "True"
        // or any other string gives redundant mode.
        if (IsNotRedundantIm(device))
        {
            SetTerminalModuleStandard(accessoryTypeGraph, accessoryGroups);
        }
        else
        {
            SetTerminalModuleRedundant(accessoryTypeGraph, accessoryGroups);
        }
    }

    private bool IsMemberOfArticleGroup(IArticle module, string articleGroup)
    {
        return _productService.IsMemberOfArticleGroup(module.Mlfb, articleGroup);
    }

    /// <summary>
    /// Makes the redundant list value visible and selected, and hides the standard, screwed-contact
    /// and spring-clip values. A missing group or mode option ends the method without any change,
    /// and a missing individual value only skips its own step.
    /// </summary>
    private static void SetTerminalModuleRedundant(IProductDefinitionGraph accessoryTypeGraph,
        IEnumerable<Group> accessoryGroups)
    {
        var accessoryGroup = accessoryGroups.FirstOrDefault(item => item.Name == TerminalModuleGroupName);
        if (null == accessoryGroup)
        {
            return;
        }

        // The as cast yields null when the option named TerminalModuleModus is not an OptionList,
        // and that also ends the method.
        var terminalModuleModus = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup)
            .FirstOrDefault(item => item.Name == TerminalModuleModus) as OptionList;
        if (null == terminalModuleModus)
        {
            return;
        }

        // The values are fetched again for each name, so every FirstOrDefault queries the graph
        // anew.
        var redundantTerminalModule = accessoryTypeGraph.GetOptionListValuesFromOption(terminalModuleModus)
            .FirstOrDefault(item => item.Name == TerminalModuleRedundant);
        if (null != redundantTerminalModule)
        {
            redundantTerminalModule.DefaultVisible = true;
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, terminalModuleModus, redundantTerminalModule);
        }

        var terminalModuleStandard = accessoryTypeGraph.GetOptionListValuesFromOption(terminalModuleModus)
            .FirstOrDefault(item => item.Name == TerminalModuleStandard);
        if (null != terminalModuleStandard)
        {
            terminalModuleStandard.DefaultVisible = false;
        }

        var terminalModuleScrewedContact = accessoryTypeGraph.GetOptionListValuesFromOption(terminalModuleModus)
            .FirstOrDefault(item => item.Name == TerminalModuleScrewedContacts);
        if (null != terminalModuleScrewedContact)
        {
            terminalModuleScrewedContact.DefaultVisible = false;
        }

        var terminalModuleSpringClips = accessoryTypeGraph.GetOptionListValuesFromOption(terminalModuleModus)
            .FirstOrDefault(item => item.Name == TerminalModuleSpringClips);
        if (null != terminalModuleSpringClips)
        {
            terminalModuleSpringClips.DefaultVisible = false;
        }
    }

    /// <summary>
    /// Counterpart of SetTerminalModuleRedundant: shows the standard, screwed-contact and
    /// spring-clip values and hides the redundant one, with the same early exits when the group or
    /// mode option is missing.
    /// </summary>
    private static void SetTerminalModuleStandard(IProductDefinitionGraph accessoryTypeGraph,
        IEnumerable<Group> accessoryGroups)
    {
        var accessoryGroup = accessoryGroups.FirstOrDefault(item => item.Name == TerminalModuleGroupName);
        if (null == accessoryGroup)
        {
            return;
        }

        var terminalModuleModus = accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup)
            .FirstOrDefault(item => item.Name == TerminalModuleModus) as OptionList;
        if (null == terminalModuleModus)
        {
            return;
        }

        var terminalModuleStandard = accessoryTypeGraph.GetOptionListValuesFromOption(terminalModuleModus)
            .FirstOrDefault(item => item.Name == TerminalModuleStandard);
        if (null != terminalModuleStandard)
        {
            terminalModuleStandard.DefaultVisible = true;
            // SelectListValue can be called twice in this method: here for the standard value, and
            // below for screwed contacts or spring clips.
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, terminalModuleModus, terminalModuleStandard);
        }

        var terminalModuleScrewedContact = accessoryTypeGraph.GetOptionListValuesFromOption(terminalModuleModus)
            .FirstOrDefault(item => item.Name == TerminalModuleScrewedContacts);
        if (null != terminalModuleScrewedContact)
        {
            terminalModuleScrewedContact.DefaultVisible = true;
        }

        var terminalModuleSpringClips = accessoryTypeGraph.GetOptionListValuesFromOption(terminalModuleModus)
            .FirstOrDefault(item => item.Name == TerminalModuleSpringClips);
        if (null != terminalModuleSpringClips)
        {
            terminalModuleSpringClips.DefaultVisible = true;
        }

        // Screwed contacts take precedence, and spring clips are selected only when no
        // screwed-contact value exists.
        if (null != terminalModuleScrewedContact)
        {
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, terminalModuleModus, terminalModuleScrewedContact);
        }
        else if (null != terminalModuleSpringClips)
        {
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, terminalModuleModus, terminalModuleSpringClips);
        }

        var terminalModuleRedundant = accessoryTypeGraph.GetOptionListValuesFromOption(terminalModuleModus)
            .FirstOrDefault(item => item.Name == TerminalModuleRedundant);
        if (null != terminalModuleRedundant)
        {
            terminalModuleRedundant.DefaultVisible = false;
        }
    }

    /// <summary>
    /// Returns true when the slot, graph or predecessor slot is missing. Otherwise it starts from
    /// false and returns true only if a group check below finds something to change. A catalog
    /// article in neither group therefore gives false.
    /// </summary>
    public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
    {
        if (null == slot || null == solutionGraph)
        {
            return true;
        }

        var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
        if (null == predecessorSlot)
        {
            return true;
        }

        var hasModifications = false;
        var articleGroupNames = _productService.GetArticleGroupNames(catalogMlfb).ToList();
        // For example, an interface module plugged in the predecessor gives false for this check,
        // any other module gives true, and an empty predecessor slot adds nothing.
        if (articleGroupNames.Contains("Interfacemodule"))
        {
            var module = predecessorSlot.PluggedModule(solutionGraph);
            if (module != null)
            {
                var isMemberOfImGroup = IsMemberOfArticleGroup(module, "Interfacemodule");
                hasModifications |= !isMemberOfImGroup;
            }
        }

        // When the catalog article is in both groups, both checks run and their results are OR-ed.
        if (articleGroupNames.Contains("ElectronicModule"))
        {
            var hasStandardTerminalModule = predecessorSlot.GetArticlesAll(solutionGraph, false)
                .Any(article => _terminalModulesHelper.IsActualTerminalModule(article.Mlfb));
            hasModifications |= !hasStandardTerminalModule;
        }

        return hasModifications;
    }

    /// <summary>
    /// The interface-module group takes precedence, so an article in both groups gets only the
    /// interface-module filter. An article in neither group leaves the graph unchanged.
    /// </summary>
    public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb,
        IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        var articleGroupNames = _productService.GetArticleGroupNames(catalogMlfb).ToList();
        // Reuses the instance when it is already a List<Group>; otherwise it is materialised once,
        // so the repeated lookups in the set methods do not re-enumerate the source.
        var accessoriesList = accessoryGroups as List<Group> ?? accessoryGroups.ToList();
        if (articleGroupNames.Contains("Interfacemodule"))
        {
            FilterByInterfaceModule(accessoryTypeGraph, accessoriesList, device, slot, solutionGraph);
        }
        else if (articleGroupNames.Contains("ElectronicModule"))
        {
            FilterByDigitalElectronicModule(accessoryTypeGraph, accessoriesList, slot, solutionGraph);
        }
    }

    /// <summary>
    /// Only interface-module catalog articles are mapped; all others get the input sequence back as
    /// it is. The mapping methods are iterators, so they run only when the caller enumerates the
    /// result.
    /// </summary>
    public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device,
        Slot slot, ISolutionGraph solutionGraph)
    {
        var articleGroupNames = _productService.GetArticleGroupNames(catalogMlfb).ToList();
        if (!articleGroupNames.Contains("Interfacemodule")) return accessoryMlfbs;

        return IsNotRedundantIm(device)
            ? MapImAccessoryMlfbsToScrew(accessoryMlfbs)
            : MapImAccessoryMlfbsToRedundant(accessoryMlfbs);
    }

    /// <summary>
    /// Replaces the one listed article number with its counterpart and passes every other number
    /// through in order, so the output has as many items as the input.
    /// </summary>
    private static IEnumerable<string> MapImAccessoryMlfbsToScrew(IEnumerable<string> accessoryMlfbs)
    {
        foreach (var mlfb in accessoryMlfbs)
        {
            // zu Schraub oder Federzuganschluss
            if (mlfb == "6ES7193-7AB00-0AA0")
                yield return "6ES7193-7AA00-0AA0";
            else
                yield return mlfb;
        }
    }

    /// <summary>
    /// Maps either of the two listed article numbers to the same single number, so the output can
    /// contain it twice when both inputs are present.
    /// </summary>
    private static IEnumerable<string> MapImAccessoryMlfbsToRedundant(IEnumerable<string> accessoryMlfbs)
    {
        foreach (var mlfb in accessoryMlfbs)
        {
            // zu Schraub oder Federzuganschluss oder Push-in
            if (mlfb is "6ES7193-7AA00-0AA0" or "6ES7193-7AA10-0AA0")
                yield return "6ES7193-7AB00-0AA0";
            else
                yield return mlfb;
        }
    }

    /// <summary>
    /// A missing property or a non-string value becomes null through the as cast and counts as not
    /// redundant. The string comparison is case-sensitive, so only the exact text "False" also
    /// counts as not redundant.
    /// </summary>
    private static bool IsNotRedundantIm(Device device)
    {
        var redundantIm = device["RedundantInterfacemodule"] as string;
        return null == redundantIm || redundantIm == bool.FalseString;
    }

    /// <summary>
    /// Throws AccessoryGroupFilterException when there is no predecessor slot, and returns null
    /// when the slot has nothing plugged in.
    /// </summary>
    private static Module GetModuleInPredecessorSlot(ISolutionGraph solutionGraph, Slot slot)
    {
        var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);
        if (null == predecessorSlot)
        {
            throw new AccessoryGroupFilterException("The predecessor slot is null");
        }

        var module = predecessorSlot.PluggedModule(solutionGraph);
        return module;
    }
}
