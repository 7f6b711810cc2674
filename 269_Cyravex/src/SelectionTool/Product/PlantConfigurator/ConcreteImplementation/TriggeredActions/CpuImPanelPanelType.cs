using System.Collections.Generic;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImPanelPanelType : CpuImPanelBase {
        public CpuImPanelPanelType(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        /// <summary>
        /// Runs again only when the placement changes.
        /// </summary>
        public override IEnumerable<string> Triggers {
            get { yield return "Placement"; }
        }
    }
}
