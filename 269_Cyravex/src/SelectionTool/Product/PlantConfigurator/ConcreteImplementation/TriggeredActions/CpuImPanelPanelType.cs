/*
 * Refreshes the panel-type choices of the system display whenever the placement changes. It keeps
 * the base-class panels whose placement equals the current placement value and offers their
 * distinct panel-type keys to the panel-type option.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImPanelPanelType : CpuImPanelBase {
        public CpuImPanelPanelType(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers {
            get { yield return "Placement"; }
        }

        /// <summary>
        /// Offers the panel types of the catalog panels that fit the chosen placement.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            var placementOption = StructureHelper.GetIpcSystemDisplayPlacementOption(model);
            // Distinct collapses articles that share a type. For example, five touch panels and
            // three plain displays offer just two keys. A placement other than built-in leaves the
            // sequence empty.
            var panelTypes = Panels
                .Where(panel => panel.Placement == placementOption.Value)
                .Select(panel => panel.PanelType)
                .Distinct();

            SetAvailableValuesAndSelectValue(StructureHelper.GetIpcSystemDisplayPanelTypeOption(model), panelTypes);
        }
    }
}
