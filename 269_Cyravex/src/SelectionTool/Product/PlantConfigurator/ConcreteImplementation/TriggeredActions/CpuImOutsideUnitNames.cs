/*
 * Writes each outside unit's name onto its IM option under "UnitName". When all outside IMs are
 * equal, the first pair's option has the name removed instead, since that single IM stands for
 * every unit.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Business.Services;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;

internal class CpuImOutsideUnitNames : TriggeredAction
{
    public CpuImOutsideUnitNames(ServiceWrapper serviceWrapper) : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Units";
            yield return "UnitName";
            yield return "EqualOutsideIms";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var unitImPairsOutside = StructureHelper.GetUnitImPairsOutside(model);

        if (StructureHelper.AreAllOutsideImsEqual(model))
        {
            // Needs at least one pair, because First throws on an empty sequence. Only this first
            // IM option is touched.
            var im = unitImPairsOutside.First().Im;
            var imOption = StructureHelper.GetImMlfbOption(model, im);
            imOption.TryRemove("UnitName");
        }
        else
        {
            // Each IM option takes the currently selected name of the unit it is paired with.
            foreach (var unitImPair in unitImPairsOutside)
            {
                var imOption = StructureHelper.GetImMlfbOption(model, unitImPair.Im);
                var unitName = StructureHelper.GetSelectedUnitName(model, unitImPair.Unit);
                imOption["UnitName"] = unitName;
            }
        }
    }
}
