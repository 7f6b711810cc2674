/*
 * Builds and maintains the migration upgrades option group from the upgrades the product data
 * offers for the MLFBs that a source device migrates to. Then reads the source device and the
 * option groups fact and asks GetUpgradeModes for candidates. GetUpgradeModes combines the
 * migration mappings, the partially optimized option and the product upgrade list, and it also
 * passes the mappings to MigrationMappingHelper. When candidates exist, the nested OptionBuilder
 * creates or reconciles headers, lists and list values in the group. When there are none, the
 * group is removed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Global;

public class MigrationUpgradesOptionRule : BaseOptionsPhaseRule
{
    /// <summary>
    /// Sets the sort and fills the group through OptionBuilder before returning it, so the caller
    /// adds an already populated group to the facts.
    /// </summary>
    private OptionGroup CreateMigrationUpgradesOptionGroup(IEnumerable<MigrationUpgrade> upgradeModes)
    {
        OptionGroup optionGroup = MigrationFactory.CreateOptionGroup(Ids.MigrationUpgrades_Group, "Migration.UpgradesGroup");
        optionGroup.Sort = 2;
        var builder = new OptionBuilder(optionGroup, upgradeModes);
        builder.Update();
        return optionGroup;
    }

    public override void Then()
    {
        base.Then();

        // First() throws when no MigrationSourceFact exists or it holds no device, so the rule
        // requires at least one of each; only the first device is considered.
        var mlfbSourceFact = FactLocator.Resolve<MigrationSourceFact>(this).First();
        var sourceDevice = mlfbSourceFact.Devices.First();

        var optionGroupsFacts = FactLocator.Resolve<OptionGroupsFact>(this).First();

        IReadOnlyCollection<MigrationUpgrade> targetMlfbAndModuleTypesForOption = GetUpgradeModes(sourceDevice, optionGroupsFacts.OptionGroups.ToList());
        // An existing group is updated in place rather than replaced, so options and values with
        // matching text ids keep their ids and selection.
        if (targetMlfbAndModuleTypesForOption.Any())
        {
            OptionGroup? migrationUpgradesGroup = optionGroupsFacts.OptionGroups.FirstOrDefault(g => g.Id == Ids.MigrationUpgrades_Group);
            if (migrationUpgradesGroup == null)
            {
                OptionGroup optionGroup = CreateMigrationUpgradesOptionGroup(targetMlfbAndModuleTypesForOption);
                optionGroupsFacts.AddOptionGroup(optionGroup);
            }
            else
            {
                var builder = new OptionBuilder(migrationUpgradesGroup, targetMlfbAndModuleTypesForOption);
                builder.Update();
            }
        }
        else
        {
            // With no candidate upgrades the whole group is dropped instead of being left empty.
            OptionGroup? migrationUpdateGroup = optionGroupsFacts.OptionGroups.FirstOrDefault(g => g.Id == Ids.MigrationUpgrades_Group);
            if (migrationUpdateGroup != null)
            {
                optionGroupsFacts.RemoveOptionGroup(migrationUpdateGroup);
            }
        }
    }

    /// <summary>
    /// Returns silently when no OptionGroupsFact is available; otherwise the helper works on the
    /// mappings and the fact's option groups.
    /// </summary>
    private void HandleMigrationAlternatives(Dictionary<string, MigrationTargetInfo> migrationMappings)
    {
        OptionGroupsFact? optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();

        if (optionGroupsFact is null)
        {
            return;
        }

        MigrationMappingHelper.HandleMigrationAlternatives(migrationMappings, optionGroupsFact);
    }

    private IReadOnlyCollection<MigrationUpgrade> GetUpgradeModes(
        Device sourceDevice,
        IReadOnlyCollection<OptionGroup> optionGroups)
    {
        // A source article whose ShouldDenyMigrationUpgrades property is true yields an empty
        // list, which makes Then remove the group.
        if (ProductService.GetArticlePropertyValue(sourceDevice.DeviceTypeId, "ShouldDenyMigrationUpgrades").AsBool())
        {
            return Enumerable.Empty<MigrationUpgrade>().ToList();
        }

        Ids selectedMigrationTargetOption = GetMigrationTarget(optionGroups);

        Dictionary<string, MigrationTargetInfo> migrationMap =
            MigrationMapper.GetMappings(ProductService, sourceDevice, selectedMigrationTargetOption, SourceSolutionGraph);

        // Called for its effect on the option groups before the upgrade candidates are computed.
        HandleMigrationAlternatives(migrationMap);

        bool optimize = ModelQueryHelper.GetBoolValue(optionGroups, Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized);

        HashSet<string> targetMlfbs = GetTargetMlfbs(migrationMap, sourceDevice, optimize).ToHashSet();

        // Keeps only upgrades whose Source is one of the target MLFBs, so upgrades hang off the
        // migration targets, not the source device.
        IEnumerable<MigrationUpgrade> upgrades = ProductService.GetMigrationUpgrades()
                                                    .Where(u => targetMlfbs.Contains(u.Source));

        HashSet<MigrationUpgrade> result = [];

        foreach (MigrationUpgrade upgrade in upgrades)
        {
            result.Add(upgrade);
            // For each upgrade a second entry is added that repeats the source and the
            // from-feature in place of the target values, so every from-feature list also gets a
            // value built from its own from-feature; the HashSet keeps repeated additions from
            // being stored twice where the upgrades compare equal.
            result.Add(new MigrationUpgrade(upgrade.Source, upgrade.Source, upgrade.ModuleType, upgrade.FromFeature, upgrade.FromFeature));
        }

        return result;
    }

    private IEnumerable<string> GetTargetMlfbs(
        Dictionary<string, MigrationTargetInfo> mappings,
        Device sourceDevice,
        bool optimize)
    {
        // Without optimization every target MLFB of every mapping counts.
        if (!optimize)
        {
            return mappings.SelectMany(m => m.Value.MigrationTargetMlfbs.Mlfbs);
        }

        // With optimization the rack modules are summarized, and only mappings whose SourceMlfb is
        // among the summarized articles' MLFBs contribute targets.
        IEnumerable<Module> sourceModules = sourceDevice.GetArticlesPluggedInRacks<Module>(SourceSolutionGraph);

        Dictionary<Article, IList<Article>> mergedTargets =
            Et200StoSpMigrationHelper.SummarizeByCriteria(ProductService, SourceSolutionGraph, sourceModules, true);

        HashSet<string> sourceMlfbs = mergedTargets.Keys.Select(a => a.Mlfb).ToHashSet();

        return mappings
            .Where(m => sourceMlfbs.Contains(m.Value.SourceMlfb))
            .SelectMany(m => m.Value.MigrationTargetMlfbs.Mlfbs);
    }

    /// <summary>
    /// Reconciles an option group with a set of upgrades: one header per module type, one
    /// single-selection list per module type and from-feature, and one value per to-feature, with
    /// existing items found again by text id.
    /// </summary>
    private sealed class OptionBuilder
    {
        private const string HeaderPrefix = "Migration.UpgradeHeader";
        private const string UpgradeListPrefix = "Migration.UpgradeList";
        private const string ListValuePrefix = "Migration.UpgradeListValue";

        private readonly OptionGroup _optionGroup;
        private readonly IEnumerable<MigrationUpgrade> _upgrades;

        public OptionBuilder(OptionGroup optionGroup, IEnumerable<MigrationUpgrade> upgrades)
        {
            _optionGroup = optionGroup;
            // The upgrades are copied to a list so the grouping in Update does not re-run the
            // caller's query.
            _upgrades = upgrades.ToList();
        }

        /// <summary>
        /// New ids follow the highest id in the group, counting list values, or 4000 when it is
        /// empty. For example an empty group yields 4001, and ids 4001 and 4003 yield 4004. Each
        /// new item must be added to the group before the next call, or two items would get the
        /// same id.
        /// </summary>
        private Ids GetNextId()
        {
            int maxId = GetAllOptions().Select(i => (int)i.Id).DefaultIfEmpty(4000).Max();
            return (Ids)(maxId + 1);
        }

        /// <summary>
        /// Flattens top-level identifiables and the values of single-selection lists, which is all
        /// GetNextId considers.
        /// </summary>
        private IEnumerable<IIdentifiable> GetAllOptions()
        {
            foreach (TextIdentifiable identifiable in _optionGroup.Identifiables)
            {
                yield return identifiable;
                if (identifiable is SingleSelectionListOption selectionList)
                {
                    foreach (ISelectionOption option in selectionList.Values)
                    {
                        yield return option;
                    }
                }
            }
        }

        private HeaderOptionGroup AddHeaderOption(ModuleType moduleType)
        {
            string textId = $"{HeaderPrefix}.{moduleType}";

            // Reuses the header with the same text id so repeated updates do not duplicate
            // headers.
            HeaderOptionGroup? header = _optionGroup.Identifiables.OfType<HeaderOptionGroup>()
                .FirstOrDefault(g => g.TextId == textId);
            if (header is not null)
            {
                return header;
            }

            var newOption = MigrationFactory.CreateHeaderOptionGroup(GetNextId(), textId);
            _optionGroup.AddIdentifiable(newOption);

            return newOption;
        }

        /// <summary>
        /// Headers and lists share one running sort counter, ordered by module type and then by
        /// from-feature. Module type A with features F1 and F2 and module type B with F1 give
        /// header A = 0, A.F1 = 1, A.F2 = 2, header B = 3 and B.F1 = 4.
        /// </summary>
        public void Update()
        {
            var updatedOptions = new List<TextIdentifiable>();

            var order = 0;
            foreach (IGrouping<ModuleType, MigrationUpgrade> upgradeByModuleType in _upgrades.GroupBy(u => u.ModuleType)
                         .OrderBy(x => x.Key))
            {
                HeaderOptionGroup header = AddHeaderOption(upgradeByModuleType.Key);
                header.Sort = order;
                order++;
                updatedOptions.Add(header);

                foreach (IGrouping<FeatureKind, MigrationUpgrade> filteredUpgrades in upgradeByModuleType
                             .GroupBy(m => m.FromFeature)
                             .OrderBy(x => x.Key))
                {
                    SingleSelectionListOption list =
                        CreateListOption(upgradeByModuleType.Key, filteredUpgrades.Key, filteredUpgrades);
                    list.Sort = order;
                    order++;

                    updatedOptions.Add(list);
                }
            }

            // Remove all old values, which are not up-to-date anymore 
            foreach (TextIdentifiable identifiableToKeep in _optionGroup.Identifiables.ToList())
            {
                // Any header or list not produced by this pass is removed, including items left
                // over from earlier upgrade sets.
                if (!updatedOptions.Contains(identifiableToKeep))
                {
                    _optionGroup.RemoveIdentifiable(identifiableToKeep);
                }
            }
        }

        private SingleSelectionListOption CreateListOption(ModuleType moduleType, FeatureKind fromFeature, IEnumerable<MigrationUpgrade> filteredUpgrades)
        {
            string textId = $"{UpgradeListPrefix}.{moduleType}.{fromFeature}";

            SingleSelectionListOption? list = _optionGroup.Identifiables.OfType<SingleSelectionListOption>()
                                            .FirstOrDefault(g => g.TextId == textId);
            if (list is null)
            {
                SingleSelectionListOption newList = CreateList(textId);
                // The list is added to the group before its values are created, so GetNextId sees
                // the list's id and gives the values higher ones.
                _optionGroup.AddIdentifiable(newList);
                CreateListOptionValues(moduleType, fromFeature, filteredUpgrades, newList);
                // Only a newly created list gets a default selection, its first value in
                // to-feature order; First() cannot fail because every group passed here has at
                // least one upgrade.
                newList.Values.First().IsSelected = true;
                return newList;
            }

            // An existing list keeps its current selection for values that survive the refresh.
            CreateListOptionValues(moduleType, fromFeature, filteredUpgrades, list);

            return list;
        }

        private void CreateListOptionValues(ModuleType moduleType, FeatureKind fromFeature, IEnumerable<MigrationUpgrade> filteredUpgrades, SingleSelectionListOption listOption)
        {
            var updatedOptions = new List<ISelectionOption>();

            // Values are built in ascending to-feature order, which is the order in which new
            // values are appended to the list.
            foreach (IGrouping<FeatureKind, MigrationUpgrade> joinedUpgrades in filteredUpgrades
                         .GroupBy(x => x.ToFeature).OrderBy(x => x.Key))
            {
                string textId = $"{ListValuePrefix}.{moduleType}.{fromFeature}.{joinedUpgrades.Key}";

                ISelectionOption? selectionOption = listOption.Values.FirstOrDefault(v => v.TextId == textId);

                if (selectionOption is not null)
                {
                    // A reused value keeps its id and selection but takes the current upgrades as
                    // its involved objects.
                    selectionOption.InvolvedObjects = joinedUpgrades.ToArray();
                    updatedOptions.Add(selectionOption);
                    continue;
                }

                Ids id = GetNextId();
                string descriptionTextId = $"{ListValuePrefix}.{moduleType}.{fromFeature}.{joinedUpgrades.Key}.Description";

                ISelectionOption newSelectionOption = MigrationFactory.CreateSelectionOption(id, textId, descriptionTextId);
                // Involved objects are set when a value is created and refreshed when it is
                // reused.
                newSelectionOption.InvolvedObjects = joinedUpgrades.ToArray();

                // Adding the value before the next loop step keeps the next GetNextId result above
                // this value's id.
                listOption.AddValues(newSelectionOption);
                updatedOptions.Add(newSelectionOption);
            }

            // Remove all old values, which are not up-to-date anymore 
            foreach (ISelectionOption option in listOption.Values.ToList())
            {
                if (!updatedOptions.Contains(option))
                {
                    // Values whose to-feature no longer appears in the upgrades are removed.
                    listOption.RemoveValues(option);
                }
            }
        }

        private SingleSelectionListOption CreateList(string textId)
        {
            var list = MigrationFactory.CreateSingleSelectionListOption(GetNextId(), textId);
            // New lists are shown expanded; lists that are found again are left as they are.
            list.ShowExpanded = true;

            return list;
        }
    }
}
