/*
 * Shows or hides each module row's Count2 option when its IO type changes. The row is found from
 * the changed option, and Count2 is visible only for the two mixed input/output module types.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class Count2OptionVisibility : TriggeredAction
    {
        public Count2OptionVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "IoType";
            }
        }

        public override void Execute(
            IGraph model, 
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // Only optional-string options are handled; any other changed object in the batch is
            // skipped.
            foreach (var moduleTypeOption in changedOptions.OfType<UserSelectionConfiguratorOptionalString>())
            {
                var row = StructureHelper.GetModuleRowFromChild(model, moduleTypeOption);
                var count2Option = StructureHelper.GetCount2Option(model, row);

                count2Option.Visible = IsMixed(moduleTypeOption);
            }
        }

        /// <summary>
        /// Any value other than these two mixed module-type keys hides Count2, including every
        /// other module type.
        /// </summary>
        private static bool IsMixed(UserSelectionConfiguratorOptionalString moduleTypeOption)
        {
            return moduleTypeOption.ValueIsEqualTo("PlantConfigurator.ModuleTypes.DigitalInputOutput")
                || moduleTypeOption.ValueIsEqualTo("PlantConfigurator.ModuleTypes.AnalogInputOutput");
        }
    }
}
