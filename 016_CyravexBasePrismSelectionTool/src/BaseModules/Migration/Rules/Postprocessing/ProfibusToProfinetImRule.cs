/*
 * Postprocessing migration rule that swaps the Profibus interface module of migrated ET 200
 * devices for Profinet replacement articles when the Profibus-to-Profinet option is on. When runs
 * only after all devices are migrated. It collects the migration candidates whose source device
 * has an interface module with an available Profinet target, and whose migrated graph does not
 * already hold a Profinet interface module, and stores that list as a single rule constraint. Then
 * reads the list back, removes the old interface module from each migrated graph and plugs the
 * mapped MLFBs, attaching accessories to the module inserted before them.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing
{
    public class ProfibusToProfinetImRule : BaseCreateMigrationRule
    {
        /// <summary>
        /// Creates and inserts each replacement MLFB in order, passing the last inserted module
        /// along so that following accessories attach to it. It stops at the first MLFB for which
        /// no article can be created, and articles inserted before that one stay in the graph.
        /// </summary>
        private void AddReplacementArticles(ISolutionGraph migratedSolutionGraph, Device migratedDevice, IEnumerable<string> mlfbs, Rack rack)
        {
            // Stays null until a Module is seen, so an accessory listed before any module is
            // plugged into the rack instead of being attached.
            Module currentModule = null;
            foreach (string replacementMlfb in mlfbs)
            {
                Article replacement = ArticleMigrationHelper.CreateNewArticle(this.ProductService, replacementMlfb);
                if (null == replacement)
                {
                    return;
                }

                currentModule = this.InsertReplacementArticleInDevice(migratedSolutionGraph, migratedDevice, rack, replacement, currentModule, replacementMlfb);
            }
        }

        /// <summary>
        /// True only when a mapping exists for the interface module's MLFB and reports its target
        /// as available; a missing mapping counts as not migratable.
        /// </summary>
        private bool CanMigrateImToProfinet(IArticle sourceIm)
        {
            MigrationTargetInfo info = MigrationMappingHelper.GetProfibusImMigrationTargetMlfbOrError(this.ProductService, sourceIm.Mlfb);
            return info == null ? false : info.MigrationTargetAvailable;
        }

        /// <summary>
        /// Builds the candidate list for When. It returns without adding a constraint when no
        /// MigratedSolutionGraphFact exists; otherwise it adds one constraint holding the list,
        /// even when the list is empty.
        /// </summary>
        private void CheckForReplacableImsChoice()
        {
            MigratedSolutionGraphFact mgf = this.FactLocator.Resolve<MigratedSolutionGraphFact>(this).FirstOrDefault();
            if (mgf == null)
            {
                return;
            }

            var candidates = new List<MigrationCandidate>();
            foreach (MigrationCandidate migrationCandidate in mgf.MigrationCandidates)
            {
                var im = this.GetImForCandidate(migrationCandidate);
                if (null == im) continue;
                if (!this.CanMigrateImToProfinet(im))
                    continue;

                if (this.HasProfinetIm(migrationCandidate.SolutionGraph))
                {
                    continue;
                }
                GLog.Info(this, "Attempting to replace Profibus IM " + im + " for " + migrationCandidate.Source);
                candidates.Add(migrationCandidate);
            }

            // The whole list is one constraint, which ReplaceImInAllSolutionGraphs reads back as a
            // List<MigrationCandidate>.
            this.WhenResults.Add(new RuleConstraint(candidates, this));
        }

        /// <summary>
        /// Searches the source device within SourceSolutionGraph, not the migrated graph, and
        /// returns the first plugged article in the Interfacemodule group, or null.
        /// </summary>
        private Article GetImForCandidate(MigrationCandidate migrationCandidate)
        {
            Article im = (migrationCandidate.Source as Device).GetArticlesAllPluggedInRacks(this.SourceSolutionGraph).FirstOrDefault(
                art => this.ProductService.IsMemberOfArticleGroup(art.Mlfb, "Interfacemodule"));
            return im;
        }

        /// <summary>
        /// Only the first device of the first project in the graph is checked: its first plugged
        /// interface module decides, and the result is true only if that module is also in the
        /// Profinet group.
        /// </summary>
        private bool HasProfinetIm(ISolutionGraph solutionGraph)
        {
            var im = (solutionGraph.GetDevices(solutionGraph.GetProjects(solutionGraph.GetSolution()).First()).FirstOrDefault()).GetArticlesAllPluggedInRacks(solutionGraph).FirstOrDefault(
                art => this.ProductService.IsMemberOfArticleGroup(art.Mlfb, "Interfacemodule"));
            if (im != null && this.ProductService.IsMemberOfArticleGroup(im.Mlfb, "Profinet"))
            {
                return true;
            }
            return false;
        }

        private static void InsertReplacementAccessory(ISolutionGraph migratedSolutionGraph, Article article, Module currentModule)
        {
            currentModule.Add(article as Accessory, migratedSolutionGraph);
        }

        /// <summary>
        /// Returns the module that following accessories should attach to: the article itself if it
        /// is a Module, otherwise the module passed in.
        /// </summary>
        private Module InsertReplacementArticleInDevice(ISolutionGraph migratedSolutionGraph, Device migratedDevice, Rack rack, Article article, Module currentModule, string mlfb)
        {
            if (article is Module)
            {
                currentModule = article as Module;
            }

            // An accessory with no preceding module falls through to the plug path below like any
            // other article.
            if (article is Accessory && null != currentModule)
            {
                InsertReplacementAccessory(migratedSolutionGraph, article, currentModule);
            }
            else
            {
                this.InsertReplacementModule(migratedSolutionGraph, migratedDevice, rack, article, currentModule, mlfb);
            }

            return currentModule;
        }

        /// <summary>
        /// Plugs the article into the rack through the ET 200 helper. Only on ET200_SP devices, and
        /// only for articles outside the Interfacemodule group, is a base unit then added for the
        /// inserted slot from the article's group names.
        /// </summary>
        private void InsertReplacementModule(ISolutionGraph migratedSolutionGraph, Device migratedDevice, Rack rack, Article article, Module currentModule, string mlfb)
        {
            Slot insertedSlot = Et200MigrationHelper.PlugArticleEt200(this.ProductService, migratedSolutionGraph, rack, article, migratedDevice, this.MigrationInfoManager);

            if (migratedDevice.DeviceTypeId != "ET200_SP")
            {
                return;
            }

            if (this.ProductService.IsMemberOfArticleGroup(mlfb, "Interfacemodule"))
            {
                return;
            }

            var groups = this.ProductService.GetArticleGroupNames(mlfb).ToList();
            ArticleMigrationHelper.AddBaseUnit(migratedDevice, currentModule, insertedSlot, groups, this.ProductService, migratedSolutionGraph, this.CurrentCultureInfo, false);
        }

        /// <summary>
        /// Works on the list stored by CheckForReplacableImsChoice; the interface module and its
        /// mapping are looked up again from the source device for each candidate.
        /// </summary>
        private void ReplaceImInAllSolutionGraphs()
        {
            {
                List<MigrationCandidate> migrationCandidates = this.GetWhenResultObjects<List<MigrationCandidate>>().FirstOrDefault();

                if (migrationCandidates == null)
                {
                    return;
                }

                foreach (MigrationCandidate migrationCandidate in migrationCandidates)
                {
                    var im = this.GetImForCandidate(migrationCandidate);
                    if (null == im) continue;

                    MigrationTargetInfo info = MigrationMappingHelper.GetProfibusImMigrationTargetMlfbOrError(this.ProductService, im.Mlfb);
                    // A missing mapping ends the whole pass, so later candidates are not processed
                    // either.
                    if (info == null)
                    {
                        return;
                    }

                    // Each migrated candidate graph must contain a device; its absence is raised
                    // as a migration error.
                    Device migratedDevice = migrationCandidate.SolutionGraph.GetIdentifiables<Device>().FirstOrDefault();
                    if (null == migratedDevice)
                    {
                        throw new MigrationException("No migrated device?");
                    }

                    // Set before the replacement so that info entries written during the change
                    // belong to this device; it is cleared after the loop.
                    this.MigrationInfoManager.CurrentMigrationTarget = migratedDevice;
                    this.ReplaceImInDevice(migrationCandidate.SolutionGraph, migratedDevice, info.MigrationTargetMlfbs.Mlfbs);
                }

                this.MigrationInfoManager.CurrentMigrationTarget = null;
            }
        }

        /// <summary>
        /// Removes the first interface module found in the migrated graph, then plugs the
        /// replacements into the device's first unplugged rack and records a migration info entry.
        /// If the device has no interface module, the replacements are still added; if the module
        /// has no incoming slot, nothing is changed and only a warning is logged.
        /// </summary>
        private void ReplaceImInDevice(ISolutionGraph migratedSolutionGraph, Device migratedDevice, IEnumerable<string> replacementMlfbs)
        {
            Article tmpProfibusIm = migratedDevice.GetArticlesAllPluggedInRacks(migratedSolutionGraph).FirstOrDefault(
                art => this.ProductService.IsMemberOfArticleGroup(art.Mlfb, "Interfacemodule"));

            if (tmpProfibusIm != null)
            {
                Slot articleSlot = tmpProfibusIm.GetSlotIncoming(migratedSolutionGraph);
                if (null == articleSlot)
                {
                    GLog.Warning("No slot found for module " + tmpProfibusIm.Mlfb, this);
                    return;
                }

                // The slot is only checked, not reused, because replacements are placed through
                // the rack by the ET 200 helper.
                migratedSolutionGraph.Remove(tmpProfibusIm);
            }

            Rack rack = migratedDevice.GetArticlesUnplugged<Rack>(migratedSolutionGraph).FirstOrDefault();

            this.AddReplacementArticles(migratedSolutionGraph, migratedDevice, replacementMlfbs, rack);

            GLog.Info(this, "ET 200x - Profibus IM replaced with Profinet IM " + (replacementMlfbs == null ? null : string.Join(", ", replacementMlfbs)));
            this.MigrationInfoManager.AddInfo(migratedDevice, "Migration.ProfibusIMReplacedWithProfinetIM", null, null);
        }

        /// <summary>
        /// Performs the replacement for the candidates collected in When. First() throws when no
        /// MigrationSourceFact exists; the null check only covers a null entry.
        /// </summary>
        public override void Then()
        {
            base.Then();

            MigrationSourceFact migrationSourceFacts = this.FactLocator.Resolve<MigrationSourceFact>(this).First();
            {
                if (null == migrationSourceFacts)
                {
                    throw new MigrationException("No MigrationSourceFact");
                }

                this.ReplaceImInAllSolutionGraphs();
            }
        }

        /// <summary>
        /// Fires only once all devices are migrated and the Profibus-to-Profinet option is set.
        /// Candidates are collected only when some source device is ET200_S or ET200_M.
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

            MigrationSourceFact migrationSourceFacts = this.FactLocator.Resolve<MigrationSourceFact>(this).First();
            if (migrationSourceFacts == null)
            {
                throw new MigrationException("No MigrationSourceFact");
            }

            // First() throws if no ProfibusToProfinetFact exists.
            ProfibusToProfinetFact profibusToProfinetFact = this.FactLocator.Resolve<ProfibusToProfinetFact>(this).First();
            if (!profibusToProfinetFact.MigrateProfibusToProfinet)
            {
                return false;
            }

            {
                if (migrationSourceFacts.Devices.Any(device => device.DeviceTypeId == "ET200_S" || device.DeviceTypeId == "ET200_M"))
                {
                    this.CheckForReplacableImsChoice();
                }

                // The passed fact is inserted whether or not any candidate was found.
                this.FactLocator.Insert(new RulePassedFact<ProfibusToProfinetImRule>(), this);
                // True when CheckForReplacableImsChoice added its constraint, which it does even
                // for an empty list.
                return this.WhenResults.Any();
            }
        }
    }
}
