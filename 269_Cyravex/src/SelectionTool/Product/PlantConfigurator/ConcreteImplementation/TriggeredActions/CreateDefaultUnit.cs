/*
 * Makes sure the regular, outside and ASI unit lists each hold at least one entry, and declares
 * "Units" and "AsiUnits" as its triggers. Execute checks the three lists in a fixed order and
 * grows only the empty ones to a count of one. The injected model initializer is used to fill the
 * new entry.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;

    using Cyravex.Graph;
    using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class CreateDefaultUnit : TriggeredAction
    {
        /// <summary>
        /// Passed through to UpdateCount so that a newly added list entry is initialised.
        /// </summary>
        private readonly IModelInitializer _modelInitializer;

        public CreateDefaultUnit(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper)
        {
            _modelInitializer = modelInitializer;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Units";
                yield return "AsiUnits";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            CreateDefault(model, StructureHelper.GetUnitsList(model));
            CreateDefault(model, StructureHelper.GetOutsideUnitsList(model));
            CreateDefault(model, StructureHelper.GetAsiUnitsList(model));
        }

        private void CreateDefault(IGraph model, UserSelectionConfiguratorList list)
        {
            // Lists that already have entries are left untouched, so this action never adds to
            // them or removes from them.
            if (list.Count == 0)
            {
                UserSelectionConfiguratorListHelper.UpdateCount(model, list, 1, _modelInitializer);
            }
        }
    }
}
