/*
 * Keeps a UnitName entry on each inside IM's article-number option in step with its unit's
 * selected name. When all IMs are equal, it removes the entry from the first IM instead.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions {
    internal class CpuImUnitNames : TriggeredAction {
        public CpuImUnitNames(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

        public override IEnumerable<string> Triggers {
            get {
                yield return "Units";
                yield return "UnitName";
                yield return "EqualIms";
            }
        }

        public override void Execute(IGraph model, System.Collections.Generic.IEnumerable<Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorBusinessObject> changedOptions) {
            var unitImPairs = StructureHelper.GetUnitImPairsInside(model);
            // In the equal case, only the first pair's option loses the entry. If there are no
            // inside pairs, First throws InvalidOperationException.
            if (StructureHelper.AreAllImsEqual(model)) {
                var im = unitImPairs.First().Im;
                var unitNameOption = StructureHelper.GetImMlfbOption(model, im);
                unitNameOption.TryRemove("UnitName");
            } else {
                foreach (var unitImPair in unitImPairs) {
                    // The entry is stored on the IM's article-number option, keyed "UnitName", and
                    // is overwritten on every run with the unit's current selected name.
                    var unitNameOption = StructureHelper.GetImMlfbOption(model, unitImPair.Im);
                    var unitName = StructureHelper.GetSelectedUnitName(model, unitImPair.Unit);
                    unitNameOption["UnitName"] = unitName;
                }
            }
        }
    }
}
