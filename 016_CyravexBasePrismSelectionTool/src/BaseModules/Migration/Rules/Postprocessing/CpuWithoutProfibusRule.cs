/*
 * Postprocessing rule for migrated Controller-1500 devices when Profibus is kept rather than
 * converted to Profinet. When waits for AllDevicesMigratedFact. It then scans the migrated graphs
 * that contain an S7_1500 device and collects each graph in which neither the CPU nor any other
 * rack article has a Profibus interface. That list is stored as one RuleConstraint in WhenResults.
 * Then reads the list back and plugs a Profibus-capable communication module into each graph's
 * device, then records the rule as passed.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Shared;
using Cyravex.Logging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Postprocessing
{
    public class CpuWithoutProfibusRule : BaseCreateMigrationRule
    {
        /// <summary>
        /// Candidate modules are S7_1500 articles in the CommunicationModule group that are not in
        /// Siplus and support Profibus. The query is deferred, so it is evaluated again by Any and
        /// by each First call. Every device gets the first candidate.
        /// </summary>
        private void AddCmToDevices(IEnumerable<ISolutionGraph> devicesRequiringProfibusCm)
        {
            IEnumerable<string> availableCms = ProductService.GetArticlesForDeviceType("S7_1500")
                .Where(mlfb => ProductService.IsMemberOfArticleGroup(mlfb, "CommunicationModule")
                && !ProductService.IsMemberOfArticleGroup(mlfb, "Siplus")
                && MigratedNetworkHelper.ArticleSupportsProfibus(ProductService, mlfb)); 

            // With no candidate, a warning is logged and no device is changed. Then still inserts
            // the passed fact afterwards.
            if (availableCms.Any() == false)
            {
                GLog.Warning("No Controller-1500 CM with Profibus support found!", this);
                return;
            }

            foreach (ISolutionGraph graph in devicesRequiringProfibusCm)
            {
                var device = graph.GetIdentifiables<Device>().FirstOrDefault();

                if (device == default)
                {
                    continue;
                }

                // Setting the current target before plugging lets infos raised during PlugArticle
                // be attributed to this device. The target is reset to null after the device is
                // handled.
                MigrationInfoManager.CurrentMigrationTarget = device;

                var cmModuleToAdd = SolutionFactory.CreateModule(availableCms.First());
                cmModuleToAdd.IsOrder = device.IsOrder;

                Rack rackOfCpu = device.GetArticlesUnplugged<Rack>(graph).FirstOrDefault();

                S71500MigrationHelper.PlugArticle(ProductService, graph, rackOfCpu, cmModuleToAdd, device, MigrationInfoManager);

                GLog.Info(this, "Profibus CM was added to " + device.DeviceTypeId);

                MigrationInfoManager.AddInfo(device, "Migration.CmWasAddedForProfibusConnectivity");

                MigrationInfoManager.CurrentMigrationTarget = null;
            }
        }

        private void CheckForDevicesRequiringProfibusInterface()
        {
            // First throws when no MigratedSolutionGraphFact exists, so the null check below only
            // catches a null entry.
            MigratedSolutionGraphFact? migratedSolutionGraph = FactLocator.Resolve<MigratedSolutionGraphFact>(this).First();

            if (migratedSolutionGraph == null)
            {
                throw new MigrationException("No MigratedSolutionGraphFact");
            }

            //Get All Graphs, Which Have S7_1500 Devices
            IEnumerable<ISolutionGraph> targetS71500Graphs = migratedSolutionGraph.MigrationCandidates
                .Select(mc => mc.SolutionGraph)
                .Where(graph => graph.GetIdentifiables<Device>().Any(device => device.DeviceTypeId == "S7_1500"));

            if (targetS71500Graphs.Any())
            {
                CheckSolutionGraphsForCpuWithoutProfibus(targetS71500Graphs);
            }
        }

        private void CheckSolutionGraphsForCpuWithoutProfibus(IEnumerable<ISolutionGraph> targetS71500Graphs)
        {
            var requiringProfibus = new List<ISolutionGraph>();

            foreach (ISolutionGraph solutionGraph in targetS71500Graphs)
            {
                // Graphs reaching here were filtered to contain an S7_1500 device, so
                // FirstOrDefault finds a device. Its articles are taken from all plugged racks.
                var articles = solutionGraph.GetIdentifiables<Device>().FirstOrDefault().GetArticlesAllPluggedInRacks<Article>(solutionGraph);

                Article cpuArticle = articles.FirstOrDefault(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Cpu"));

                if (cpuArticle == null)
                {
                    continue;
                }

                // The CPU is checked first, then every rack article, including the CPU again. For
                // example, a CPU without Profibus plus a CM that has one leaves the graph out. A
                // graph is added only when no article offers Profibus.
                if (!DeviceHasProfibusInterface(solutionGraph, cpuArticle)
                    && articles.FirstOrDefault(article => DeviceHasProfibusInterface(solutionGraph, article)) == default)
                {
                    requiringProfibus.Add(solutionGraph);
                }
            }

            if (requiringProfibus.Any())
            {
                // The whole list goes into a single constraint. Then retrieves it with
                // GetWhenResultObjects<List<ISolutionGraph>>, so When must have filled WhenResults
                // on this instance first.
                WhenResults.Add(new RuleConstraint(requiringProfibus, this));
            }
        }

        /// <summary>
        /// Matches the network type string "Profibus" exactly.
        /// </summary>
        private static bool DeviceHasProfibusInterface(ISolutionGraph graph, Article article)
        {
            return article.GetNetworkInterfaces(graph).Any(ni => ni.NetworkType == "Profibus");
        }

        public override void Then()
        {
            base.Then();

            List<ISolutionGraph> devicesRequiringProfibusCm = GetWhenResultObjects<List<ISolutionGraph>>().FirstOrDefault();

            // With no recorded list, Then returns without inserting the passed fact.
            if (devicesRequiringProfibusCm == default)
            {
                return;
            }

            AddCmToDevices(devicesRequiringProfibusCm);

            FactLocator.Insert(new RulePassedFact<CpuWithoutProfibusRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // First throws if no ProfibusToProfinetFact exists. When Profibus is converted to
            // Profinet, no CM is needed and the rule does not fire.
            bool shouldMigrateProfibusToProfinet = FactLocator.Resolve<ProfibusToProfinetFact>(this)
                   .First()
                   .MigrateProfibusToProfinet;

            if (shouldMigrateProfibusToProfinet)
            {
                return false;
            }

            if (!FactLocator.Exists<AllDevicesMigratedFact>(this))
            {
                return false;
            }

            CheckForDevicesRequiringProfibusInterface();

            // Fires only if the check added a constraint, which happens when at least one graph
            // lacks Profibus.
            return WhenResults.Any();
        }
    }
}
