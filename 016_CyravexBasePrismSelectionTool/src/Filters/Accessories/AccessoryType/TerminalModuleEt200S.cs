/*
 * Decides which terminal-module accessory a slot gets, based on the catalog article and the
 * articles in the predecessor slot. FilterItems changes the accessory product definition graph: it
 * forces the Infeed list value, preselects NonInfeed, or picks a front connector that matches the
 * predecessor's terminal module. MapAccessoryMlfbs makes the same kind of decision on plain mlfb
 * lists, swapping terminal modules between their Infeed and NoInfeed counterparts through the
 * fixed mapping table. Group membership checks go through the injected product service, and the
 * group service is consulted only when mapping to non-infeed. Most decisions read the predecessor
 * slot's articles from the solution graph.
 */
namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;

public class TerminalModuleEt200S : IAccessoryTypeFilter
{
    /// <summary>
    /// The group name parts are matched as substrings by IsFrontConnectorGroup, so both
    /// capitalizations of the electronic part are checked there.
    /// </summary>
    public const string TerminalElectronicGroupNamePart = "TerminalElectronic";
    public const string TerminalElectronicGroupNamePartWrongCaps = "Terminalelectronic";
    public const string TerminalPowerElectronicGroupNamePart = "TerminalPowerElectronic";
    public const string TerminalModuleGroupName = "TerminalModule";
    public const string TerminalPowerMotorstarterF3F4 = "TerminalPowerMotorstarterF3F4";
    public const string TerminalModuleModus = "TerminalModuleModus";
    public const string TerminalPowerMotorstarterF3F4Modus = "TerminalPowerMotorstarterF3F4Modus";
    public const string TerminalModulModus = "TerminalModulModus";
    public const string TerminalModuleNonInfeed = "TerminalModuleNonInfeed";
    public const string TerminalModuleInfeed = "TerminalModuleInfeed";

    /// <summary>
    /// Each entry pairs two terminal module mlfbs, and the table is searched in both directions.
    /// For example, "3RK1903-0AB00" maps to "3RK1903-0AB10" and "3RK1903-0AB10" maps back to
    /// "3RK1903-0AB00".
    /// </summary>
    public static readonly Dictionary<string, string> MlfbMappingInfeedNoInfeed = new()
    {
        { "3RK1903-0AB00", "3RK1903-0AB10" },
        { "3RK1903-3AC00", "3RK1903-3AC10" },
        { "3RK1903-0AC00", "3RK1903-0AC10" },
        { "3RK1903-3AD00", "3RK1903-3AD10" },
        { "3RK1903-0AL00", "3RK1903-0AL10" },
        { "3RK1903-0AK00", "3RK1903-0AK10" },
        { "3RK1903-1AC00", "3RK1903-1AC10" }
    };

    /// <summary>
    /// Used only in MapAccessoryMlfbsToNonInfeed to read an mlfb's group names. Every other
    /// membership check goes through _productService.
    /// </summary>
    private readonly IGroupService _groupService;
    private readonly IProductService _productService;

    public TerminalModuleEt200S(IProductService productService, IGroupService groupService)
    {
        _groupService = groupService;
        _productService = productService;
    }

    /// <summary>
    /// Collects all articles of the slot that precedes the given slot in the solution graph. Every
    /// Position* check and the front connector selection start from this list.
    /// </summary>
    private static IEnumerable<Article> GetArticlesOfPredecessorSlot(Slot slot, ISolutionGraph solutionGraph)
    {
        var predecessorSlot = slot.GetPredecessorSlot(solutionGraph, true);

        return predecessorSlot.GetArticlesAll(solutionGraph, false);
    }

    /// <summary>
    /// Looks the mlfb up first as a key and then as a value, so a table entry can be translated in
    /// either direction. An mlfb found on neither side yields null.
    /// </summary>
    private static string? GetMappedTerminalmoduleMlfbByInfeed(string mlfb)
    {
        if (MlfbMappingInfeedNoInfeed.ContainsKey(mlfb))
        {
            return MlfbMappingInfeedNoInfeed.GetKeyValue(mlfb);
        }

        if (MlfbMappingInfeedNoInfeed.ContainsValue(mlfb))
        {
            // A value search is linear. FirstOrDefault returns the key of the first pair whose
            // value matches.
            return MlfbMappingInfeedNoInfeed.FirstOrDefault(x => x.Value == mlfb).Key;
        }

        return null;
    }

    /// <summary>
    /// True when none of the modules returned for the device belong to any of the four
    /// PowermodulePmd groups F1 to F4. A device with no such modules counts as having none plugged.
    /// </summary>
    private bool IsNoPowerModulePlugged(Device device, ISolutionGraph solutionGraph)
    {
        return !device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false).Where(mod =>
                _productService.IsMemberOfArticleGroup(mod.Mlfb, "PowermodulePmdF1") ||
                _productService.IsMemberOfArticleGroup(mod.Mlfb, "PowermodulePmdF2") ||
                _productService.IsMemberOfArticleGroup(mod.Mlfb, "PowermodulePmdF3") ||
                _productService.IsMemberOfArticleGroup(mod.Mlfb, "PowermodulePmdF4")).Any();
    }

    /// <summary>
    /// Same as IsNoPowerModulePlugged but only checks the F1 and F2 groups. A device carrying only
    /// F3 or F4 modules still returns true.
    /// </summary>
    private bool IsNoF1OrF2PowerModulePlugged(Device device, ISolutionGraph solutionGraph)
    {
        return !device.GetArticlesAllWithOrderOnly<Module>(solutionGraph, false).Where(mod =>
                _productService.IsMemberOfArticleGroup(mod.Mlfb, "PowermodulePmdF1") ||
                _productService.IsMemberOfArticleGroup(mod.Mlfb, "PowermodulePmdF2")
           ).Any();
    }

    private static bool IsFastConnectModus(OptionListValue optionListValue)
    {
        return optionListValue.Name.Contains("FastConnect");
    }

    /// <summary>
    /// Matches the group whose name is exactly TerminalModule, or any group whose name contains one
    /// of the electronic name parts.
    /// </summary>
    private static bool IsFrontConnectorGroup(Group group)
    {
        return group.Name == TerminalModuleGroupName
               || group.Name.Contains(TerminalElectronicGroupNamePart)
               || group.Name.Contains(TerminalElectronicGroupNamePartWrongCaps)
               || group.Name.Contains(TerminalPowerElectronicGroupNamePart);
    }

    private bool IsFrontConnectorModule(string mlfb)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, "ElectronicModule")
               || _productService.IsMemberOfArticleGroup(mlfb, "PowermoduleElectronic")
               || _productService.IsMemberOfArticleGroup(mlfb, "FunctionModule");
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this is true for either exact modus name, or for a name
    /// that contains "Modus" together with one of the electronic parts.
    /// </summary>
    private static bool IsFrontConnectorModus(Option option)
    {
        return option.Name == TerminalModuleModus
               || option.Name == TerminalModulModus
               || option.Name.Contains("Modus")
               && (option.Name.Contains(TerminalElectronicGroupNamePart) ||
                   option.Name.Contains(TerminalPowerElectronicGroupNamePart));
    }

    /// <summary>
    /// Both factories build the same predicate over the product service. They are used as LINQ
    /// filters over mlfb lists.
    /// </summary>
    private Func<string, bool> IsMemberOf(string articleGroup)
    {
        return mlfb => _productService.IsMemberOfArticleGroup(mlfb, articleGroup);
    }

    private Func<string, bool> IsMemberOfArticleGroup(string articleGroup)
    {
        return mlfb => _productService.IsMemberOfArticleGroup(mlfb, articleGroup);
    }

    /// <summary>
    /// A null or empty catalog mlfb is treated as not PmdF4 before the product service is asked.
    /// </summary>
    private bool IsPmdF4PowerModuleSelected(string catalogMlfb)
    {
        if (string.IsNullOrEmpty(catalogMlfb))
        {
            return false;
        }

        if (_productService.IsMemberOfArticleGroup(catalogMlfb, "PowermodulePmdF4"))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Option list values are classified by substring only, so whichever value's name contains the
    /// word first is the one picked.
    /// </summary>
    private static bool IsScrewContactModus(OptionListValue optionListValue)
    {
        return optionListValue.Name.Contains("Screw");
    }

    private static bool IsSpringContactModus(OptionListValue optionListValue)
    {
        return optionListValue.Name.Contains("Spring");
    }

    /// <summary>
    /// Narrows a list to terminal modules with infeed. Infeed members are returned as they are,
    /// otherwise NoInfeed members are translated through the mapping table. Other articles in the
    /// list are dropped whenever a terminal module result is found. Example: for [A, B], where A is
    /// a NoInfeed terminal module mapped to A' and B is not a terminal module, the result is [A'].
    /// </summary>
    public IEnumerable<string> MapAccessoryMlfbsToInfeed(IEnumerable<string> accessoryMlfbs)
    {
        var list = accessoryMlfbs.ToList();

        // At least one mlfb is from the group Terminalmodule
        var mlfbInTerminalmoduleGroup = list.Where(IsMemberOfArticleGroup("Terminalmodule")).ToList();
        // With no terminal module in the list there is nothing to map, and the input comes back
        // unchanged.
        if (!mlfbInTerminalmoduleGroup.Any())
        {
            return list;
        }

        var mlfbsInTerminalmoduleGroupAndInfeedTerminalmoduleGroup =
            mlfbInTerminalmoduleGroup.Where(IsMemberOfArticleGroup("Infeed")).ToList();
        // Infeed terminal modules win outright, and the NoInfeed ones in the same list are
        // ignored.
        if (mlfbsInTerminalmoduleGroupAndInfeedTerminalmoduleGroup.Any())
        {
            return mlfbsInTerminalmoduleGroupAndInfeedTerminalmoduleGroup;
        }

        // Entries without a mapping become null and are dropped from the returned list.
        var mlfbsInTerminalmoduleGroupAndInNoInfeedTerminalmoduleGroup = mlfbInTerminalmoduleGroup
           .Where(IsMemberOfArticleGroup("NoInfeed"))
           .Select(GetMappedTerminalmoduleMlfbByInfeed).OfType<string>().ToList();
        // If no NoInfeed module has a mapping, the result is empty, and the method falls back to
        // the full input list.
        if (mlfbsInTerminalmoduleGroupAndInNoInfeedTerminalmoduleGroup.Any())
        {
            return mlfbsInTerminalmoduleGroupAndInNoInfeedTerminalmoduleGroup;
        }

        return list;
    }

    /// <summary>
    /// Only acts when the slot follows a terminal module with infeed. It then translates the first
    /// Infeed terminal module in the list through the mapping table. Inputs that are not a
    /// List&lt;string&gt; are returned unchanged without any further check.
    /// </summary>
    public IEnumerable<string> MapAccessoryMlfbsToNonInfeed(IEnumerable<string> accessoryMlfbs, Slot slot,
        ISolutionGraph solutionGraph)
    {
        if (accessoryMlfbs is not List<string> accessoryMlfbsList)
        {
            return accessoryMlfbs;
        }

        // Only Accessory articles of the predecessor slot are considered. With none of them, no
        // mapping happens.
        var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).OfType<Accessory>().ToList();
        if (!articlesOfPredecessorSlot.Any())
        {
            return accessoryMlfbs;
        }

        var terminalModuleInfeed = articlesOfPredecessorSlot.FirstOrDefault(article =>
            _productService.IsMemberOfArticleGroup(article.Mlfb, "Terminalmodule") &&
            _productService.IsMemberOfArticleGroup(article.Mlfb, "Infeed"));

        if (null == terminalModuleInfeed)
        {
            return accessoryMlfbs;
        }

        IEnumerable<string>? mlfbList;
        // The loop stops at the first terminal module that has an Infeed or NoInfeed group.
        // Terminal modules carrying neither group are skipped, and so are modules whose group
        // names are not a List<string>.
        foreach (var accessoryMlfb in accessoryMlfbsList)
        {
            if (!_groupService.IsMemberOfGroup(accessoryMlfb, "Terminalmodule"))
            {
                continue;
            }

            var groupNames = _groupService.GetGroupNames(accessoryMlfb);
            if (groupNames is not List<string> groupNamesInternal)
            {
                continue;
            }

            // An mlfb in both groups is contradictory data, and the whole mapping aborts with an
            // exception.
            if (groupNamesInternal.Contains("Infeed") && groupNamesInternal.Contains("NoInfeed"))
            {
                throw new AccessoryGroupFilterException("Mlfb '" + accessoryMlfb +
                                                        "' has article group 'Infeed' and 'NoInfeed'");
            }

            // The returned list holds only the mapped counterpart. If there is no mapping, the
            // whole original list is returned.
            if (groupNamesInternal.Contains("Infeed"))
            {
                var mappedMlfb = GetMappedTerminalmoduleMlfbByInfeed(accessoryMlfb);
                if (null != mappedMlfb)
                {
                    mlfbList = new List<string> { mappedMlfb };
                }
                else
                {
                    mlfbList = accessoryMlfbs;
                }

                return mlfbList;
            }
            else if (groupNamesInternal.Contains("NoInfeed"))
            {
                // A module that is already NoInfeed needs no change, so the complete input list is
                // returned.
                mlfbList = accessoryMlfbsList;
                return mlfbList;
            }
        }

        // Reached when no entry is a terminal module with either group, and the list passes
        // through unchanged.
        return accessoryMlfbsList;
    }

    /// <summary>
    /// Forces the Infeed choice: it hides the NonInfeed list value, shows the Infeed one and
    /// selects it. Nothing changes unless the group, the modus option and both list values are all
    /// found.
    /// </summary>
    private void OnlyWithInfeed(IProductDefinitionGraph accessoryTypeGraph,
        IEnumerable<Group> accessoryGroups)
    {
        // The sequence is materialized once because it is searched twice below.
        var list = accessoryGroups as IList<Group> ?? accessoryGroups.ToList();
        // The TerminalModule group takes precedence, and the motor starter F3F4 group is used only
        // when TerminalModule is absent.
        var group = list.FirstOrDefault(item => item.Name == TerminalModuleGroupName) ??
                    list.FirstOrDefault(item => item.Name == TerminalPowerMotorstarterF3F4);
        if (null == group)
        {
            return;
        }

        // The modus option is looked up by the name that matches the group found above. A match
        // that is not an OptionList becomes null through the as cast.
        var option =
            accessoryTypeGraph.GetOptionsFromGroup(group).FirstOrDefault(item => item.Name == TerminalModuleModus) as
                OptionList ??
            accessoryTypeGraph.GetOptionsFromGroup(group)
               .FirstOrDefault(item => item.Name == TerminalPowerMotorstarterF3F4Modus) as OptionList;
        if (null == option)
        {
            return;
        }

        var optionListValueNonInfeed = accessoryTypeGraph.GetOptionListValuesFromOption(option)
           .FirstOrDefault(item => item.Name == TerminalModuleNonInfeed);
        if (null == optionListValueNonInfeed)
        {
            return;
        }

        var optionListValueInfeed = accessoryTypeGraph.GetOptionListValuesFromOption(option)
           .FirstOrDefault(item => item.Name == TerminalModuleInfeed);
        if (null == optionListValueInfeed)
        {
            return;
        }

        // Visibility is set before selecting so that only the Infeed value remains offered.
        optionListValueNonInfeed.DefaultVisible = false;
        optionListValueInfeed.DefaultVisible = true;

        AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, option, optionListValueInfeed);
    }

    /// <summary>
    /// True when any predecessor article is a terminal module that also belongs to Infeed. An empty
    /// predecessor slot gives false.
    /// </summary>
    private bool PositionAfterInfeedTerminalModule(Slot slot, ISolutionGraph solutionGraph)
    {
        var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).ToList();
        if (!articlesOfPredecessorSlot.Any())
        {
            return false;
        }

        foreach (var article in articlesOfPredecessorSlot)
        {
            if (_productService.IsMemberOfArticleGroup(article.Mlfb, "Terminalmodule") &&
                _productService.IsMemberOfArticleGroup(article.Mlfb, "Infeed"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The NoInfeed counterpart of PositionAfterInfeedTerminalModule, with the same empty-slot
    /// behaviour.
    /// </summary>
    private bool PositionAfterNoInfeedTerminalModule(Slot slot, ISolutionGraph solutionGraph)
    {
        var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).ToList();
        if (!articlesOfPredecessorSlot.Any())
        {
            return false;
        }

        foreach (var article in articlesOfPredecessorSlot)
        {
            if (_productService.IsMemberOfArticleGroup(article.Mlfb, "Terminalmodule") &&
                _productService.IsMemberOfArticleGroup(article.Mlfb, "NoInfeed"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The loop does not stop early, but the result is true as soon as any predecessor article is a
    /// PowermoduleMotorstarter member.
    /// </summary>
    private bool PositionAfterPowermoduleMotorstarterModule(Slot slot, ISolutionGraph solutionGraph)
    {
        var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).ToList();
        if (!articlesOfPredecessorSlot.Any())
        {
            return false;
        }

        var positionAfterPowermoduleMotorstarterModule = false;
        foreach (var article in articlesOfPredecessorSlot)
        {
            if (_productService.IsMemberOfArticleGroup(article.Mlfb, "PowermoduleMotorstarter"))
            {
                positionAfterPowermoduleMotorstarterModule = true;
            }
        }

        return positionAfterPowermoduleMotorstarterModule;
    }

    /// <summary>
    /// True when the predecessor holds a motor starter whose Height property differs from the
    /// catalog article's. A missing Height on either side also counts as a difference. When no
    /// motor starter is found, the result is false.
    /// </summary>
    private bool PositionAfterUnequalStarterHigh(Slot slot, string catalogMlfb, ISolutionGraph solutionGraph)
    {
        var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).ToList();
        if (!articlesOfPredecessorSlot.Any())
        {
            return false;
        }

        Module? foundMotorstarter = null;
        // The last matching article wins. If it is not a Module, the as cast gives null and the
        // method returns false.
        foreach (var article in articlesOfPredecessorSlot)
        {
            if (_productService.IsMemberOfArticleGroup(article.Mlfb, "MotorStarter"))
            {
                foundMotorstarter = article as Module;
            }
        }

        if (null != foundMotorstarter)
        {
            var heightOfMotorstarter =
                _productService.GetArticlePropertyValue(foundMotorstarter.Mlfb, "Height");
            if (heightOfMotorstarter.IsNull)
            {
                return true;
            }

            var heightOfCatalogArticle = _productService.GetArticlePropertyValue(catalogMlfb, "Height");
            if (heightOfCatalogArticle.IsNull)
            {
                return true;
            }

            // Example: a motor starter with a height and a catalog article with a different height
            // returns true, which makes the callers force Infeed.
            if (heightOfMotorstarter != heightOfCatalogArticle)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Searches every article option for an association whose target article has the given mlfb. It
    /// sets that option's value on the first match and stops, so at most one option is changed.
    /// </summary>
    private static void SelectArticle(IProductDefinitionGraph accessoryTypeGraph, string mlfb)
    {
        var articleOptions = accessoryTypeGraph.GetInputElements<ArticleOption>();
        foreach (var articleOption in articleOptions)
        {
            var articleAssociation = accessoryTypeGraph.GetArticleAssociations(articleOption)
               .FirstOrDefault(e => e.Target is Cyravex.Business.Model.IArticle article && article.Mlfb == mlfb);
            if (null == articleAssociation)
            {
                continue;
            }

            var articleOptionValue = articleAssociation.Source as ArticleOptionValue;
            if (null == articleOptionValue)
            {
                continue;
            }

            ProcessorValueHelper.SetOptionValue(accessoryTypeGraph, articleOption, null, articleOptionValue, 1, true);
            return;
        }
    }

    /// <summary>
    /// Mirrors the predecessor's terminal module contact type onto the connector modus and article.
    /// It checks FastConnect first, then screw contacts, then spring contacts. Only the first
    /// matching kind is applied.
    /// </summary>
    private void SelectMatchingFrontConnector(IProductDefinitionGraph accessoryTypeGraph,
        IEnumerable<Group> accessoryGroupsList, IList<string> articlesOfPredecessorSlot)
    {
        var connectorGroup = accessoryGroupsList.FirstOrDefault(IsFrontConnectorGroup);

        if (null == connectorGroup)
        {
            return;
        }

        // The pattern match rejects both a missing option and an option that is not an OptionList.
        if (accessoryTypeGraph.GetOptionsFromGroup(connectorGroup).FirstOrDefault(IsFrontConnectorModus) is not
            OptionList option)
        {
            return;
        }

        var optionListValues = accessoryTypeGraph.GetOptionListValuesFromOption(option).ToList();

        // The predecessor's mlfb is reused directly as the article to select in this slot.
        var mlfbFastConnect = articlesOfPredecessorSlot.FirstOrDefault(IsMemberOf("TerminalModuleFastConnect"));
        if (mlfbFastConnect != null)
        {
            var fastConnectOptionListValue = optionListValues.FirstOrDefault(IsFastConnectModus);
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, option, fastConnectOptionListValue);
            SelectArticle(accessoryTypeGraph, mlfbFastConnect);
            return;
        }

        var mlfbScrewContact = articlesOfPredecessorSlot.FirstOrDefault(IsMemberOf("TerminalModuleScrewContacts"));
        if (mlfbScrewContact != null)
        {
            var screwContactOptionListValue = optionListValues.FirstOrDefault(IsScrewContactModus);
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, option, screwContactOptionListValue);
            SelectArticle(accessoryTypeGraph, mlfbScrewContact);
            return;
        }

        var mlfbSpringContact = articlesOfPredecessorSlot.FirstOrDefault(IsMemberOf("TerminalModuleSpringContacts"));
        if (mlfbSpringContact != null)
        {
            var springContactOptionListValue = optionListValues.FirstOrDefault(IsSpringContactModus);
            AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, option, springContactOptionListValue);
            SelectArticle(accessoryTypeGraph, mlfbSpringContact);
        }
    }

    /// <summary>
    /// Preselects NonInfeed without changing visibility, so Infeed stays selectable. The same group
    /// and option lookup as OnlyWithInfeed is used, and both list values must exist before anything
    /// is selected.
    /// </summary>
    private void SelectNonInfeed(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
    {
        var list = accessoryGroups as IList<Group> ?? accessoryGroups.ToList();
        var group = list.FirstOrDefault(item => item.Name == TerminalModuleGroupName) ??
                    list.FirstOrDefault(item => item.Name == TerminalPowerMotorstarterF3F4);
        if (null == group)
        {
            return;
        }

        var option =
            accessoryTypeGraph.GetOptionsFromGroup(group).FirstOrDefault(item => item.Name == TerminalModuleModus) as
                OptionList ??
            accessoryTypeGraph.GetOptionsFromGroup(group)
               .FirstOrDefault(item => item.Name == TerminalPowerMotorstarterF3F4Modus) as OptionList;
        var optionListValue = accessoryTypeGraph.GetOptionListValuesFromOption(option)
           .FirstOrDefault(item => item.Name == TerminalModuleNonInfeed);
        if (null == optionListValue)
        {
            return;
        }

        var optionListValue2 = accessoryTypeGraph.GetOptionListValuesFromOption(option)
           .FirstOrDefault(item => item.Name == TerminalModuleInfeed);
        if (null == optionListValue2)
        {
            return;
        }

        AccessoryTypeHelper.SelectListValue(accessoryTypeGraph, option, optionListValue);
    }

    /// <summary>
    /// Tries the branches in a fixed priority: a PmdF4 catalog article first, then a motor starter
    /// power module before the slot, then a motor starter of another height, then an infeed or
    /// non-infeed terminal module before the slot, and last a front connector match. Only the first
    /// applicable branch runs.
    /// </summary>
    public void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string? catalogMlfb,
        IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        var accessoryGroupsList = accessoryGroups as List<Group> ?? accessoryGroups.ToList();
        // For PmdF4, a device without any PMD F1 to F4 module gets Infeed forced. Otherwise
        // NonInfeed is only preselected.
        if (IsPmdF4PowerModuleSelected(catalogMlfb))
        {
            if (IsNoPowerModulePlugged(device, solutionGraph))
            {
                OnlyWithInfeed(accessoryTypeGraph, accessoryGroupsList);
            }
            else
            {
                SelectNonInfeed(accessoryTypeGraph, accessoryGroupsList);
            }
        }
        else if (PositionAfterPowermoduleMotorstarterModule(slot, solutionGraph))
        {
            OnlyWithInfeed(accessoryTypeGraph, accessoryGroupsList);
        }
        else if (PositionAfterUnequalStarterHigh(slot, catalogMlfb, solutionGraph))
        {
            OnlyWithInfeed(accessoryTypeGraph, accessoryGroupsList);
        }
        else if (PositionAfterInfeedTerminalModule(slot, solutionGraph))
        {
            SelectNonInfeed(accessoryTypeGraph, accessoryGroupsList);
        }
        else if (PositionAfterNoInfeedTerminalModule(slot, solutionGraph))
        {
            SelectNonInfeed(accessoryTypeGraph, accessoryGroupsList);
        }
        else if (IsFrontConnectorModule(catalogMlfb))
        {
            // Predecessor articles are reduced to mlfbs. A connector is chosen only when the
            // predecessor is itself an electronic, power electronic or function module.
            var articlesOfPredecessorSlot = GetArticlesOfPredecessorSlot(slot, solutionGraph).Select(article => article.Mlfb).ToList();

            if (articlesOfPredecessorSlot.Any(IsFrontConnectorModule))
            {
                SelectMatchingFrontConnector(accessoryTypeGraph, accessoryGroupsList, articlesOfPredecessorSlot);
            }
        }
    }

    /// <summary>
    /// Applies the FilterItems decisions to an mlfb list. It returns either an infeed-mapped list,
    /// a non-infeed-mapped list or the input as given.
    /// </summary>
    public IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
    {
        // Every position flag is evaluated up front, so each one reads the predecessor slot even
        // when an earlier rule decides the result.
        var positionAfterPowermoduleMotorstarterModule = PositionAfterPowermoduleMotorstarterModule(slot, solutionGraph);
        var positionAfterUnequalStarterHigh = PositionAfterUnequalStarterHigh(slot, catalogMlfb, solutionGraph);
        var positionAfterInfeedTerminalModule = PositionAfterInfeedTerminalModule(slot, solutionGraph);
        var positionAfterNoInfeedTerminalModule = PositionAfterNoInfeedTerminalModule(slot, solutionGraph);
        var pmdF4PowerModuleSelected = IsPmdF4PowerModuleSelected(catalogMlfb);

        // A PmdF4 article in slot "1" of a device without PMD modules maps to Infeed.
        if (pmdF4PowerModuleSelected && slot.Name == "1" && IsNoPowerModulePlugged(device, solutionGraph))
        {
            return MapAccessoryMlfbsToInfeed(accessoryMlfbs);
        }

        // Otherwise, a PmdF4 article maps to NonInfeed when no F1 or F2 module is present. A
        // device with F3 or F4 modules only still takes this branch.
        if (pmdF4PowerModuleSelected && IsNoF1OrF2PowerModulePlugged(device, solutionGraph))
        {
            return MapAccessoryMlfbsToNonInfeed(accessoryMlfbs, slot, solutionGraph);
        }

        // The motor starter conditions map to Infeed and are checked before the terminal module
        // conditions.
        if (positionAfterPowermoduleMotorstarterModule || positionAfterUnequalStarterHigh)
        {
            return MapAccessoryMlfbsToInfeed(accessoryMlfbs);
        }

        // Following either kind of terminal module leads to the non-infeed mapping, which itself
        // only changes anything after an Infeed terminal module.
        if (positionAfterInfeedTerminalModule || positionAfterNoInfeedTerminalModule)
        {
            return MapAccessoryMlfbsToNonInfeed(accessoryMlfbs, slot, solutionGraph);
        }

        return accessoryMlfbs;
    }

    /// <summary>
    /// Returns true for every input, so this filter applies to every slot.
    /// </summary>
    public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
    {
        return true;
    }
}
