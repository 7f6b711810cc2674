/*
 * Postprocessing migration rule that, when the 25 mm modules option is selected, replaces standard
 * modules in migrated ET200_MP devices with their 25 mm counterparts. When stores one (device,
 * graph) constraint per migrated candidate whose device is ET200_MP. Then walks the plugged
 * articles of each, looks up a standard-to-25 mm mapping per MLFB and swaps each mapped module for
 * a new one in the same slot. A RulePassedFact is inserted when the option is off, when no
 * ET200_MP device is found, or after Then has finished.
 */
using System;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing
{
    public class ReplaceStandardWith25MmModulesRule : BaseCreateMigrationRule
    {
        /// <summary>
        /// The plugged articles are copied with ToList before the loop, because each replacement
        /// removes a module from the graph and adds a new one; the new 25 mm modules are therefore
        /// not visited again.
        /// </summary>
        private void CheckReplaceModulesInMigratedDeviceGraph(ISolutionGraph migratedDeviceGraph, Device migratedDevice)
        {
            // Stays set for the whole device so the info entries written during replacement refer
            // to it.
            this.MigrationInfoManager.CurrentMigrationTarget = migratedDevice;
            foreach (Article article in migratedDevice.GetArticlesAllPluggedInRacks(migratedDeviceGraph).ToList())
            {
                this.CheckReplaceWith25MmModule(article, migratedDeviceGraph, migratedDevice);
            }

            this.MigrationInfoManager.CurrentMigrationTarget = null;
        }

        /// <summary>
        /// Articles without a mapping are left untouched. Only the first target MLFB of a mapping
        /// is used.
        /// </summary>
        private void CheckReplaceWith25MmModule(Article module, ISolutionGraph migratedSolutionGraph, Device migratedDevice)
        {
            var migrationTargetInfo = this.ProductService.GetStandardTo25MmMigrationMappingForMlfb(module.Mlfb);
            if (null == migrationTargetInfo)
            {
                return;
            }

            string targetMlfb = migrationTargetInfo.MigrationTargetMlfbs.Mlfbs.First();
            GLog.Info(this, "Replacing standard module " + module.Mlfb + " with 25mm replacement " + targetMlfb);

            // The slot is checked before removal, so a module without an incoming slot stays in
            // place and only a warning is logged.
            Slot articleSlot = module.GetSlotIncoming(migratedSolutionGraph);
            if (null == articleSlot)
            {
                GLog.Warning("No slot found for module " + module.Mlfb, this);
                return;
            }

            migratedSolutionGraph.Remove(module);

            Module new25MmModule = SolutionFactory.CreateModule(targetMlfb);
            articleSlot.Add(new25MmModule, migratedSolutionGraph);
            // The new module takes over the order flag of the module it replaces.
            new25MmModule.IsOrder = module.IsOrder;

            GLog.Info(this, "ET 200MP - standard module replaced with 25mm module " + targetMlfb);

            // The info entry refers to the removed module and carries the old and new MLFB as its
            // arguments.
            this.MigrationInfoManager.AddInfo(migratedDevice, "Migration.StandardModuleReplacedWith25mmModule", module, new[]
            {
                module.Mlfb,
                targetMlfb
            });
        }

        /// <summary>
        /// Processes each (device, graph) tuple stored by When. First() throws if no
        /// MigrationSourceFact exists.
        /// </summary>
        public override void Then()
        {
            base.Then();

            MigrationSourceFact migrationSourceFacts = this.FactLocator.Resolve<MigrationSourceFact>(this).First();
            if (migrationSourceFacts == null)
            {
                throw new MigrationException("No MigrationSourceFact");
            }

            foreach (var whenResult in this.GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
            {
                Device migratedDevice = whenResult.Item1;
                if (null == migratedDevice)
                {
                    throw new Exception("device is not set.");
                }

                ISolutionGraph migratedDeviceGraph = whenResult.Item2;
                if (null == migratedDeviceGraph)
                {
                    throw new Exception("graph from device is not set.");
                }

                this.CheckReplaceModulesInMigratedDeviceGraph(migratedDeviceGraph, migratedDevice);
            }

            this.MigrationInfoManager.CurrentMigrationTarget = null;

            this.FactLocator.Insert(new RulePassedFact<ReplaceStandardWith25MmModulesRule>(), this);
        }

        /// <summary>
        /// Returns false without inserting any fact until all devices are migrated and an
        /// OptionGroupsFact exists.
        /// </summary>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!this.FactLocator.Exists<AllDevicesMigratedFact>(this))
            {
                return false;
            }

            OptionGroupsFact optionGroupsFacts = this.FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault();
            if (optionGroupsFacts == null)
            {
                return false;
            }

            // Looks up the ET200MP 25 mm choice and its 25 mm value; a missing choice, a choice of
            // another type or a missing value all give null.
            ISelectionOption replaceWith25mmModulesOption = (ModelQueryHelper.GetIdentifiable(optionGroupsFacts.OptionGroups, Ids.ET200MP_25MMModulesChoice) as ValuesOption<ISelectionOption>)?.Values
                .FirstOrDefault(value => value.Id == Ids.ET200MP_25MMModules_25MM);
            // If the option is missing or not selected, the rule is marked passed and does not
            // fire.
            if (replaceWith25mmModulesOption == null || !replaceWith25mmModulesOption.IsSelected)
            {
                this.FactLocator.Insert(new RulePassedFact<ReplaceStandardWith25MmModulesRule>(), this);
                return false;
            }

            // Candidates from every MigratedSolutionGraphFact are considered, and each candidate
            // graph must contain a device, otherwise migration fails.
            foreach (MigrationCandidate migrationCandidate in this.FactLocator.Resolve<MigratedSolutionGraphFact>(this).SelectMany(item => item.MigrationCandidates))
            {
                Device migratedDevice = migrationCandidate.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
                if (null == migratedDevice)
                {
                    throw new MigrationException("No migrated device.");
                }

                if (migratedDevice.DeviceTypeId != "ET200_MP")
                {
                    continue;
                }

                this.WhenResults.Add(new RuleConstraint(new Tuple<Device, ISolutionGraph>(migratedDevice, migrationCandidate.SolutionGraph), this));
            }

            // With no ET200_MP device, the passed fact is inserted here, since When returns false.
            if (!this.WhenResults.Any())
            {
                this.FactLocator.Insert(new RulePassedFact<ReplaceStandardWith25MmModulesRule>(), this);
            }

            return this.WhenResults.Any();
        }
    }
}
