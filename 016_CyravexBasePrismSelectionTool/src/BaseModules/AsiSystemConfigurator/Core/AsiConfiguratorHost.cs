/*
 * Supplies the fixed answers that the ASI configurator actions ask their host for: one root
 * trigger name, no composition-list triggers, no integrated masters, no existing master module,
 * failsafe masters allowed and no network type. Compositions are the model's root nodes of the
 * composition type. The master device type is read from each composition's AsiMasterDeviceType
 * option through AsiStructureHelper.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core {
    public class AsiConfiguratorHost : IAsiConfiguratorHost {
        public IEnumerable<string> AsiMasterTriggers {
            // The only master trigger is RootName, so SetAsiMasterMlfbs lists just the root plus
            // its own device-type option.
            get { yield return RootName; }
        }

        public IEnumerable<string> GetAsiSystemCompositionListTriggers {
            get { yield break; }
        }

        public bool IsAsiMasterIntegrated(string deviceType) {
            return false;
        }

        public string RootName {
            get { return "AsiSystemAssistant"; }
        }

        public IEnumerable<UserSelectionConfiguratorComposition> GetAsiSystemCompositions(IGraph model) {
            return model.GetRootNodesOfType<UserSelectionConfiguratorComposition>();
        }

        public string? GetDeviceTypeForAsiMaster(IGraph model, UserSelectionConfiguratorComposition composition) {
            return AsiStructureHelper.GetAsiMasterDeviceTypeOption(model, composition).Value;
        }

        public Module? GetExistingAsiMaster(ISolutionGraph targetGraph, Project target, string deviceType, string masterMlfb) {
            return null;
        }

        public Project GetTargetProject(IGraph model, UserSelectionConfiguratorComposition composition, ISolutionGraph targetGraph) {
            Solution solution = targetGraph.GetSolution();

            // Takes the first project of the solution without looking at the model or composition;
            // LINQ First throws if the solution has no projects.
            return targetGraph.GetProjects(solution).First();
        }

        public bool IsFailsafeMasterAllowed(IGraph model) {
            return true;
        }

        public string? GetNetworkType(IGraph model) {
            return null;
        }
    }
}
