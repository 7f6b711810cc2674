using System.Collections.Generic;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImPanelProductCategory : CpuImPanelBase {
        public CpuImPanelProductCategory(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        /// <summary>
        /// Runs again when the placement or the panel type changes, since the category depends on
        /// both.
        /// </summary>
        public override IEnumerable<string> Triggers {
            get {
                yield return "Placement";
                yield return "CpuImPanelType";
            }
        }
    }
}
