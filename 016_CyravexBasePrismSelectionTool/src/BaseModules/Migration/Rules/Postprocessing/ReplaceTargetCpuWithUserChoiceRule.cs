/*
 * Swaps the CPU of each migrated device for one the user picked in the migration options. When
 * requires that all devices are migrated and that the migration source holds an S7_300 or S7_400
 * device. It then reads option groups with id 3000 or above into a map from source CPU Mlfb to the
 * chosen Article and stores that map as a rule constraint. Then takes the map back and, for every
 * migration candidate, looks up the CPU plugged in the source device. On a match it removes the
 * migrated device's CPU and plugs the chosen article into the device's rack.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing
{
    /// <summary>
    /// After the migration process, a solution consists of a migration source and at least one migration candidate.
    /// The user gets offered some options from the migration source - some options that cut deeper into the migrated solution graph, like replacing the CPU (using a different CPU with more feature).
    /// In case the user decides to choose a CPU with more features, the CPU needs to be replaced by the chosen product.
    /// </summary>
    public class ReplaceTargetCpuWithUserChoiceRule : BaseCreateMigrationRule
    {
        private void CheckForCpuReplacementChoice()
        {
            var optionGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            // Without an OptionGroupsFact no constraint is added at all.
            if (optionGroupsFact is null)
            {
                return;
            }

            // Flattens the identifiables of every option group and keeps only nested OptionGroup
            // instances whose numeric id is 3000 or above; each one is read as one CPU choice.
            var matchingOptionGroups =
                optionGroupsFact.OptionGroups.SelectMany(og => og.Identifiables).OfType<OptionGroup>()
                    .Where(og => (int)og.Id >= 3000);

            // Keys are source CPU Mlfb values; if two groups name the same source CPU, the later
            // group's choice overwrites the earlier one.
            var replacementCpuMap = new Dictionary<string, Article>();
            foreach (var optionGroup in matchingOptionGroups)
            {
                var userChoice = GetUserChoiceForTargetCpu(optionGroup);

                if (userChoice is null)
                {
                    continue;
                }

                // The group's first involved object is taken as the source CPU; a group whose
                // first involved object is not an Article is skipped.
                var source = optionGroup.InvolvedObjects.First() as Article;

                if (source is null)
                {
                    continue;
                }

                replacementCpuMap[source.Mlfb] = userChoice;
            }

            // The map is added even when empty, which is enough for When to return true; Then then
            // finds no match and changes nothing.
            WhenResults.Add(new RuleConstraint(replacementCpuMap, this));
        }

        /// <summary>
        /// Returns null when the group has no ValuesOption under the CPU-alternative id, when its
        /// keep value is selected, or when no value is selected. Otherwise it returns the first
        /// selected value's first involved object, if that is an Article. A selected keep value
        /// wins over any other selected value.
        /// </summary>
        private static Article? GetUserChoiceForTargetCpu(OptionGroup optionGroup)
        {
            if (ModelQueryHelper.GetIdentifiable(optionGroup, Ids.MigrationOption_CpuUserAlternativeChoice)
                is not ValuesOption<ISelectionOption> replacementOption)
            {
                return null;
            }

            if (replacementOption.Values.FirstOrDefault(value => value.Id == Ids.MigrationOption_CpuUserAlternative_Keep)
                    is { IsSelected: true })
            {
                return null;
            }

            return replacementOption.Values.FirstOrDefault(value => value.IsSelected)?.InvolvedObjects.First() as
                Article;
        }

        /// <summary>
        /// Only the first article in the device's racks that belongs to the Cpu article group is
        /// removed; a device without one is left unchanged.
        /// </summary>
        private void RemoveCpuInDevice(ISolutionGraph migratedSolutionGraph, Device migratedDevice)
        {
            var activeCpu = migratedDevice.GetArticlesAllPluggedInRacks<Article>(migratedSolutionGraph)
                .FirstOrDefault(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Cpu"));
            if (activeCpu is null)
            {
                return;
            }

            migratedSolutionGraph.Remove(activeCpu);
        }

        private void ReplaceCpu(
            ISolutionGraph migratedSolutionGraph,
            Device migratedDevice,
            Article replacementCpuChoice)
        {
            // The old CPU leaves the graph before the chosen one is plugged into the device's
            // first unplugged Rack.
            RemoveCpuInDevice(migratedSolutionGraph, migratedDevice);

            var rack = migratedDevice.GetArticlesUnplugged<Rack>(migratedSolutionGraph).FirstOrDefault();
            S71500MigrationHelper.PlugArticle(
                ProductService,
                migratedSolutionGraph,
                rack,
                replacementCpuChoice,
                migratedDevice,
                MigrationInfoManager);

            GLog.Info(this, "Replacement CPU installed - " + replacementCpuChoice.Mlfb);
            MigrationInfoManager.AddInfo(migratedDevice, "Migration.CpuWasSwappedForUserChoice");
        }

        private void ReplaceCpuInAllSolutionGraphs(IDictionary<string, Article> cpuChoiceMap)
        {
            // Without a MigratedSolutionGraphFact nothing is replaced and no error is raised.
            var migratedSolutionGraphFact = FactLocator.Resolve<MigratedSolutionGraphFact>(this).FirstOrDefault();
            if (migratedSolutionGraphFact is null)
            {
                return;
            }

            foreach (var migrationCandidate in migratedSolutionGraphFact.MigrationCandidates)
            {
                var migratedDevice = migrationCandidate.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
                if (null == migratedDevice)
                {
                    throw new MigrationException("No migrated device?");
                }

                MigrationInfoManager.CurrentMigrationTarget = migratedDevice;

                // The CPU is looked up in the source device within SourceSolutionGraph, because
                // the map keys are source CPU Mlfb values. Example: a source CPU A with the map {A
                // → B} replaces the migrated CPU with B, while a source CPU missing from the map
                // leaves the candidate as it is.
                var activeCpu = (migrationCandidate.Source as Device)!.GetArticlesAllPluggedInRacks<Article>(SourceSolutionGraph)
                    .FirstOrDefault(art => ProductService.IsMemberOfArticleGroup(art.Mlfb, "Cpu"));

                if (activeCpu is null || !cpuChoiceMap.ContainsKey(activeCpu.Mlfb))
                {
                    continue;
                }

                ReplaceCpu(migrationCandidate.SolutionGraph, migratedDevice, cpuChoiceMap[activeCpu.Mlfb]);
            }

            // The target follows each candidate in turn and is cleared once all candidates are
            // processed.
            MigrationInfoManager.CurrentMigrationTarget = null;
        }

        /// <inheritdoc />
        public override void Then()
        {
            base.Then();

            // The map comes from the constraint added in CheckForCpuReplacementChoice; its absence
            // here is treated as an error.
            var cpuChoiceMap = GetWhenResultObjects<Dictionary<string, Article>>().FirstOrDefault();
            if (cpuChoiceMap is null)
            {
                throw new RuleException(this, "missing user choice map - cannot replacing cpu");
            }

            var migrationSource = FactLocator.Resolve<MigrationSourceFact>(this).First();
            if (migrationSource is null)
            {
                throw new MigrationException("No MigrationSourceFact");
            }

            ReplaceCpuInAllSolutionGraphs(cpuChoiceMap);
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // The swap works on migrated graphs, so the rule waits until every device is migrated.
            if (!FactLocator.Exists<AllDevicesMigratedFact>(this))
            {
                return false;
            }

            var migrationSource = FactLocator.Resolve<MigrationSourceFact>(this).First();
            if (migrationSource is null)
            {
                throw new MigrationException("No MigrationSourceFact");
            }

            // If there are no S7-300 or S7-400 devices in the migrated solution there cannot be a user choice about the target cpu.
            if (migrationSource.Devices.Any(
                    device => device.DeviceTypeId is "S7_300" or "S7_400"))
            {
                CheckForCpuReplacementChoice();
            }

            // The pass marker is inserted whether or not a choice was found.
            FactLocator.Insert(new RulePassedFact<ReplaceTargetCpuWithUserChoiceRule>(), this);

            return WhenResults.Any();
        }
    }
}
