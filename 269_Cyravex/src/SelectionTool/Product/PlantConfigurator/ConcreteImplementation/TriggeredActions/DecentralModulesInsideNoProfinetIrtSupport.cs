/*
 * Shows the no-Profinet-IRT-support option only while the control option value is
 * "PlantConfigurator.System.S71500SoftwareController" and hides it for any other value. The
 * contents of changedOptions are not read; the state is worked out from the model alone.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class DecentralModulesInsideNoProfinetIrtSupport : TriggeredAction
    {
        public DecentralModulesInsideNoProfinetIrtSupport(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Control";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var controlOption = StructureHelper.GetControlOption(model);
            var isS71500Software = controlOption.Value == "PlantConfigurator.System.S71500SoftwareController";
            StructureHelper.GetNoProfinetIrtSupport(model).Visible = isS71500Software;
        }
    }
}
