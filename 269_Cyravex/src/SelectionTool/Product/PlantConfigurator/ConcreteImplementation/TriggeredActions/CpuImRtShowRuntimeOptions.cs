/*
 * Decides whether the OPC UA runtime option is shown after the CPU, the software controller or the
 * IM article number changes. For each changed string option, it finds the composition that holds
 * the runtime options and tests the chosen value against a known list.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImRtShowRuntimeOptions : TriggeredAction {
        /// <summary>
        /// Taken from the service wrapper once at construction and reused for every group lookup.
        /// </summary>
        private readonly IGroupService _groupService;

        public CpuImRtShowRuntimeOptions(ServiceWrapper serviceWrapper) : base(serviceWrapper) {
            _groupService = serviceWrapper.GroupService;
        }

        public override IEnumerable<string> Triggers {
            get {
                yield return "Cpu";
                yield return "SoftwareController";
                yield return "ImMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            // Only changed options of the optional-string type are handled. Changes of any other
            // type are ignored.
            foreach (UserSelectionConfiguratorOptionalString option in changedOptions.OfType<UserSelectionConfiguratorOptionalString>()) {
                var parentOption = model.GetParent<UserSelectionConfiguratorBusinessObject>(option);
                // The tree id is compared exactly, so any other spelling or case is handled by the
                // group-membership branch instead.
                var isSoftwareController = option.TreeId.Equals("PlantConfiguration.CpuIm.SoftwareController");
                if (isSoftwareController) {
                    // The software controller option keeps its runtime options in the
                    // SoftwareControllerRT child of its parent rather than in the parent itself.
                    parentOption = UserSelectionConfiguratorHelper.GetChild(model, parentOption, "SoftwareControllerRT");
                }
                var runtimeOptionsOption = StructureHelper.GetRuntimeOptionOptionOfParent(model, parentOption, "OpcUaOption");

                // A cleared selection always hides the runtime option.
                if (!option.HasValue) {
                    runtimeOptionsOption.Visible = false;
                } else if (isSoftwareController) {
                    // For the software controller, the option is visible only when the chosen
                    // value is a key of CpuTypeMapping.
                    runtimeOptionsOption.Visible = Constants.SoftwareController.CpuTypeMapping.ContainsKey(option.Value);
                } else {
                    // For CPU and IM choices, the option is visible only when the chosen value
                    // belongs to the RuntimeOptions group. The group is queried again for every
                    // changed option.
                    var availableValues = _groupService.GetGroupMembers("RuntimeOptions");
                    runtimeOptionsOption.Visible = availableValues.Contains(option.Value);
                }
            }
        }
    }
}
